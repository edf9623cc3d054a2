using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.Windows
{
    /// <summary>
    /// Asks for the admin password. The main window shows it modally, focuses the PasswordBox
    /// among the direct children of Content when it is activated, and afterwards reads the result
    /// through GivePasswordCheckedResult(). The entry is checked when the user confirms (Enter key
    /// or the enter button); a wrong entry is told and may be tried again, the abort button (or
    /// Esc) leaves without admin rights.
    /// </summary>
    public class PasswordCheckWindow : Window
    {
        /// <summary>
        /// Set by a passed check; stays set until the caller clears it with ClearPassWordOKFlag().
        /// </summary>
        private static bool passwordOK = false;

        private PasswordBox pbox_password = new PasswordBox();

        public override string ToString()
        {
            return "Password check window";
        }

        public PasswordCheckWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            TextBlock tblock_plzinputpass = new TextBlock();
            tblock_plzinputpass.Text = DisplayString.showstr.GetString("rstr_tblock_passcheck_plzinputpass");
            tblock_plzinputpass.Margin = new Thickness(10, 10, 10, 5);

            pbox_password.Width = 220;
            pbox_password.Margin = new Thickness(10, 0, 10, 10);

            // IsDefault: the Enter key confirms; IsCancel: Esc closes like the abort button.
            Button btn_enter = new Button();
            btn_enter.Content = DisplayString.showstr.GetString("rstr_btn_passcheck_enter");
            btn_enter.IsDefault = true;
            btn_enter.MinWidth = 80;
            btn_enter.Margin = new Thickness(0, 0, 10, 0);
            btn_enter.Click += new RoutedEventHandler(btn_enter_Click);

            Button btn_abort = new Button();
            btn_abort.Content = DisplayString.showstr.GetString("rstr_btn_passcheck_abort");
            btn_abort.IsCancel = true;
            btn_abort.MinWidth = 80;

            StackPanel sp_buttons = new StackPanel();
            sp_buttons.Orientation = Orientation.Horizontal;
            sp_buttons.HorizontalAlignment = HorizontalAlignment.Right;
            sp_buttons.Margin = new Thickness(10, 0, 10, 10);
            sp_buttons.Children.Add(btn_enter);
            sp_buttons.Children.Add(btn_abort);

            StackPanel panel = new StackPanel();
            panel.Children.Add(tblock_plzinputpass);
            panel.Children.Add(pbox_password);
            panel.Children.Add(sp_buttons);
            Content = panel;
        }

        private void btn_enter_Click(object sender, RoutedEventArgs e)
        {
            passwordOK = AdminPasswordFile._CheckPassword(pbox_password.Password);
            if (passwordOK)
            {
                Close();
            }
            else
            {
                MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);
                MessageBox.Show(DisplayString.showstr.GetString("rstr_message_passcheck_passng"));
                pbox_password.Clear();
                pbox_password.Focus();
            }
        }

        public static bool GivePasswordCheckedResult()
        {
            return passwordOK;
        }

        public static void ClearPassWordOKFlag()
        {
            passwordOK = false;
        }
    }

    /// <summary>
    /// The admin password lives in the program's own settings file, Quabelix.ini beside the
    /// program, as a line "AdminPassword=...". None is shipped: without the file, the line or a
    /// value, every check is refused.
    /// </summary>
    internal static class AdminPasswordFile
    {
        public static string FilePath = Path.Combine(AppContext.BaseDirectory, "Quabelix.ini");

        private const string PasswordKey = "AdminPassword";

        internal static bool _CheckPassword(string entered)
        {
            string saved = _readPassword();
            bool ret = false;
            if (string.IsNullOrEmpty(saved))
            {
                GeLog._LogLog("admin password check refused: no " + PasswordKey + " set in " + FilePath, GeLog.LogLevels.PredefinedError);
            }
            else
            {
                ret = string.Equals(saved, entered, StringComparison.Ordinal);
                GeLog._LogLog("admin password check : " + (ret ? "OK" : "NG"), GeLog.LogLevels.MustBeRecordedIndentityLog);
            }
            return ret;
        }

        /// <summary>
        /// The value of the first "AdminPassword=" line, or null when there is none.
        /// </summary>
        private static string _readPassword()
        {
            string ret = null;
            try
            {
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0 && line.Substring(0, eq).Trim() == PasswordKey)
                        {
                            ret = line.Substring(eq + 1).Trim();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ex);
            }
            return ret;
        }
    }
}
