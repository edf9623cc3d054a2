/*
 * Window that refuses to close until its public Canclose flag is true. OnClosing cancels every
 * close request while the flag is false.
 */
using System.Windows;

namespace Quabelix.OverrideDefinition
{
    public class OD_WindowCantClose : Window
    {
        public bool Canclose = false;

        #region Inheriteds

        public override string ToString()
        {
            return "Closeabless Window";
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (false == Canclose)
            {
                e.Cancel = true;
            }
        }

        #endregion Inheriteds

    }
}
