using System.ComponentModel;
using Quabelix.ToolKits;

namespace Quabelix
{
    /// <summary>
    /// Holds whether the program is in admin mode. The main window binds the IsEnabled of every
    /// writing control to IfAdminMode, so each change is announced to the bindings.
    /// </summary>
    public class AdminMode : INotifyPropertyChanged
    {
        /// <summary>
        /// Seconds without mouse movement after which the main window leaves admin mode.
        /// </summary>
        public static int AdminLastTime = 60;

        private bool if_admin_mode = false;

        public override string ToString()
        {
            return "AdminMode";
        }

        public bool IfAdminMode
        {
            get
            {
                return if_admin_mode;
            }
            set
            {
                if_admin_mode = value;
                OnPropertyChanged("IfAdminMode");
            }
        }

        /// <summary>
        /// Enters (true) or leaves (false) admin mode.
        /// </summary>
        public void _ChangeAdmin(bool onoff)
        {
            GeLog._LogLog(this.ToString() + " admin mode : " + onoff.ToString(), GeLog.LogLevels.MustBeRecordedIndentityLog);
            this.IfAdminMode = onoff;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
