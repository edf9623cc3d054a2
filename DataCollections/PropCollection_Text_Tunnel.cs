/*
 * Text collection variant backed by one flat byte list rather than the RF block grid; both copy
 * directions go through Collection_Tool_Tunnel together with the member list.
 */
using System.Collections.Generic;
using Quabelix.Props;

namespace Quabelix.DataCollections
{
    /// <summary>
    /// TextのコレクションClass（Tunnel版）
    /// 継承する必要あり。
    /// </summary>
    public abstract class PropCollection_Text_Tunnel : PropCollection_Text
    {
        /// <summary>
        /// 継承する派生クラスでは、
        /// TunnelプロトコルのvalueをCollectionDataへSave或いは変換する
        /// 処理を記入する必要があります。
        /// </summary>
        public List<byte> Collection_Data_List;

        public PropCollection_Text_Tunnel()
        {
            // The list is created empty here and nothing in this class fills it.
            Collection_Data_List = new List<byte>();
        }

        /// <summary>
        /// 記憶しているデータを表示のためPropへコピー
        /// </summary>
        protected void _update_Value_from_CollectionData_to_Props()
        {
            // Reads the byte list as it stands at call time, so its contents depend on what the
            // derived class has stored in it.
            Collection_Tool_Tunnel col = new Collection_Tool_Tunnel();
            col._Search_Value_From_Collection(memberList, Collection_Data_List);
        }

        /// <summary>
        /// 表示データを記憶するためPropからコピー
        /// </summary>
        protected void _save_Props_to_CollectionData()
        {
            Collection_Tool_Tunnel col = new Collection_Tool_Tunnel();
            col._Return_Prop_Value_To_Collection(memberList, Collection_Data_List);
        }
    }
}
