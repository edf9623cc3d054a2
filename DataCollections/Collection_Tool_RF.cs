/*
 * Moves single-byte prop values between props and an RF data grid, which is a list of blocks where
 * each block is a list of bytes, addressed by each prop's SaveSpec block and offset. The read path
 * loads the addressed byte and passes it, with the prop's start and end bits, through
 * Tool_TransKits_Bit before storing it in the prop. The write path merges the prop value with the
 * byte already in the cell and writes the result back to that cell. _Init_Collection_Data_RF has
 * to build the grid first, because every block and offset a prop names is indexed directly. The
 * class also reports the lowest and highest RF block numbers reported by IStorageUseRf members.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.DataCollections
{
    public class Collection_Tool_RF
    {
        /// <summary>
        /// RAM Frameから抜き出し、RAM Frame Protocolを変換して出力する
        /// BasicAdjust protocol依存なし
        /// ユーザ機能依存なし
        /// </summary>
        /// <param name="ptrf">RF存するProp</param>
        /// <param name="llb">Save data collection</param>
        /// <returns>取得した値</returns>
        public byte _Search_Value_From_Collection(IPropRf ptrf, List<List<byte>> llb)
        {
            byte tmpb;

            // Block and offset index the grid directly, so either one past the grid's size throws
            // ArgumentOutOfRangeException. Unlike the list overload, this overload does not skip
            // block 0.
            tmpb = llb[ptrf.Prop_SaveSpec_RF.SaveSpec_Block][ptrf.Prop_SaveSpec_RF.SaveSpec_Offset];
            var tbt = new Tool_TransKits_Bit();
            // The cast to byte keeps only the low eight bits of whatever _Trans_Byte_To_Bit
            // returns.
            tmpb = (byte)tbt._Trans_Byte_To_Bit(tmpb, ptrf.Prop_SaveSpec_RF.SaveSpec_StartBit, ptrf.Prop_SaveSpec_RF.SaveSpec_EndBit);

            return tmpb;
        }

        /// <summary>
        /// すべてのProp値をfrom collection_dataから返す
        /// </summary>
        public void _Search_Value_From_Collection(List<Object> objlist, List<List<byte>> llb)
        {
            // Null items and items that are not IPropRf are skipped without error.
            foreach (Object itemobj in objlist)
            {
                if (itemobj != null)
                {
                    if (itemobj is IPropRf)
                    {
                        var tmpprop = (IPropRf)itemobj;
                        // A prop whose SaveSpec block is 0 keeps its current Prop_Value and never
                        // reads the grid.
                        if (tmpprop.Prop_SaveSpec_RF.SaveSpec_Block != 0)
                        {
                            // Load data
                            byte value;

                            // Each prop in the list gets its own read of its own cell, so several
                            // props that share one offset each take their bits from the same byte.
                            value = llb[tmpprop.Prop_SaveSpec_RF.SaveSpec_Block][tmpprop.Prop_SaveSpec_RF.SaveSpec_Offset];
                            var tbt = new Tool_TransKits_Bit();
                            value = (byte)tbt._Trans_Byte_To_Bit(value,
                                tmpprop.Prop_SaveSpec_RF.SaveSpec_StartBit,
                                tmpprop.Prop_SaveSpec_RF.SaveSpec_EndBit);

                            // Store data
                            tmpprop.Prop_Value = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// prop_valueをcollection_dataへ返す 
        /// </summary>
        public byte _Return_Prop_Value_To_Collection(byte p, IPropRf ptrf, List<List<byte>> collection_data_storage_list)
        {
            byte tmp8;
            byte ret = p;

            // The merged byte is only returned; this overload does not write it into the grid, so
            // writing it is left to the caller.
            tmp8 = collection_data_storage_list[ptrf.Prop_SaveSpec_RF.SaveSpec_Block][ptrf.Prop_SaveSpec_RF.SaveSpec_Offset];
            var cal = new Tool_TransKits_Bit();
            ret = (byte)cal._Trans_Bit_To_Byte(tmp8, ptrf.Prop_SaveSpec_RF.SaveSpec_StartBit, ptrf.Prop_SaveSpec_RF.SaveSpec_EndBit, ret);

            return ret;
        }

        /// <summary>
        /// prop_listの中のデータをcollection_dataへ返す
        /// </summary>
        public void _Return_Prop_Value_To_Collection(List<Object> prop_List, List<List<byte>> collection_data_storage_list)
        {
            foreach (Object itemobj in prop_List)
            {
                if (itemobj != null)
                {
                    // As in the read path, a non-null item that is not IPropRf is skipped.
                    var item = itemobj as IPropRf;
                    // The same block-0 rule as the read path applies, so props with block 0 never
                    // touch the grid.
                    if (item != null && item.Prop_SaveSpec_RF.SaveSpec_Block != 0)
                    {
                        // Get data
                        byte valnow = item.Prop_Value;

                        // Load data
                        byte loadedval = collection_data_storage_list[item.Prop_SaveSpec_RF.SaveSpec_Block][item.Prop_SaveSpec_RF.SaveSpec_Offset];
                        var ctbt = new Tool_TransKits_Bit();
                        // The cell is re-read for every prop and written back right away, so props
                        // that share an offset are merged in list order and each one sees the
                        // previous prop's write.
                        byte newval = (byte)ctbt._Trans_Bit_To_Byte(loadedval,
                            item.Prop_SaveSpec_RF.SaveSpec_StartBit, item.Prop_SaveSpec_RF.SaveSpec_EndBit, valnow);

                        // Store data
                        collection_data_storage_list[item.Prop_SaveSpec_RF.SaveSpec_Block][item.Prop_SaveSpec_RF.SaveSpec_Offset] = newval;
                    }
                }
            }

        }

        /// <summary>
        /// Returns the smallest entry of the sorted list, or 0 when no member contributes. Example:
        /// members reporting (3,5) and (2,4) give [2,3,4,5], so the result is 2; a member reporting
        /// (0,7) adds nothing.
        /// </summary>
        public int _Calc_block_first(List<Object> proplist)
        {
            // Find first & last index
            List<int> templist = new List<int>();
            _make_a_sortedlist(templist, proplist);

            if (templist.Count != 0)
            {
                return templist[0];
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Adds both RF_Block_First and RF_Block_Last of each IStorageUseRf member only when both
        /// are nonzero, then sorts ascending. The list passed in is appended to and is not cleared
        /// first.
        /// </summary>
        private void _make_a_sortedlist(List<int> templist, List<Object> prop_list)
        {
            foreach (Object itemobj in prop_list)
            {
                if (itemobj != null)
                {
                    if(itemobj is IStorageUseRf)
                    {
                        IStorageUseRf item = (IStorageUseRf)itemobj;
                        if ((item.RF_Block_First != 0) && (item.RF_Block_Last != 0))
                        {
                            templist.Add(item.RF_Block_First);
                            templist.Add(item.RF_Block_Last);
                        }
                    }
                }
            }
            templist.Sort();
        }

        /// <summary>
        /// Returns the last entry of the same sorted list, which is 5 in the example above, or 0
        /// when the list is empty.
        /// </summary>
        public int _Calc_block_last(List<Object> proplist)
        {
            // Find first & last index
            List<int> templist = new List<int>();
            _make_a_sortedlist(templist, proplist);

            if (templist.Count != 0)
            {
                return templist[templist.Count - 1];
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Refills the given list object in place: it is cleared, then NUM_OF_RF_DUMPED blocks are
        /// added, each holding NUM_OF_RF_BLOCK_DATA bytes of 0xFF. Anyone holding a reference to
        /// this list sees the new contents.
        /// </summary>
        public void _Init_Collection_Data_RF(List<List<byte>> collection_data_storage_list)
        {
            collection_data_storage_list.Clear();
            for (int i = 0; i < PropDef_SaveType_RF.NUM_OF_RF_DUMPED; i++)
            {
                collection_data_storage_list.Add(new List<byte>());
                for (int j = 0; j < PropDef_SaveType_RF.NUM_OF_RF_BLOCK_DATA; j++)
                {
                    collection_data_storage_list[i].Add(0xFF);
                }
            }
        }
    }
}
