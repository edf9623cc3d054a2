using System;
using System.Collections.Generic;
using System.Text;
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.MasterSlave
{
    /// <summary>
    /// Store of the I/O tab: one for the input list, one for the output list. It adds the
    /// master/slave role of the connected module, its I/O sizes, the system I/O sizes and the
    /// registered remotes wrapped for the list.
    /// </summary>
    public class MasterForTab2EvtaTro : MasterForTab2ByWu
    {
        public bool if_master = false;
        public int master_input_size = 0;
        public int master_output_size = 0;
        public int sys_input = 0;
        public int sys_output = 0;
        public List<SlaveForTab2EvtaTro> RegistedSlaveList_New = new List<SlaveForTab2EvtaTro>();

        /// <summary>
        /// Empties the store before a refresh, so nothing of the previous module stays. An empty
        /// UnitId marks the store as not read yet.
        /// </summary>
        public void clear()
        {
            InfoForTDI.Clear();
            // Clear() keeps the named entries' values; the module's sizes are read again.
            InfoForTDI.InNum.Content = 0;
            InfoForTDI.OutNum.Content = 0;
            UnitId = "";
            wsc = 0;
            if_master = false;
            error_flag = false;
            MasterDiagMode = MasterDiagModes.None;
            MasterMaxSlaveNum = 0;
            DiagnoseLength = 0;
            master_input_size = 0;
            master_output_size = 0;
            sys_input = 0;
            sys_output = 0;
            sys_diagnose_size = 0;
            diagnose_list.Clear();
            input_data.Clear();
            output_data.Clear();
            RegistedSlaveList_New.Clear();
        }

        /// <summary>
        /// Reads the module id and its own input (in_out true) or output byte count into
        /// InfoForTDI; a master also reads its diagnostic mode and connection points. The
        /// registered remotes read before are then wrapped for the list. A false ret skips the
        /// reads.
        /// </summary>
        internal bool _InitTreeinfoBeforeBeAddedToIO(bool ret, bool in_out)
        {
            if (ret)
            {
                ret = _readUnitId(ret);
                ret = _readOwnPoints(ret, in_out);
                if (if_master)
                {
                    ret = _readDiagModeAndMaxSlaveNum(ret);
                }
            }
            RegistedSlaveList_New.Clear();
            foreach (Slave slv in RegistedSlaveList)
            {
                RegistedSlaveList_New.Add(new SlaveForTab2EvtaTro(slv));
            }
            return ret;
        }

        /// <summary>
        /// Block 1 bytes 0 to 3 as hex text, the same id the I/O tab compares before it opens a
        /// row.
        /// </summary>
        private bool _readUnitId(bool ret)
        {
            List<object> props = new List<object>();
            for (int i = 0; i < 4; i++)
            {
                props.Add(new Prop_Text_RF("ids", 1, 0 + i, 0, 7, PropDef_ValueType_Text.CONV_TYPES.HEX2TXT_00));
            }
            props.Add(new Prop_Text("ids"));
            string id;
            ret = _readJoinedText(ret, props, out id);
            if (ret)
            {
                UnitId = id;
            }
            return ret;
        }

        /// <summary>
        /// Block 4 byte 1 (input) or byte 2 (output) holds the module's own size in words; it is
        /// doubled to bytes as the I/O monitor tabs do. Example: 8 gives 16 bytes.
        /// </summary>
        private bool _readOwnPoints(bool ret, bool in_out)
        {
            string name = in_out ? "in" : "out";
            List<object> props = new List<object>();
            props.Add(new Prop_Text_RF(name, 4, in_out ? 1 : 2, 0, 7, PropDef_ValueType_Text.CONV_TYPES.DEC2TXT));
            props.Add(new Prop_Text(name));
            string text;
            ret = _readJoinedText(ret, props, out text);
            if (ret)
            {
                int points;
                ret = int.TryParse(text, out points);
                if (ret)
                {
                    if (in_out)
                        InfoForTDI.InNum.Content = points * 2;
                    else
                        InfoForTDI.OutNum.Content = points * 2;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the props with Cmd1_01All and joins the text of their Prop_Text_RF entries in
        /// order; text is empty when the read fails.
        /// </summary>
        private bool _readJoinedText(bool ret, List<object> props, out string text)
        {
            text = "";
            try
            {
                ret = new Cmd1_01All()._DoCmd(ret, props, props);
                if (ret)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (object o in props)
                    {
                        if (o is Prop_Text_RF)
                            sb.Append(((Prop_Text_RF)o).Text);
                    }
                    text = sb.ToString();
                }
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
