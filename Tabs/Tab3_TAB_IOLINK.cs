/*
 * Defines a tab whose member list holds one IO-Link settings collection, reached by the index in
 * Collections. The update tunnel runs the online check and remembers a successful update. The save
 * tunnel and the clear routine pass the result through or forward the clear to members.
 */
using System.Collections.Generic;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using System.Windows.Threading;

namespace Quabelix.Tabs
{
    public class Tab3_TAB_IOLINK : TAB, ICanUpdateSaveTunnel, BasicDef.ICanClearAllData
    {
        public override string ToString()
        {
            return "TAB3 io-link tab";
        }
        /// <summary>
        /// Set only by _UpdateTunnel after a true result.
        /// </summary>
        bool updataAtLeastOnce = false;
        public Tab3_TAB_IOLINK()
        {
            GeLog._LogLog(this.ToString() + " Creating Tab3_partC");
        }
        override public string Collection_Name
        {
            get { return @"IOLink "; }
        }
        /// <summary>
        /// Each read builds a new empty list.
        /// </summary>
        override public List<string> NameList
        {
            get
            {
                List<string> ret;
                ret = new List<string>();
                return ret;
            }
        }
        protected override void _defineMembers()
        {
            // fillup the memberList with the instance of collection.
            MemberList.Add(new Tab3_Collection_IolinkSetting());

        }
        public Tab3_Collection_IolinkSetting IOLinkSetting
        {
            // Collections.IOLink is index 0, which matches the single collection added in
            // _defineMembers. Adding members in another order would make this cast fail.
            get { return (Tab3_Collection_IolinkSetting)(memberList[(int)Collections.IOLink]); }
        }

        /// <summary>
        /// The online check runs whatever ret is. A false result leaves an earlier true flag in
        /// place.
        /// </summary>
        public bool _UpdateTunnel(bool ret)
        {
            _check_if_online();
            if (ret)
            {
                this.updataAtLeastOnce = true;
            }
            return ret;
        }



        /// <summary>
        /// Returns ret unchanged; the online-and-updated test leads to no action.
        /// </summary>
        public bool _SaveTunnel(bool ret)
        {
            if (ret)
            {
                if (TAB.If_online_common && updataAtLeastOnce)
                {
                }
            }
            return ret;
        }

        public void _ClearAll()
        {
            // Only members implementing ICanClearAllData are cleared; the others are skipped.
            foreach (var member in MemberList )
            {
                if (member is BasicDef.ICanClearAllData)
                {
                    ((BasicDef.ICanClearAllData)member)._ClearAll();
                }
            }
            If_Updated_At_Least_Once = false;
        }

        public enum Collections
        {
            IOLink=0,
        }

        /// <summary>
        /// This tab does nothing when a save or update finishes.
        /// </summary>
        protected override void _eachtab_do_when_savefinished_ok_rf()
        {
        }

        protected override void _eachtab_do_when_savefinished_ng_rf()
        {
        }

        protected override void _eachtab_do_when_updatefinished_ok_rf()
        {
        }

        protected override void _eachtab_do_when_updatefinished_ng_rf()
        {
        }
    }
}
