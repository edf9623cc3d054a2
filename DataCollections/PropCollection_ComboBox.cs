/*
 * Abstract base for combo-box collections. It exposes the members as a typed list and can reset
 * each member's selected index to its default.
 */
using System.Collections.Generic;
using Quabelix.Props;

namespace Quabelix.DataCollections
{
    /// <summary>
    /// ComboBoxのコレクションクラス (抽象クラス)
    /// 継承する必要あり。
    /// </summary>
    public abstract class PropCollection_ComboBox : PropCollection, ICanUseDefault
    {
        /// <summary>
        /// Two-entry option texts for indices 0 and 1, available to derived collections.
        /// </summary>
        protected readonly List<string> COMBOTEXT_CAN = new List<string>() { "無効", "有効" };
        protected readonly List<string> COMBOTEXT_REQ = new List<string>() { "要求なし", "要求あり" };

        private List<Prop_ComboBox> disp_props_list = new List<Prop_ComboBox>();
        public PropCollection_ComboBox() { }

        public List<Prop_ComboBox> ComboBox_List
        {
            get
            {
                // Update data
                disp_props_list.Clear();
                foreach (var item in this.memberList)
                {
                    disp_props_list.Add((Prop_ComboBox)item);
                }

                return disp_props_list;
            }
        }

        /// <summary>
        /// The foreach casts every element to Prop_ComboBox_RF, so a member that is only a
        /// Prop_ComboBox throws InvalidCastException. Each member's IndexNow is set to its
        /// IndexDefault.
        /// </summary>
        public void _UseDefault()
        {
            foreach (Prop_ComboBox_RF propRf in this.ComboBox_List)
            {
                propRf.Prop_Content.IndexNow = propRf.Prop_Content.IndexDefault;
            }
        }
    }
}
