/*
 * Combo box item that carries a byte value alongside its displayed content.
 */
using System.Windows.Controls;
using System.Windows;

namespace Quabelix.OverrideDefinition
{
    public class OD_ComboBoxItemWithValue:ComboBoxItem
    {
        public byte ComboValue { get; set; }

    }
}
