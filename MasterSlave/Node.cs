/*
 * Represents a tree-view entry that groups child items in an observable collection and labels
 * itself as an input or output module. Its construct type is fixed at NODE, and its display level
 * is the level it is built with plus two.
 */
using Quabelix.LanguageResource;
using Quabelix.TreeDefinition;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Quabelix.MasterSlave
{
    public class Node : ITakePartInTreeView
    {
        public TreeDef.TreeFunctionTypes TreeFunctionType { get; set; }
        public TreeDef.TreeConstructTypes TreeConstructType
        {

            // Always reports NODE; the setter discards assignments.
            get { return TreeDef.TreeConstructTypes.NODE; }
            set { }
        }


        /// <summary>
        /// Shared with the Zhildren property, so replacing the collection through its setter also
        /// changes what ZhildNum counts.
        /// </summary>
        public ObservableCollection<ITakePartInTreeView> zhildren = new ObservableCollection<ITakePartInTreeView>();
        public Node(string treeidin, int treelevelin)
        {
            // Display level is the caller's level plus two, e.g. 1 gives 3.
            TreeDisplayLevel = treelevelin + 2;
            TreeId = treeidin;
        }
        /// <summary>
        /// Of the two constructors only this one sets TreeFunctionType, which decides the TreeId
        /// label; the string constructor leaves it at the enum default.
        /// </summary>
        public Node(TreeDef.TreeFunctionTypes tut, int treelevelin)
        {
            TreeDisplayLevel = treelevelin + 2;
            TreeFunctionType = tut;
        }
        string treeid;
        /// <summary>
        /// show in OUT of IN under node display methods.
        /// </summary>
        public string TreeId
        {
            get 
            {
                // The label comes from TreeFunctionType alone: IN and OUT map to localized module
                // names and any other type keeps "NODE".
                string ret = "NODE";
                if (TreeFunctionType == TreeDef.TreeFunctionTypes.IN)
                {
                    ret = DisplayString.showstr.GetString("rstr_tree_inputmodule");
                }
                else if (TreeFunctionType == TreeDef.TreeFunctionTypes.OUT)
                {
                    ret = DisplayString.showstr.GetString("rstr_tree_outputmodule");
                }
                else
                {

                }
                return ret;
            }
            set { treeid = value; }
        }
        public int TreeDisplayLevel { get; set; }
        public int _GiveUnitFurtherInformation()
        {
            return 0;
        }

        public bool _ShowSelfDetail(StackPanel sp1, StackPanel sp2)
        {
            return true;
        }

        public bool _SearchLowerUnitsAndClassifyThemByInOutTypes()
        {
            return true;

        }

        public ObservableCollection<ITakePartInTreeView> Zhildren
        {
            get
            {
                return zhildren;
            }

            set { zhildren = value; }
        }

        public int ZhildNum
        {
            // Read live from the collection; assignments are ignored.
            get { return Zhildren.Count; }
            set { }
        }

        public void _Get_Table_Info()
        {
        }

        public int OffsetInput
        {
            get;
            set;
        }

        internal void AddNew(Slot unit)
        {
        }

        public bool _CheckIfTreeChanged()
        {
            return false;
        }
    }
}
