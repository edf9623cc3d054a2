/*
 * Gives a check-box collection its own RF block grid and moves values between that grid and the
 * member props through Collection_Tool_RF. The constructor fills the grid with 0xFF. Derived
 * classes implement _UpdateRf and _SaveRf, and the protected helpers copy grid bytes into member
 * props and write member values back into the grid.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.BasicDef;

namespace Quabelix.DataCollections
{
    /// <summary>
    /// CheckBoxのコレクションクラス（RF版）
    /// 継承する必要あり。
    /// </summary>
    public abstract class PropCollection_CheckBox_RF : PropCollection_CheckBox, IPropCollectionRF, ICanUpdateSaveRf, IStorageUseRf, IUseNameList
    {
        public abstract Boolean _UpdateRf();
        public abstract Boolean _SaveRf();

        public List<List<byte>> Collection_Data_List
        {
            get { return collection_Data_Storage_List; }
            // Assigning replaces the whole grid object and does not reinitialize it, so the new
            // grid must contain every block and offset that the members address.
            set { collection_Data_Storage_List = value; }
        }

        /// <summary>
        /// 1byte単位でRFブロックデータをDarray以下で持つ
        /// </summary>
        protected List<List<byte>> collection_Data_Storage_List = new List<List<byte>>();


        /// <summary>
        /// Field initializers run before this body, so the fill works on the already created empty
        /// list.
        /// </summary>
        public PropCollection_CheckBox_RF()
        {
            Collection_Tool_RF col = new Collection_Tool_RF();
            col._Init_Collection_Data_RF(collection_Data_Storage_List);
        }

        /// <summary>
        /// Recomputed from the current members on every read; the result is 0 when no member
        /// reports nonzero first and last blocks.
        /// </summary>
        public int RF_Block_First
        {
            get
            {
                Collection_Tool_RF col = new Collection_Tool_RF();
                return col._Calc_block_first(base.MemberList);
            }
        }

        public int RF_Block_Last
        {
            get
            {
                Collection_Tool_RF col = new Collection_Tool_RF();
                return col._Calc_block_last(base.MemberList);
            }
        }

        /// <summary>
        /// 記憶しているデータを表示のためPropへコピー
        /// </summary>
        protected void _update_Value_from_CollectionData_to_Props()
        {
            Collection_Tool_RF col = new Collection_Tool_RF();
            col._Search_Value_From_Collection(this.memberList, this.collection_Data_Storage_List);
        }

        /// <summary>
        /// 表示データを記憶するためPropからコピー
        /// </summary>
        protected void _save_Props_to_CollectionData()
        {
            Collection_Tool_RF col = new Collection_Tool_RF();
            col._Return_Prop_Value_To_Collection(this.memberList, this.collection_Data_Storage_List);
        }

        /// <summary>
        /// Chaining form: the abstract _UpdateRf runs only when ret is true. Once a false result is
        /// passed in, later calls in a chain skip the work and keep returning false.
        /// </summary>
        public virtual Boolean _UpdateRf(Boolean ret)
        {
            if (ret)
            {
                ret = _UpdateRf();
            }
            return ret;
        }

        /// <summary>
        /// Saving uses the same gate: _SaveRf is not called when ret is already false.
        /// </summary>
        public virtual Boolean _SaveRf(Boolean ret)
        {
            if (ret)
            {
                ret = _SaveRf();
            }
            return ret;
        }

    }     

}
