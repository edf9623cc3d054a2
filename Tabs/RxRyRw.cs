/*
 * Holds six string values as a bindable object, where each setter stores its value and then raises
 * PropertyChanged under that property's name.
 */
using System.ComponentModel;


namespace Quabelix.Tabs
{
    public class RxRyRw : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }


        /// <summary>
        /// These backing fields start null, and all but wsch are public, so assigning one directly
        /// changes the value without raising PropertyChanged.
        /// </summary>
        public string add;
        public string ADD
        {
            get { return add; }
            set { add = value; OnPropertyChanged("ADD"); }
        }

        private string wsch;
        public string WSCH
        {
            get { return wsch; }
            set { wsch = value; OnPropertyChanged("WSCH"); }
        }

        public string pid;
        public string PID
        {
            get { return pid; }
            set { pid = value; OnPropertyChanged("PID"); }
        }

        public string data_byte;
        public string DATA_BYTE
        {
            get { return data_byte; }
            set { data_byte = value; OnPropertyChanged("DATA_BYTE"); }
        }

        public string data_bit;
        public string DATA_BIT
        {
            get { return data_bit; }
            set { data_bit = value; OnPropertyChanged("DATA_BIT"); }
        }

        /// <summary>
        /// As with the others, the name passed here must stay identical to the property name for
        /// bindings to update.
        /// </summary>
        public string ds;
        public string DS
        {
            get { return ds; }
            set { ds = value; OnPropertyChanged("DS"); }
        }

    }
}
