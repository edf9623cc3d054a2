using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.LanguageResource;

namespace Quabelix.Tabs
{
    /// <summary>
    /// Unit information of TAB1 read through add-commands (points, master IP, living slaves): the
    /// same reads as the parameter page's Tabpara_Collection_UInfo_AddCom, plus the
    /// "living / registered" slave count shown for a master.
    /// </summary>
    public class Tab1_Collection_UInfo_AddCom : Tabpara_Collection_UInfo_AddCom
    {
        private int index_slvlost_display;

        protected override void _defineMembers()
        {
            base._defineMembers();
            index_slvlost_display = MemberList.Count;
            MemberList.Add(new Prop_Text(DisplayString.showstr.GetString("rstr_tblock_slv_online_all"), DisplayString.showstr.GetString("rstr_tbox_pleaseupdate"), PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA));
            Text_Display_List_Mst = new List<Prop_Text>() { Text_List[index_slvlost_display] };
        }

        public List<Prop_Text> Text_Display_List_Mst { get; set; }

        /// <summary>
        /// Shows "living / registered" with the registered count from the tree. Always returns the
        /// ret it was given.
        /// </summary>
        internal bool _UpdataLostSlaves(int slaveregisted_from_tree_tunnel, bool ret)
        {
            GeLog._LogLog(ToString() + "  _UpdataLostSlaves ");
            if (ret)
            {
                Text_List[index_slvlost_display].Text = NumOfLivingSlaves.ToString() + " / " + slaveregisted_from_tree_tunnel.ToString() + " " + DisplayString.showstr.GetString("rstr_tbox_tais");
            }
            return ret;
        }
    }
}
