/*
 * Shows help pages as flow documents. The constructor loads the home page, and choosing an index
 * tree item loads the file named by that item's Tag from the Help folder into the same viewer.
 */
using System;
using System.Windows.Controls;

namespace SkeletalAge.Fonts
{
    /// <summary>
    /// Interaction logic for Home.xaml
    /// </summary>
    public partial class pHome : Page
    {
        public pHome()
        {
            InitializeComponent();
            Uri Source = new Uri(@"Help\HomePage.xaml", UriKind.Relative);
            System.Windows.Documents.FlowDocument doc = (System.Windows.Documents.FlowDocument)System.Windows.Application.LoadComponent(Source);
            HelpDocument.Document = doc;
        }
        private void treeIndex_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // Assumes every tree item is a TreeViewItem with a non-null Tag. A cleared selection
            // or a missing Tag throws here or on the next line.
            TreeViewItem Ti = (TreeViewItem)((TreeView)sender).SelectedItem;
            Uri Source = new Uri(@"Help\" + Ti.Tag.ToString(), UriKind.Relative);
            System.Windows.Documents.FlowDocument doc = (System.Windows.Documents.FlowDocument)System.Windows.Application.LoadComponent(Source);
            HelpDocument.Document = doc;
        }
    }
}
