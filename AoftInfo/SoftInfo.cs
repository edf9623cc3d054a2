using System.Windows;
using System.Windows.Controls;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.AoftInfo
{
    /// <summary>
    /// The about window the main window opens (btn_SoftInfo_Click). It also holds the language
    /// choice DisplayString.showstr reads and the version the main window title shows.
    /// </summary>
    public class SoftInfo : Window
    {
        public enum Languages { NONE, JPN, CHS, ENG }

        /// <summary>
        /// NONE: no language is set, so DisplayString follows the thread culture.
        /// </summary>
        public static Languages UseLanguage = Languages.NONE;

        /// <summary>
        /// The application version the start banner logs ("AppVer: 1933S").
        /// </summary>
        public static string DisplayVer = "1933S";

        public SoftInfo()
        {
            GeLog._LogLog(ToString() + " Opening software info.");
            Title = DisplayString.showstr.GetString("rstr_title_window_softinfo");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            StackPanel panel = new StackPanel() { Margin = new Thickness(20) };
            panel.Children.Add(new TextBlock() { Text = DisplayString.showstr.GetString("rstr_message_softinfo1") });
            panel.Children.Add(new TextBlock() { Text = DisplayString.showstr.GetString("rstr_message_softinfo2") });
            panel.Children.Add(new TextBlock() { Text = DisplayString.showstr.GetString("rstr_message_softinfo3") });
            panel.Children.Add(new TextBlock()
            {
                Text = DisplayString.showstr.GetString("rstr_message_softver") + DisplayVer,
                Margin = new Thickness(0, 10, 0, 0)
            });
            Button ok = new Button()
            {
                Content = DisplayString.showstr.GetString("rstr_btn_ok"),
                Width = 80,
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Right,
                IsDefault = true,
                IsCancel = true
            };
            ok.Click += (sender, e) => Close();
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
