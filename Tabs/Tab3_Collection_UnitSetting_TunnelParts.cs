/*
 * Defines the tunnel copy of two unit settings, wireless power level and hold/clear choice, as
 * combo-box properties. _defineMembers appends both to MemberList and records each one's position.
 * The Wireless_Power_Tunnel and Hold_Clear_Tunnel accessors read and write ComboBox_List at those
 * positions. _Save copies the property values into the collection data and then runs the base
 * save, while _Update copies collection data back into the properties. Tab3_TAB_UnitSet fills
 * these properties from its RF collection before saving and reads the wireless index after loading
 * tunnel bytes.
 */
using System.Collections.Generic;
using System.Text;
using System.Configuration;
using Quabelix.DataCollections;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.BasicDef;
using Quabelix.DataAdapter;
using static Quabelix.LanguageResource.DisplayString;

namespace Quabelix.Tabs
{
    public class Tab3_Collection_UnitSetting_TunnelParts : PropCollection_ComboBox_Tunnel
    {
        #region Display Name

        public override string Collection_Name
        {
            get { return "Tab3 Collection tunnel part"; }
        }


        #endregion Display Name

        #region Public Inherited Virtual Functions
        public override string ToString()
        {
            return "Collection Unit Setting (tunnel) TAB3";
        }

        #endregion Public Inherited Virtual Functions
        #region Inherit Properties
        public override List<string> NameList
        { get {

            // A new list is built on every read, holding only the localized wireless power label.
            List<string> list = new List<string>();
            list.Add(showstr.GetString("rstr_tblock_wireless_power_level"));
            

            return list; 
        }
        }
        #endregion Inherit Properties
        #region Inherit Functions

        protected override void _defineMembers()
        {
            GeLog._LogLog(ToString() + " Tab3 define base info tunnel parts.");
            // The index is taken before Add, so it equals the new member's position: with an empty
            // MemberList, wireless gets 0 and clearhold gets 1.
            this.index_wireless_power = MemberList.Count;
            // Four power options, so valid indices run from 0 to 3.
            MemberList.Add(new Prop_ComboBox_Tunnel("wireless",
                                                    1,
                                                    (byte)0,
                                                    (byte)0,
                                                    (byte)7
                                                    ) 
                          { Prop_Content = new PropDef_ValueType_ComboBox()
                                           { Options = new List<string>() { "0", "1", "2", "3" } } });

            this.index_hold_clear = MemberList.Count;
            // Three localized choices, so valid indices run from 0 to 2.
            MemberList.Add(new Prop_ComboBox_Tunnel("clearhold",
                                                    1,
                                                    (byte)1,
                                                    (byte)0,
                                                    (byte)7
                                                    ) 
                          { Prop_Content = new PropDef_ValueType_ComboBox() 
                                           { Options = new List<string>() { showstr.GetString("rstr_combo_clear"), showstr.GetString("rstr_combo_hcssoftcontrol"), showstr.GetString("rstr_combo_hold") } } });
        }
        #endregion Inherit Functions





        #region Specific 
        //----------Spec Props
        private int index_wireless_power;
        private int index_hold_clear;




        //-----------Spec Functions
        public Prop_ComboBox Wireless_Power_Tunnel
        {
            // Indexes with the position recorded in _defineMembers; reading before members are
            // defined leaves the index at 0.
            get { return ComboBox_List[index_wireless_power]; }
            set { ComboBox_List[index_wireless_power] = value; }
        }
        public Prop_ComboBox Hold_Clear_Tunnel
        {
            get { return ComboBox_List[index_hold_clear]; }
            set { ComboBox_List[index_hold_clear] = value; }
        }






        #region ICanUpdateSave
        public override bool _Save()
        {
            GeLog._LogLog(ToString() + "  _SaveValue ");

            _save_Props_to_CollectionData();  //it should go before check, otherwise first change won't be saved

            // The base save's result is returned unchanged.
            return base._Save();
        }

        public override bool _Update()
        {
            // Returns true whenever the copy finishes without throwing; exceptions from the copy
            // propagate to the caller.
            bool ret = true;
            GeLog._LogLog(ToString() + "  _UpdataValue ");
            _update_Value_from_CollectionData_to_Props();

            return ret;
        }
        #endregion ICanUpdateSave



        #endregion Specific

    }
}
