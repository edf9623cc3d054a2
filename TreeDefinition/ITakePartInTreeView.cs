/*
 * Defines the node contract for the WPF tree view: children in an ObservableCollection, an id, a
 * child count, an input offset, a function type and a construct type. Nodes also show their
 * details in two StackPanels, search lower units to sort them by in/out type, and check whether
 * the tree changed.
 */
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace Quabelix.TreeDefinition
{
    public static class TreeDef
    {
        public enum TreeConstructTypes
        {
            NONE = 0x00,

            ROOT, NODE,
            MASTER, ROOTSLAVE, MSLAVE,

            SLOT_ROOTSLAVE, SLOT_MASTER, SLOT_MSLAVE
        }
        public enum TreeFunctionTypes
        {
            None = 0x00, IN, OUT, IN_OUT,
        }
    }
    public interface ITakePartInTreeView
    {
        bool _ShowSelfDetail(StackPanel sp1, StackPanel sp2);
        bool _SearchLowerUnitsAndClassifyThemByInOutTypes();

        ObservableCollection<ITakePartInTreeView> Zhildren { get; set; }
        int ZhildNum { get; set; }
        string TreeId { get; set; }
        int OffsetInput { get; set; }
        bool _CheckIfTreeChanged();
        TreeDef.TreeFunctionTypes TreeFunctionType { get; set; }
        TreeDef.TreeConstructTypes TreeConstructType { get; set; }
    }
}
