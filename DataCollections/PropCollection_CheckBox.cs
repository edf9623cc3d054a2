/*
 * Abstract base for collections whose members are check-box props, exposing them as a typed list
 * that is rebuilt from memberList on each read.
 */
using System.Collections.Generic;
using Quabelix.Props;

namespace Quabelix.DataCollections
{
    /// <summary>
    /// CheckBoxのコレクションクラス (抽象クラス)
    /// 継承する必要あり。
    /// </summary>
    public abstract class PropCollection_CheckBox : PropCollection
    {
        private List<Prop_CheckBox> disp_props_list = new List<Prop_CheckBox>();
        public PropCollection_CheckBox() { }

        /// <summary>
        /// Every get clears and refills the same list instance, so a list returned earlier changes
        /// too. A member that is not a Prop_CheckBox throws InvalidCastException.
        /// </summary>
        public List<Prop_CheckBox> CheckBox_List
        {
            get
            {
                // Update data
                disp_props_list.Clear();
                foreach (var item in this.memberList)
                {
                    disp_props_list.Add((Prop_CheckBox)item);
                }

                return disp_props_list;
            }
        }

    }
}
