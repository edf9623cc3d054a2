/*
 * Defines the I/O tab that holds four collection views, for RX, RY, RWR and RWW data, and forwards
 * an update to the view chosen by seleIndex. _defineMembers fills memberList in the order of the
 * Collections enum, and the typed properties cast the entries found at those enum positions.
 * _UpdateTunnel talks to the unit only when the machine type is CCLINKMASTER: it checks that the
 * unit is online, gives the selected view the progress bar and the window, runs that view's update
 * and then closes the NFC link.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Quabelix.DataCollections;
using Quabelix.AddCommand;
using Quabelix.ToolKits;
using Quabelix.Props;
using Quabelix.LanguageResource;
using Quabelix.MasterSlave;
using Quabelix.Tabs;



namespace Quabelix.Tabs
{
    /// <summary>
    /// TabIocc界面的实现类
    /// </summary>
    public class TabIocc_TAB : TAB, ICanUpdateSaveTunnel
    {
        public override string ToString()
        {
            return "TABIOCC tab";
        }
        /// <summary>
        /// 每个项目的设定有一个不同的名字在每个竖行的表头
        /// </summary>
        public override string Collection_Name
        {
            get
            {
                return "TabIocc";
            }
        }
        /// <summary>
        /// 得到目标文件
        /// </summary>
        public override List<string> NameList
        {
            get
            {
                // A new empty list is returned on every read, so a caller that changes it affects
                // nothing here.
                List<string> namelist = new List<string>();
                return namelist;
            }
        }


        protected override void _defineMembers()
        {
            // The order must match Collections (0 Rx, 1 Ry, 2 Rwr, 3 Rww); a mismatch makes the
            // RX, RY, RWR or RWW cast throw InvalidCastException.
            memberList.Add(new TabIocc_Collection_Rx());
            memberList.Add(new TabIocc_Collection_Ry());
            memberList.Add(new TabIocc_Collection_Rwr());
            memberList.Add(new TabIocc_Collection_Rww());
        }
        /// <summary>
        /// 获得RX类内容
        /// </summary>
        public TabIocc_Collection_Rx RX
        {
            get
            {
                return (TabIocc_Collection_Rx)memberList[(int)Collections.Iocc_Rx];
            }
            set
            {
                // The setter replaces the entry at the same index, so a view assigned here is the
                // one _UpdateTunnel runs.
                memberList[(int)Collections.Iocc_Rx] = value;
            }
        }
        /// <summary>
        /// 获得Ry文件内容
        /// </summary>
        public TabIocc_Collection_Ry RY
        {
            get
            {
                return (TabIocc_Collection_Ry)memberList[(int)Collections.Iocc_Ry];
            }
            set
            {
                memberList[(int)Collections.Iocc_Ry] = value;
            }
        }
        /// <summary>
        /// 获取Rwr
        /// </summary>
        public TabIocc_Collection_Rwr RWR
        {
            get
            {
                return (TabIocc_Collection_Rwr)memberList[(int)Collections.Iocc_Rwr];
            }
            set
            {
                memberList[(int)Collections.Iocc_Rwr] = value;
            }
        }
        /// <summary>
        /// 获取Rww数据
        /// </summary>
        public TabIocc_Collection_Rww RWW
        {
            get
            {
                return (TabIocc_Collection_Rww)memberList[(int)Collections.Iocc_Rww];
            }
            set
            {
                memberList[(int)Collections.Iocc_Rww] = value;
            }
        }
        #region _eachtab_do_when执行继承自TAB类
        /// <summary>
        /// No extra work is done after a save or an update finishes, whether it succeeded or not.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ok_rf() { }
        protected override void _eachtab_do_when_savefinished_ng_rf() { }
        protected override void _eachtab_do_when_updatefinished_ok_rf() { }
        protected override void _eachtab_do_when_updatefinished_ng_rf() { }
        #endregion
        /// <summary>
        /// 用于作为cllinkdiag的连接标签
        /// </summary>
        public enum Collections :int
        {
            /// <summary>
            /// Rx=0;
            /// </summary>
            Iocc_Rx=0, 
            /// <summary>
            /// Ry=1;
            /// </summary>
            Iocc_Ry=1, 
            /// <summary>
            /// Rwr=2;
            /// </summary>
            Iocc_Rwr=2, 
            /// <summary>
            /// Rww=3;
            /// </summary>
            Iocc_Rww=3
        };
        /// <summary>
        /// -1 matches no switch case, so _UpdateTunnel then only checks the online state and closes
        /// the link.
        /// </summary>
        public int seleIndex = -1;

        /// <summary>
        /// 上载一个tunnel工作实例
        /// </summary>
        /// <param name="ret">继续进行判定的条件</param>
        public bool _UpdateTunnel(bool ret)
        {
            GeLog._LogLog(ToString() + "TabIocc _Update_Tunnel_Data ");
            if (TAB.machine_type == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                // An offline unit skips every view and turns the progress title red with the retry
                // message.
                ret = _check_if_online();
                if (ret)
                {
                    switch (this.seleIndex)
                    {
                        case 0:
                            // The view needs the window before it runs, because RY dispatches its
                            // list refresh through it; the bar is set to 20 before the view's own
                            // steps advance it.
                            RX._Init_Progress_Bar(progressbar, pb_password);
                            RX._TransWindowSource(this.windowSource);
                            progressbar._Update_Progress(pb_password, 20);
                            ret = RX._UpdateTunnel(ret);
                            break;
                        case 1:
                            RY._Init_Progress_Bar(progressbar, pb_password);
                            RY._TransWindowSource(this.windowSource);
                            progressbar._Update_Progress(pb_password, 20);
                            ret = RY._UpdateTunnel(ret);
                            break;
                        case 2:
                            RWR._Init_Progress_Bar(progressbar, pb_password);
                            RWR._TransWindowSource(this.windowSource);
                            progressbar._Update_Progress(pb_password, 20);
                            ret = RWR._UpdateTunnel(ret);
                            break;
                        case 3:
                            // The RWW case passes only the window and does not set up the progress
                            // bar.
                            RWW._TransWindowSource(this.windowSource);
                            ret = RWW._UpdateTunnel(ret);
                            break;
                    }
                }
                else {
                    progressbar._Update_Title(DisplayString.showstr.GetString("rstr_message_retry_24v"), Color.FromRgb(0xFF, 0, 0));
                }
                //_close nfc
                Cmd1_01All ar01 = new Cmd1_01All();
                // Closing here also covers the offline case, where no view ran.
                ar01._CloseNFC();
            }
            else
            {
                // Other machine types report success without any exchange with the unit.
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// 保存tunnel，直接返回判定条件
        /// </summary>
        /// <param name="ret">继续进行判定的条件</param>
        public bool _SaveTunnel(bool ret)
        {
            // Saving writes nothing for this tab; the flag is passed through unchanged.
            return ret;
        }
    }
}
