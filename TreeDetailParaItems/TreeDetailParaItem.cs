/*
 * A base display item for a tree parameter whose Text, Title, StatusOK, selection and text value
 * raise property-change notifications by name. It routes update and save requests by unit type.
 * _Update(bool), _UpdateTCP, _Save and _SaveTCP cast TDIInfo_List.UnitType.Content to
 * TreeConstructTypes and call one of four virtual hooks per request kind. Every hook here returns
 * true, so subclasses supply the real work by overriding them. On success an after-hook runs; on
 * failure or an unlisted unit type, Text becomes "Error".
 */
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Security.AccessControl;
using System.Security.Principal;

using Quabelix.BasicDef;
using Quabelix.DataCollections;
using Quabelix.TCPParameterComand;
using Quabelix.TreeDefinition;
using Quabelix.TreeDetailItems;

namespace Quabelix.TreeDetailParaItems
{
    public class TreeDetailParaItem : PropCollection_Text, IText
    {
        /// <summary>
        /// Written by the Title setter for subclasses to read; the Title getter itself returns
        /// Collection_Name, not this field.
        /// </summary>
        protected string title;

        /// <summary>
        /// Replaced as a whole by _TransTDIInfo; its UnitType.Content picks the branch in each of
        /// the four dispatchers.
        /// </summary>
        public TreeDetailItems.TDIInfos TDIInfo_List = new Quabelix.TreeDetailItems.TDIInfos();

        /// <summary>
        /// Shown until something assigns Text. The dispatchers write "Error" to this field directly
        /// and raise "Text" by hand, so an override of the virtual Text setter is not called in
        /// that case.
        /// </summary>
        private string text ="----";
        private bool statusOK = true;
        protected ITakePartInTreeView mTreeUnit;

        private List<string> itemm;
        /// <summary>
        /// Starts at -1, an index no list entry has, and notifies "Item_Selected" on each
        /// assignment.
        /// </summary>
        private int item_selected = -1;
        private string textvalue = ""; 

        public TreeDetailParaItem()
        {
            
        }

        protected override void _defineMembers()
        {
        }

        public void _TransTDIInfo(TreeDetailItems.TDIInfos infolistin) { TDIInfo_List = infolistin; }


        override public string Collection_Name
        {
            // Unless a subclass overrides ToString, this is the runtime type's full name, which
            // then also serves as Title.
            get { return this.ToString(); }
        }

        virtual public string Title
        {
            get { return this.Collection_Name; }
            set { this.title = value; OnPropertyChanged("Title"); }
        }

        virtual public string Text
        {
            get { return this.text; }
            set { this.text = value; OnPropertyChanged("Text"); }
        }

        public bool StatusOK
        {
            get { return this.statusOK; }
            set { this.statusOK = value; this.OnPropertyChanged("StatusOK"); }
        }

        public List<string> Itemm { get { return itemm; } set { itemm = value; } }

        public int Item_Selected { get { return item_selected; } set { item_selected = value; this.OnPropertyChanged("Item_Selected"); } }


        public string TextValue { get { return textvalue; } set { textvalue = value; this.OnPropertyChanged("TextValue"); } }

    

         public override bool _Update()
        {
            // Does no dispatch at all; only the overload taking ret consults the unit type.
            return true;
        }

