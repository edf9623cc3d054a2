/*
 * Reads the unit's average radio signal strength and shows it as the item's text. Each role's
 * update fills the shared rssi list with its own command: the master and root slave send no
 * inputs, and the channel slave sends its channel. _doAfterUpdate turns the first reply value into
 * decimal text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// 電波強度（RSSI平均値）表示用TreeItem
    /// Master, root slave and channel slave each read the average with their own command.
    /// </summary>
    public class TDI_RSSI : TreeDetailItem
    {
        public override string Collection_Name
        {
            get { return DisplayString.showstr.GetString("rstr_treedetail_rssi"); }
        }

        List<object> rssi = new List<object>();

        protected override bool _updateMaster()
        {
            // Cleared so this read's reply replaces the previous values instead of following them,
            // keeping rssi[0] current.
            rssi.Clear();
            return new Cmd1_30()._DoCmd(true, null, rssi);
        }

        protected override bool _updateRootSlave()
        {
            rssi.Clear();
            return new Cmd3_09()._DoCmd(true, null, rssi);
        }

        protected override bool _updateMSlave()
        {
            bool ret;
            rssi.Clear();
            try
            {
                // An exception from reading the channel or sending the command is logged, and the
                // result is false.
                int channel = TDIInfo_List.Channel.Content;
                ret = new Cmd2_12()._DoCmd(true, new List<object> { channel }, rssi);
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }

        protected override bool _doAfterUpdate()
        {
            bool ret = true;
            try
            {
                // A reply of 0x3C shows as "60". An empty reply makes rssi[0] throw, which is
                // logged and gives false.
                Text = Convert.ToByte(rssi[0]).ToString();
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
                ret = false;
            }
            return ret;
        }
    }
}
