/*
 * Holds one row of nine values (five strings, four integer sizes) as a bindable object: each
 * property setter stores its value in a private field and then calls OnPropertyChanged with the
 * property's name, so any PropertyChanged listener, such as a data-bound view, re-reads that
 * property.
 */
using System.ComponentModel;

namespace Quabelix.Tabs
{
    public class IoAdvance : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for null first because the event is null while no handler is attached; being
        /// public, it also lets outside code raise a change for any name.
        /// </summary>
        public void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Strings start empty and sizes start at zero, so a reader sees no null before any setter
        /// runs.
        /// </summary>
        private string _ch = "";
        private string _slavepid = "";
        private int _freeinputsize = 0;
        private int _freeoutputsize = 0;
        private string _basepid = "";
        private string _registatus = "";
        private string _tag = "";
        private int _regiinputsize = 0;
        private int _regioutputsize = 0;

        public string CH
        {
            get { return _ch; }
            // Every setter raises the event even when the new value equals the old one; the string
            // passed must match the property name exactly, or listeners will not refresh that
            // property.
            set { _ch = value; OnPropertyChanged("CH"); }
        }

        public string SLAVEPID
        {
            get { return _slavepid; }
            set { _slavepid = value; OnPropertyChanged("SLAVEPID"); }
        }

        public int FREEINPUTSIZE
        {
            get { return _freeinputsize; }
            set { _freeinputsize = value; OnPropertyChanged("FREEINPUTSIZE"); }
        }

        public int FREEOUTPUTSIZE
        {
            get { return _freeoutputsize; }
            set { _freeoutputsize = value; OnPropertyChanged("FREEOUTPUTSIZE"); }
        }

        public string BASEPID
        {
            get { return _basepid; }
            set { _basepid = value; OnPropertyChanged("BASEPID"); }
        }

        public string REGISTATUS
        {
            get { return _registatus; }
            set { _registatus = value; OnPropertyChanged("REGISTATUS"); }
        }

        public string TAG
        {
            get { return _tag; }
            set { _tag = value; OnPropertyChanged("TAG"); }
        }

        public int REGIINPUTSIZE
        {
            get { return _regiinputsize; }
            set { _regiinputsize = value; OnPropertyChanged("REGIINPUTSIZE"); }
        }

        public int REGIOUTPUTSIZE
        {
            get { return _regioutputsize; }
            set { _regioutputsize = value; OnPropertyChanged("REGIOUTPUTSIZE"); }
        }

    }
}
