/*
 * Checks that resetting a page to its defaults restores its storage-backed settings and leaves its
 * tunnel settings alone. The page is built from two collections, each holding a single combo prop
 * named "power" with options "0" to "3". The test sets both props to 3, calls the page's default
 * action, and then reads each prop back.
 */
using System.Collections.Generic;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.Tabs;
using Xunit;

namespace Quabelix.Tests
{
    public class SettingsTests
    {
        private static List<string> _levels()
        {
            return new List<string> { "0", "1", "2", "3" };
        }

        private class RfPart : PropCollection_ComboBox_RF
        {
            public override string Collection_Name { get { return "rf"; } }
            protected override void _defineMembers()
            {
                // This sits at block 7, offset 0, bits 4 to 6, in the argument order that TabTests
                // passes to the same constructor.
                MemberList.Add(new Prop_ComboBox_RF("power", 7, 0, 4, 6) { Prop_Content = new PropDef_ValueType_ComboBox { Options = _levels() } });
            }
            public override bool _UpdateRf() { _update_Value_from_CollectionData_to_Props(); return true; }
            public override bool _SaveRf() { _save_Props_to_CollectionData(); return true; }
            /// <summary>
            /// The generic update is routed to the storage reload, so refreshing the page also
            /// refreshes this part from its collection data.
            /// </summary>
            public override bool _Update() { return _UpdateRf(); }
        }

        private class TunnelPart : PropCollection_ComboBox_Tunnel
        {
            public override string Collection_Name { get { return "tunnel"; } }
            protected override void _defineMembers()
            {
                MemberList.Add(new Prop_ComboBox_Tunnel("power", 1, 0, 0, 7) { Prop_Content = new PropDef_ValueType_ComboBox { Options = _levels() } });
            }
            public override bool _Update() { return true; }
        }

        private class UnitPage : CommonTab_TAB
        {
            protected override void _defineMembers()
            {
                memberList.Add(new RfPart());
                memberList.Add(new TunnelPart());
            }
        }

        // Default on a page with a tunnel part (unit, CC-Link system): the storage settings go back
        // to their defaults; the tunnel part, which follows them on save, is left as it is.
        [Fact]
        public void Default_ResetsTheStorageSettings_OnAPageWithATunnelPart()
        {
            UnitPage page = new UnitPage();
            // The indices follow the order of the Add calls in UnitPage, which puts RfPart at 0
            // and TunnelPart at 1. ComboBox_List[0] is each part's only prop.
            Prop_ComboBox rf = ((RfPart)page.MemberList[0]).ComboBox_List[0];
            Prop_ComboBox tunnel = ((TunnelPart)page.MemberList[1]).ComboBox_List[0];
            // Both props start at 3, away from the default of 0, so a reset that did or did not
            // happen shows in the assertions.
            rf.Prop_Value = 3;
            tunnel.Prop_Value = 3;

            page._UseDefault();

            Assert.Equal((byte)0, rf.Prop_Value);
            Assert.Equal((byte)3, tunnel.Prop_Value);
        }
    }
}
