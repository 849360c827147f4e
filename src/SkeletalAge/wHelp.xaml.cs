using System.Windows.Navigation;

namespace SkeletalAge
{
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class wHelp : NavigationWindow
    {
        /// <summary>
        /// All content and navigation come from the window's XAML.
        /// </summary>
        public wHelp()
        {
            InitializeComponent();
        }
    }
}
