/*
 * Shows a tree-detail line with an item's input and output sizes as "in / out bytes".
 * _defineMembers registers two decimal-to-text props and records their positions. Each _update
 * variant copies InNum and OutNum into those props, and _doAfterUpdate then builds the display
 * Text from their converted text. Every step catches its own exceptions, logs them and reports
 * failure by returning false.
 */
using System;
using System.Text;

using Quabelix.Props;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.TreeDetailItems
{
    public class TDI_IO_size : TreeDetailItem
    {

        public override String Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_iosize"); }
        }

        /// <summary>
        /// Positions of the insize and outsize props, set in _defineMembers and used to index
        /// Text_List; they are only valid after _defineMembers has run.
        /// </summary>
        int index_in_points;
        int index_out_points;

        protected override void _defineMembers()
        {
            {
                // Reading Count before the Add makes the index equal the slot the new prop lands
                // in, e.g. 0 for the first member of an empty list.
                index_in_points = MemberList.Count;
                MemberList.Add(new Prop_Text_RF("insize") { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) });
            }
            {
                index_out_points = MemberList.Count;
                MemberList.Add(new Prop_Text_RF("outsize") { Prop_Content = new PropDef_ValueType_Text(PropDef_ValueType_Text.CONV_TYPES.DEC2TXT) });
            }
        }

        protected override Boolean _doAfterUpdate()
        {
            bool _ret = true;

            try
            {
                // With sizes 8 and 4 this yields "8 / 4 " followed by the localized bytes word; a
                // missing prop or index throws, which is logged as fatal and returns false.
                Text = Text_List[index_in_points].Prop_Content.Text + " / " + Text_List[index_out_points].Prop_Content.Text + " " + DisplayString.showstr.GetString("rstr_tbox_bytes");
            }
            catch (Exception _e)
            {
                _ret = false;
                GeLog._LogLog("Fatal error in update io size " + ToString() + _e.ToString(), GeLog.LogLevels.FatalError);
            }
            return _ret;
        }

        protected override Boolean _updateMaster()
        {
            bool _ret = true;

            try
            {
                // The (int) cast unboxes Content and throws InvalidCastException unless it holds
                // an int; the Byte cast then keeps only the low 8 bits under default unchecked
                // arithmetic, so 300 becomes 44.
                Text_List[index_in_points].Prop_Value = (Byte)(int)TDIInfo_List.InNum.Content;
                Text_List[index_out_points].Prop_Value = (Byte)(int)TDIInfo_List.OutNum.Content;
            }
            catch (Exception _e)
            {
                GeLog._LogLog(_e);
                _ret = false;
            }

            return _ret;
        }

        protected override Boolean _updateRootSlave()
        {
            bool _ret = true;
            try
            {
                Text_List[index_in_points].Prop_Value = (Byte)(int)TDIInfo_List.InNum.Content;
                Text_List[index_out_points].Prop_Value = (Byte)(int)TDIInfo_List.OutNum.Content;
            }
            catch (Exception _e)
            {
                GeLog._LogLog(_e);
                _ret = false;
            }
            return _ret;
        }

        protected override Boolean _updateMSlave()
        {
            bool _ret = true;
            try
            {
                Text_List[index_in_points].Prop_Value = (Byte)(int)TDIInfo_List.InNum.Content;
                Text_List[index_out_points].Prop_Value = (Byte)(int)TDIInfo_List.OutNum.Content;
            }
            catch (Exception _e)
            {
                GeLog._LogLog(_e);
                _ret = false;
            }
            return _ret;
        }




        /// <summary>
        /// All three slot variants share one body, so a change to how slot items are filled belongs
        /// in _updateUnitAllType.
        /// </summary>
        protected override Boolean _updateSlotMaster()
        {
            return _updateUnitAllType();
        }

        protected override Boolean _updateSlotMSlave()
        {
            return _updateUnitAllType();
        }

        protected override Boolean _updateSlotRootSlave()
        {
            return _updateUnitAllType();
        }



        /// <summary>
        /// Same copy as the non-slot updates; returns false after logging if either Content is not
        /// a boxed int or an index is out of range.
        /// </summary>
        private Boolean _updateUnitAllType()
        {
            bool _ret = true;

            try
            {
                Text_List[index_in_points].Prop_Value = (Byte)(int)TDIInfo_List.InNum.Content;
                Text_List[index_out_points].Prop_Value = (Byte)(int)TDIInfo_List.OutNum.Content;
            }
            catch (Exception _e)
            {
                GeLog._LogLog(_e);
                _ret = false;
            }

            return _ret;
        }
    }
}
