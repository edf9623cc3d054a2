/*
 * Master for the table view that keeps its registered slaves in an observable collection, exposed
 * through both a property and a public field.
 */
using System.Collections.ObjectModel;

namespace Quabelix.MasterSlave
{
    public class TabIoccMaster : MasterForTab2ByWu
    {
        public ObservableCollection<TabIoccSlave> RegistedSlaveList_Tabiocc
        {
            get
            {
                return registedSlaveList_New;
            }
            set
            {
                registedSlaveList_New = value;
            }
        }

        /// <summary>
        /// The property reads and replaces this same field, so code binding to the old collection
        /// misses a replacement.
        /// </summary>
        public ObservableCollection<TabIoccSlave> registedSlaveList_New = new ObservableCollection<TabIoccSlave>();
    }
}
