using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Quabelix.ToolKits
{
    /// <summary>
    /// The progress window shown while a tab reads from or writes to the unit.
    /// Its creator gives it a password; only an updater that hands the same password
    /// moves the bar, so a stale updater cannot move a newer window's bar.
    /// </summary>
    public class Tool_ProgressBar : Window
    {
        private readonly string password;
        private readonly ProgressBar bar = new ProgressBar();
        private readonly TextBlock titleBlock = new TextBlock();
        private readonly TextBlock messageBlock = new TextBlock();
        private const int defaultStep = 5;

        public Tool_ProgressBar(string password)
        {
            this.password = password;
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStyle = WindowStyle.ToolWindow;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
            Topmost = true;
            bar.Minimum = 0;
            bar.Maximum = 100;
            bar.Height = 20;
            bar.Margin = new Thickness(10);
            titleBlock.Margin = new Thickness(10, 10, 10, 0);
            titleBlock.TextWrapping = TextWrapping.Wrap;
            messageBlock.Margin = new Thickness(10, 0, 10, 10);
            messageBlock.TextWrapping = TextWrapping.Wrap;
            StackPanel panel = new StackPanel();
            panel.Children.Add(titleBlock);
            panel.Children.Add(bar);
            panel.Children.Add(messageBlock);
            Content = panel;
        }

        #region progress
        public void _Update_Progress(string password)
        {
            _Update_Progress(password, defaultStep);
        }

        public void _Update_Progress(string password, int step)
        {
            if (password != this.password)
            {
                GeLog._LogLog(ToString() + " progress update refused: wrong password", GeLog.LogLevels.PredefinedError);
                return;
            }
            // Not waited for: the adapters' workers step the bar while the thread that started them
            // may be the window's own, blocked until they end (TabEvent_TAB.Clear).
            Dispatcher.BeginInvoke(new Action(() => bar.Value = Math.Min(bar.Maximum, bar.Value + step)));
        }
        #endregion

        #region texts
        public void _Update_Title(string text, Color color)
        {
            Dispatcher.Invoke(() =>
            {
                titleBlock.Text = text;
                titleBlock.Foreground = new SolidColorBrush(color);
            });
        }

        public void _Show_Message(string text)
        {
            Dispatcher.Invoke(() => messageBlock.Text = text);
        }
        #endregion

        #region topmost
        public void _Make_Top()
        {
            Dispatcher.Invoke(() => Topmost = true);
        }

        public void _Make_Not_Top()
        {
            Dispatcher.Invoke(() => Topmost = false);
        }
        #endregion
    }
}
