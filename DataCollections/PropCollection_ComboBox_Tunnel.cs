/*
 * A combo-box collection variant that keeps one flat byte list instead of the RF block grid and
 * passes that list, together with the member list, to Collection_Tool_Tunnel for both copy
 * directions.
 */
using System.Collections.Generic;
using Quabelix.Props;

namespace Quabelix.DataCollections
{
    /// <summary>
    /// ComboBoxのコレクションクラス（Tunnel版）
    /// 継承する必要あり。
    /// </summary>
    public abstract class PropCollection_ComboBox_Tunnel : PropCollection_ComboBox
    {
        /// <summary>
        /// 継承する派生クラスでは、
        /// TunnelプロトコルのvalueをCollectionDataへSave或いは変換する
        /// 処理を記入する必要があります。
        /// </summary>
        public List<byte> Collection_Data_List;

        public PropCollection_ComboBox_Tunnel()
        {
            // The list starts empty and nothing in this class fills it. Because it is a public
            // field, outside code can also replace it.
            Collection_Data_List = new List<byte>();
        }

        /// <summary>
        /// 記憶しているデータを表示のためPropへコピー
        /// </summary>
        protected void _update_Value_from_CollectionData_to_Props()
        {
            // Reads from Collection_Data_List as it is at call time, so whatever the derived class
            // has stored there determines what the props receive.
            Collection_Tool_Tunnel col = new Collection_Tool_Tunnel();
            col._Search_Value_From_Collection(this.memberList, this.Collection_Data_List);
        }

        /// <summary>
        /// 表示データを記憶するためPropからコピー
        /// </summary>
        protected void _save_Props_to_CollectionData()
        {
            Collection_Tool_Tunnel col = new Collection_Tool_Tunnel();
            col._Return_Prop_Value_To_Collection(this.memberList, this.Collection_Data_List);
        }

    }
}
