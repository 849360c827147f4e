using System.Windows;
using System.Windows.Navigation;

namespace SkeletalAge
{
    public partial class App : Application
    {
    }
}
