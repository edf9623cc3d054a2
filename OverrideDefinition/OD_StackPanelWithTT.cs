/*
 * Horizontal stack panel carrying two enum tags, Both/Master/Slave and RF/Tunnel/AddCom; this
 * class only stores them for other code to read.
 */
using System.Windows.Controls;
using System.Windows;

namespace Quabelix.OverrideDefinition 
{
    public class OD_StackPanelWithTT:StackPanel
    {

        public enum EnableTypesMS
        {
            Both,
            Master,
            Slave
        }

        public enum EnableTypesOnOff
        {
            RF,
            Tunnel,
            AddCom
        }

        public OD_StackPanelWithTT()
            : base()
        {
            // Set in the constructor, so markup can still override it.
            this.Orientation = Orientation.Horizontal;
        }

        public EnableTypesMS EnableTypeMS { get; set; }
        public EnableTypesOnOff EnableTypeOnOff { get; set; }
    }
}
