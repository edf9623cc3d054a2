using System;
using System.Windows;
using System.Windows.Controls;
using Quabelix.Converter;
using Quabelix.LanguageResource;
using Quabelix.OverrideDefinition;

namespace Quabelix
{
    /// <summary>
    /// Companion window of Tab2EditPopWindow: its ">>" / "<<" button shows and hides it (the
    /// Visibility is bound to the button's Content). It lists the bit states the edit window reads
    /// for each data bit (Bit_status). Like OD_WindowCantClose it refuses to close until
    /// CanBeClose is set, which Tab2EditPopWindow does when it closes itself.
    /// </summary>
    public class Tab2PopupWindow : OD_WindowCantClose
    {
        public Tab2PopupWindow()
        {
            Title = DisplayString.showstr.GetString("rstr_title_window_tab2popupwindow");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;

            StackPanel panel = new StackPanel() { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock()
            {
                Text = DisplayString.showstr.GetString("rstr_title_tab2colormanual"),
                FontWeight = FontWeights.Bold,
            });
            foreach (Bit_status state in Enum.GetValues(typeof(Bit_status)))
            {
                panel.Children.Add(new TextBlock() { Text = ((int)state).ToString() + " : " + state.ToString() });
            }
            Content = panel;
        }

        public bool CanBeClose
        {
            get { return Canclose; }
            set { Canclose = value; }
        }
    }
}
