/*
 * Joins and splits text props that belong together by name. Several part props can be joined into
 * one main prop's text, or the main text can be split back into the parts. Props are picked from a
 * member list by exact Prop_Name in list order, so the member order fixes the order of the parts.
 * Joining groups the part strings level by level through recursion on separate_level, with one
 * group size and one separator per level, and hands each group to Tool_StringKits._Combine_Text.
 * Splitting uses Tool_StringKits._Divide_Text_BySeparator and writes the pieces back into the
 * parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.ToolKits;
using Quabelix.Props;

namespace Quabelix.DataCollections
{
    /// <summary>
    /// TextのコレクションClass（抽象クラス）
    /// 継承する必要あり。
    /// </summary>
    public abstract class PropCollection_Text : PropCollection
    {

        private List<Prop_Text> disp_props_list = new List<Prop_Text>();
        public PropCollection_Text() { }

        /// <summary>
        /// Each read clears and refills the same list instance; a member that is not a Prop_Text
        /// throws InvalidCastException.
        /// </summary>
        public List<Prop_Text> Text_List
        {
            get
            {
                // Update data
                disp_props_list.Clear();
                foreach (var item in this.memberList)
                {
                    disp_props_list.Add((Prop_Text)item);
                }

                return disp_props_list;
            }
        }



        /// <summary>
        /// Single-level join that returns the result instead of writing it into a main prop; the
        /// size and separator are wrapped into one-entry lists. Example: numofparttext 3 with parts
        /// a, b, c gives one group of three, joined with separatechar.
        /// </summary>
        protected String _combineText(String parttextname, int numofparttext, String separatechar, List<Object> prop_list)
        {
            String ret;

            List<int> separate_length_list = new List<int>() { numofparttext };
            List<string> separate_char_list = new List<string>() { separatechar };

            ret = _combineTextBoxWithMutilSepstr(parttextname, prop_list, separate_length_list, separate_char_list);

            return ret;
        }

        /// <summary>
        /// Single-level join written into the first prop named maintextname. The inner call's true
        /// or false result is not passed back to the caller.
        /// </summary>
        protected void _combineText(String parttextname, String maintextname, int numofparttext, String separatechar, List<Object> prop_list)
        {
            List<int> separate_length_list = new List<int>() { numofparttext };
            List<string> separate_char_list = new List<string>() { separatechar };

            _combineTextBoxWithMutilSepstr(parttextname, maintextname, prop_list, separate_length_list, separate_char_list);
        }

        /// <summary>
        /// Only the part props are looked up. The recursion starts at separate_level equal to the
        /// number of levels, and the first string it produces is the result.
        /// </summary>
        protected string _combineTextBoxWithMutilSepstr(string parttextname, List<Object> prop_list,
            List<int> separate_length_list, List<string> separate_char_list)
        {
            List<List<Prop_Text>> templist = new List<List<Prop_Text>>();
            List<String> searchwhat_str, tmpstr_list, parts_str_list;
            List<String> separate_char_list_tmp;

            //初期化
            searchwhat_str = new List<string>() { parttextname };
            _find_textbox_and_addtolist_do(searchwhat_str, prop_list, templist);

            // parts群をString listへ変換
            parts_str_list = new List<string>();
            _give_prop_to_text(templist[0], parts_str_list);

            // 分割置換cycle
            tmpstr_list = new List<string>();
            separate_char_list_tmp = separate_char_list;
            _combine_textbox_with_mutil_sepstr_do(separate_length_list, separate_char_list_tmp,
                                                  parts_str_list, tmpstr_list,
                                                  (separate_length_list.Count));

            return tmpstr_list[0];
        }

        /// <summary>
        /// TextBoxを多段複合分割してListに代入
        /// </summary>
        /// <param name="parttextname">分割TextBoxのPropNameText</param>
        /// <param name="maintextname">構成TextBoxのPropNameText</param>
        /// <param name="prop_list">TextBoxを抽出するPropContainer</param>
        /// <param name="separate_length_list">構成分割の数</param>
        /// <param name="separate_char_list">分割するChar</param>
        /// <returns>成功か否か</returns>
        protected bool _combineTextBoxWithMutilSepstr(string parttextname, string maintextname, List<Object> prop_list, List<int> separate_length_list, List<string> separate_char_list)
        {
            Boolean ret = false;
            List<Prop_Text> parts_list = new List<Prop_Text>();
            List<Prop_Text> combined_list = new List<Prop_Text>();


            _find_textbox_and_addtolist_do(parttextname, maintextname, prop_list, parts_list, combined_list);
            // Returns false without changing any prop when no part or no main prop is found. If
            // several main props share the name, only the first one receives the text.
            if (parts_list.Count == 0 || combined_list.Count == 0)
            {
                return ret;
            }

            // parts群をString listへ変換
            List<string> parts_str_list = new List<string>();
            _give_prop_to_text(parts_list, parts_str_list);

            // 分割置換cycle
            List<string> tmpstr_list = new List<string>();
            _combine_textbox_with_mutil_sepstr_do(separate_length_list, separate_char_list,
                                                  parts_str_list, tmpstr_list,
                                                  (separate_length_list.Count));

            // 置換したテキストをorganizedTextに代入
            combined_list[0].Prop_Content.Text = tmpstr_list[0];
            ret = true;

            return ret;
        }

        /// <summary>
        /// Dispatches on separate_level: a nonzero level first recurses one level lower, and level
        /// 0 does the first grouping of raw part strings. With N levels, the top call runs levels 0
        /// to N-1 once each and then finishes at level N.
        /// </summary>
        private void _combine_textbox_with_mutil_sepstr_do(List<int> separate_length_list, List<string> separate_char_list,
            List<string> parts_str_list, List<string> tmpstr_list, int separate_level)
        {
            if (separate_level != 0)
            {
                _combine_deeper(separate_length_list, separate_char_list, parts_str_list, tmpstr_list, separate_level);
            }
            else
            {
                _combine_firststep(separate_length_list, separate_char_list, parts_str_list, tmpstr_list, separate_level);
            }
        }

        /// <summary>
        /// Groups raw part strings by separate_length_list[0]. Only min(part count, product of all
        /// group sizes) strings are covered, so parts beyond that product are ignored. Example:
        /// sizes [2,3] with parts a to f give groups (a,b), (c,d) and (e,f), each joined with
        /// separator 0, which yields three strings. Because i+j is read without a bound, the part
        /// count must be at least the product.
        /// </summary>
        private static void _combine_firststep(List<int> separate_length_list, List<string> separate_char_list, List<string> parts_str_list, List<string> tmpstr_list, int separate_level)
        {
            // 一番深いところからStartするとき

            int loopnum1, loopnum2, loopnum_max;

            loopnum1 = parts_str_list.Count;
            loopnum2 = 1;
            if (separate_length_list != null)
            {
                foreach (int item in separate_length_list)
                {
                    loopnum2 *= item;
                }
            }


            loopnum_max = loopnum1 < loopnum2 ? loopnum1 : loopnum2; // Min for loop

            for (int i = 0; i < loopnum_max; i += separate_length_list[separate_level])
            {
                List<String> tmplist = new List<string>();
                for (int j = 0; j < separate_length_list[separate_level]; j++)
                {
                    tmplist.Add(parts_str_list[i + j]);
                }
                Tool_StringKits sc = new Tool_StringKits();
                tmpstr_list.Add(sc._Combine_Text(separate_length_list[separate_level],
                                            separate_char_list[separate_level],
                                            tmplist));

                tmplist.Clear();
            }
        }
        /// <summary>
        /// Builds the level below into a fresh templist, then groups that result at this level.
        /// </summary>
        private void _combine_deeper(List<int> separate_length_list, List<string> separate_char_list, List<string> parts_str_list, List<string> tmpstr_list, int separate_level)
        {
            // もっと深いところから始める場合

            // 深いところから先始める
            List<string> templist = new List<string>();
            _combine_textbox_with_mutil_sepstr_do(separate_length_list, separate_char_list,
                parts_str_list, templist, (separate_level - 1));

            // 深いのが終わったので後始末
            _combine_afterdeeper(separate_length_list, separate_char_list, tmpstr_list, separate_level, templist);
        }

        /// <summary>
        /// At the top level, where separate_level equals the level count, nothing is left to group
        /// and the string from below is taken; any lower level groups again with its own size and
        /// separator. templist is cleared only after its contents have been copied.
        /// </summary>
        private static void _combine_afterdeeper(List<int> separate_length_list, List<string> separate_char_list, List<string> tmpstr_list, int separate_level, List<string> templist)
        {
            // 全部終わったかどうか
            if (separate_level == separate_length_list.Count)
            {
                _conbine_afterdeeper_finallize(tmpstr_list, templist);
            }
            else
            {
                _conbine_afterdeeper_notfinishedyet(separate_length_list, separate_char_list, tmpstr_list, separate_level, templist);
            }
            templist.Clear();
        }

        /// <summary>
        /// Groups the strings from the level below by this level's size. Continuing the example,
        /// the three strings with size 3 form one group joined with separator 1, which gives a
        /// single string. i+j must stay within the list, so the count from below must be a multiple
        /// of the size.
        /// </summary>
        private static void _conbine_afterdeeper_notfinishedyet(List<int> separate_length_list, List<string> separate_char_list, List<string> tmpstr_list, int separate_level, List<string> templistin)
        {
            int loopnum1;
            loopnum1 = templistin.Count;

            for (int i = 0; i < loopnum1; i += separate_length_list[separate_level])
            {
                List<String> tmplist = new List<string>();
                for (int j = 0; j < separate_length_list[separate_level]; j++)
                {
                    tmplist.Add(templistin[i + j]);
                }
                Tool_StringKits sc = new Tool_StringKits();
                tmpstr_list.Add(sc._Combine_Text(separate_length_list[separate_level],
                                            separate_char_list[separate_level],
                                            tmplist));
                tmplist.Clear();
            }
        }

        /// <summary>
        /// Takes only the first string; if the last level produced several groups, the rest are not
        /// kept.
        /// </summary>
        private static void _conbine_afterdeeper_finallize(List<string> tmpstr_list, List<string> templist)
        {
            // 置換終了時
            tmpstr_list.Add(templist[0]);
        }

        /// <summary>
        /// Copies each part's text in the order in which the parts were found among the members.
        /// </summary>
        private void _give_prop_to_text(List<Prop_Text> parts_list, List<String> partsstrlist)
        {
            // 分割したTextBoxから文字列を取る
            for (int i = 0; i < parts_list.Count; i++)
            {
                partsstrlist.Add(parts_list[i].Prop_Content.Text);
            }
        }

        /// <summary>
        /// The list overload clears templist and puts fresh lists into it, so partslist and
        /// combinelist are not filled by that call; the two loops below copy the found props into
        /// them. An item whose name equals both names ends up in both lists.
        /// </summary>
        private void _find_textbox_and_addtolist_do(String parttextname, String maintextname, List<Object> prop_list, List<Prop_Text> partslist, List<Prop_Text> combinelist)
        {
            List<string> searchwhat_str;
            searchwhat_str = new List<string>() { parttextname, maintextname };

            // Find Text-prop list
            List<List<Prop_Text>> templist = new List<List<Prop_Text>>() { partslist, combinelist };
            _find_textbox_and_addtolist_do(searchwhat_str, prop_list, templist);


            foreach (var item in templist[0])
            {
                partslist.Add(item);
            }
            foreach (var item in templist[1])
            {
                combinelist.Add(item);
            }
        }
        /// <summary>
        /// Builds one result list per search name, in the same order, then adds each non-null
        /// member to every list whose name matches exactly. The foreach casts each member to
        /// Prop_Text, so a member of any other type throws InvalidCastException.
        /// </summary>
        private void _find_textbox_and_addtolist_do(List<string> searchwhat, List<Object> fromwhere, List<List<Prop_Text>> towhere)
        {
            // Find Text-prop list

            if (searchwhat != null)
            {
                towhere.Clear();
                foreach (var item in searchwhat)
                {
                    towhere.Add(new List<Prop_Text>());
                }
            }

            foreach (Prop_Text item in fromwhere)
            {
                // ホンワカPropをぶち抜いて、Text propを探し取る
                // String関連のPropは、1つのCollectionにてPropNameが一致する必要あり。
                if (item != null)
                {
                    int i = 0;
                    foreach (string s in searchwhat)
                    {
                        // 文字列一致を見つけるとき
                        if (item.Prop_Name == s)
                        {
                            towhere[i].Add(item);
                        }
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Strict split: it runs only when exactly numofparttext parts and exactly one main prop
        /// are found; otherwise it returns false and changes nothing. When it runs, piece i of the
        /// split main text goes to part i.
        /// </summary>
        protected Boolean _divide_Text(String parttextname,
                                    String maintextname, int numofparttext,
                                    String separatechar, List<Object> prop_list)
        {

            Boolean ret = false;
            List<Prop_Text> parts_list = new List<Prop_Text>();
            List<Prop_Text> aggload_list = new List<Prop_Text>();


            _find_textbox_and_addtolist_do(parttextname, maintextname,prop_list, parts_list, aggload_list);

            List<string> templist = new List<string>();

            // check number of textbox
            if ((parts_list.Count == numofparttext) && (aggload_list.Count == 1))
            {
                String est = aggload_list[0].Prop_Content.Text;
                var sk = new Tool_StringKits();
                sk._Divide_Text_BySeparator(separatechar, templist, est);
                _return_text_to_prop(parts_list, templist);

                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Looser split: it needs at least numofparttext parts and at least one main prop, and it
        /// uses the first main prop. Every part found is filled, not just numofparttext of them,
        /// with numofstr consecutive pieces each.
        /// </summary>
        protected Boolean _divide_Text(String parttextname,
                                    String maintextname, int numofparttext,
                                    String separatechar, List<Object> prop_list, int numofstr)
        {

            Boolean ret = false;
            List<Prop_Text> parts_list = new List<Prop_Text>();
            List<Prop_Text> aggload_list = new List<Prop_Text>();


            _find_textbox_and_addtolist_do(parttextname, maintextname, prop_list, parts_list, aggload_list);

            List<string> templist = new List<string>();

            // check number of textbox
            if ((parts_list.Count >= numofparttext) && (aggload_list.Count > 0))
            {
                String est = aggload_list[0].Prop_Content.Text;
                var sk = new Tool_StringKits();
                sk._Divide_Text_BySeparator(separatechar, templist, est);
                _return_text_to_prop(parts_list, templist, numofstr);

                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Fills every part, and a part with no matching piece gets a single space. Example: pieces
        /// [x, y] with three parts give x, y and a space; pieces beyond the part count are unused.
        /// </summary>
        private void _return_text_to_prop(List<Prop_Text> parts_list, List<String> partsstrlist)
        {
            // 分割したTextBoxへ文字列を戻す

            for (int i = 0; i < parts_list.Count; i++)
            {
                if (i < partsstrlist.Count)
                {
                    parts_list[i].Prop_Content.Text = partsstrlist[i];
                }
                else
                {
                    parts_list[i].Prop_Content.Text = " ";
                }
            }
        }

        /// <summary>
        /// Part i becomes the concatenation, with no separator, of pieces i*numofpart through
        /// i*numofpart+numofpart-1. Example: numofpart 2, pieces [a,b,c,d] and two parts give "ab"
        /// and "cd". There must be at least part count times numofpart pieces, or indexing throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static void _return_text_to_prop(List<Prop_Text> parts_list, List<String> partsstrlist, int numofpart)
        {
            for (int i = 0; i < parts_list.Count; i++)
            {
                parts_list[i].Prop_Content.Text = "";
                for (int j = 0; j < numofpart; j++)
                {
                    parts_list[i].Prop_Content.Text = parts_list[i].Prop_Content.Text + partsstrlist[i * numofpart + j];
                }
            }
        }
    }
}
