/*
 * Code-behind for a help window; its constructor only loads the window's XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SkeletalAge.Help
{
    /// <summary>
    /// Interaction logic for TestFlowDoc.xaml
    /// </summary>
    public partial class TestFlowDoc : Window
    {
        public TestFlowDoc()
        {
            InitializeComponent();
        }
    }
}
