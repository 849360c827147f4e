/*
 * Shows the About window, and clicking the link element passes a fixed web address to
 * Process.Start.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Diagnostics;

namespace SkeletalAge
{
    /// <summary>
    /// Interaction logic for wAbout.xaml
    /// </summary>
    public partial class wAbout : Window
    {
        public wAbout()
        {
            InitializeComponent();
        }
        private void url_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }
    }
}
