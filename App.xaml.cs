using System.Windows;

namespace Quabelix
{
    /// <summary>
    /// The program's start: opens QUABELIX_MainWindow (StartupUri in App.xaml).
    /// </summary>
    public partial class App : Application
    {
    }
}
