/*
 * Observable collection that can reorder itself in place. _Sort copies the items to a list, sorts
 * them with the default comparer, clears the collection and adds them back in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using Quabelix.ToolKits;
namespace Quabelix.OverrideDefinition
{
    public class OD_ObserveListString<T> : ObservableCollection<T>
    {
        #region inheriteds
        public override string ToString()
        { return "Sortable Observelist(string)"; }
        #endregion inheriteds

        public void _Sort()
        {
            List<T> list_t = this.ToList<T>();
            // T needs a default comparison, otherwise Sort throws.
            list_t.Sort();
            this.Clear();
            foreach (T temp_tandt in list_t)
            {
                base.Add(temp_tandt);
            }

        }


    }
}