        public override bool _Update(bool ret)
        {
            // Content is cast straight to the enum, so a value outside the four listed members
            // falls to default and yields false.
            switch ((TreeDefinition.TreeDef.TreeConstructTypes)TDIInfo_List.UnitType.Content)
            {

                case TreeDefinition.TreeDef.TreeConstructTypes.MASTER:
                    ret = _updateMaster(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.MSLAVE:
                    ret = _updateMSlave(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MASTER:
                    ret = _updateSlotMaster(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    ret = _updateSlotMSlave(ret);
                    break;

                default:
                    ret = false;
                    break;

            }
            // The result of _doAfterUpdate is not used; ret alone decides what this method
            // returns.
            if (ret) _doAfterUpdate(); else { text = "Error"; OnPropertyChanged("Text"); }

            return ret;
        }

        public bool _UpdateTCP(bool ret)
        {
            // Same routing as _Update but to the TCP hooks, so a subclass can give TCP transfers
            // separate behaviour per unit type.
            switch ((TreeDefinition.TreeDef.TreeConstructTypes)TDIInfo_List.UnitType.Content)
            {
                case TreeDefinition.TreeDef.TreeConstructTypes.MASTER:
                    ret = _updateMasterTCP(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.MSLAVE:
                    ret = _updateMSlaveTCP(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MASTER:
                    ret = _updateSlotMasterTCP(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    ret = _updateSlotMSlaveTCP(ret);
                    break;


                default:
                    ret = false;
                    break;
            }
            if (ret) _doAfterUpdate(); else { text = "Error"; OnPropertyChanged("Text"); }

            return ret;
        }

        public override bool _Save(bool ret)
        {
            // Save routing mirrors update routing; on success it runs _doAfterSave rather than
            // _doAfterUpdate.
            switch ((TreeDefinition.TreeDef.TreeConstructTypes)TDIInfo_List.UnitType.Content)
            {
                case TreeDefinition.TreeDef.TreeConstructTypes.MASTER:
                    ret = _saveMaster(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.MSLAVE:
                    ret = _saveMSlave(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MASTER:
                    ret = _saveSlotMaster(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    ret = _saveSlotMSlave(ret);
                    break;

                default:
                    ret = false;
                    break;
            }
            if (ret) _doAfterSave(); else { text = "Error"; OnPropertyChanged("Text"); }

            return ret;
        }

        public bool _SaveTCP(bool ret)
        {
            // Routes to the TCP save hooks using the same unit-type switch as the other
            // dispatchers.
            switch ((TreeDefinition.TreeDef.TreeConstructTypes)TDIInfo_List.UnitType.Content)
            {
                case TreeDefinition.TreeDef.TreeConstructTypes.MASTER:
                    ret = _saveMasterTCP(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.MSLAVE:
                    ret = _saveMSlaveTCP(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MASTER:
                    ret = _saveSlotMasterTCP(ret);
                    break;

                case TreeDefinition.TreeDef.TreeConstructTypes.SLOT_MSLAVE:
                    ret = _saveSlotMSlaveTCP(ret);
                    break;

                default:
                    ret = false;
                    break;
            }
            if (ret) _doAfterUpdate(); else { text = "Error"; OnPropertyChanged("Text"); }

            return ret;
        }



        #region Update
        /// <summary>
        /// Each hook receives the caller's ret and its return value replaces it; these defaults
        /// ignore ret and report success.
        /// </summary>
        protected virtual bool _updateMaster(bool ret) { return true; }

        protected virtual bool _updateRootSlave(bool ret) { return true; }

        protected virtual bool _updateMSlave(bool ret) { return true; }

        protected virtual bool _updateSlotMSlave(bool ret) { return true; }

        protected virtual bool _updateSlotRootSlave(bool ret) { return true; }

        protected virtual bool _updateSlotMaster(bool ret) { return true; }



        
        /// <summary>
        /// TCP update hooks; until overridden, each unit type dispatches to a no-op that returns
        /// true.
        /// </summary>
        protected virtual bool _updateMasterTCP(bool ret) { return true; }

        protected virtual bool _updateMSlaveTCP(bool ret) { return true; }

        protected virtual bool _updateSlotMasterTCP(bool ret) { return true; }

        protected virtual bool _updateSlotMSlaveTCP(bool ret) { return true; }
     

        /// <summary>
        /// Called only after a successful dispatch; an override can refresh derived display values
        /// here.
        /// </summary>
        protected virtual bool _doAfterUpdate() { return true; }

        #endregion

        #region Save

        /// <summary>
        /// Save hooks follow the same contract as the update hooks: return true to let _doAfterSave
        /// run.
        /// </summary>
        protected virtual bool _saveMaster(bool ret) { return true; }

        protected virtual bool _saveRootSlave(bool ret) { return true; }

        protected virtual bool _saveMSlave(bool ret) { return true; }

        protected virtual bool _saveSlotMSlave(bool ret) { return true; }

        protected virtual bool _saveSlotRootSlave(bool ret) { return true; }

        protected virtual bool _saveSlotMaster(bool ret) { return true; }



        /// <summary>
        /// TCP save hooks; returning false from an override makes _SaveTCP set Text to "Error".
        /// </summary>
        protected virtual bool _saveMasterTCP(bool ret) { return true; }

        protected virtual bool _saveMSlaveTCP(bool ret) { return true; }
 
        protected virtual bool _saveSlotMSlaveTCP(bool ret) { return true; }

        protected virtual bool _saveSlotMasterTCP(bool ret) { return true; }

        /// <summary>
        /// Runs after a successful _Save only; its result is discarded by the caller.
        /// </summary>
        protected virtual bool _doAfterSave() { return true; }

        #endregion

    }
}
