using System.ComponentModel;

namespace Quabelix.Props
{
    /// <summary>
    /// Base of the value types a Prop shows (text, combo box, check box): each keeps the setting
    /// as one stored byte and tells its bindings when a shown property changes.
    /// </summary>
    public abstract class PropDef_ValueType : INotifyPropertyChanged
    {
        /// <summary>
        /// The stored byte; the subclasses map their shown value to and from it.
        /// </summary>
        protected byte value_Storage = 0;

        public byte Value
        {
            get
            {
                return value_Storage;
            }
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
