/*
 * Copies bit fields between property objects and a byte list. Only non-null IPropTunnel items with
 * SaveSpec_IsTrueData == 1 take part, and each names a byte offset plus a start and end bit. One
 * method unpacks those bits into Prop_Value and the other packs Prop_Value back into its byte,
 * both through Tool_TransKits_Bit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quabelix.Props;
using Quabelix.ToolKits;
namespace Quabelix.DataCollections
{
    /// <summary>
    /// 数据通道类
    /// </summary>
    public class Collection_Tool_Tunnel
    {




        #region 搜索并返回
        /// <summary>
        /// 从IList中找相应的可以转换的属性，并根据存储规则，返回到数据集合中。
        /// </summary>
        public void _Search_Value_From_Collection(List<object> plist,List<byte>clist)
        {
            var plist2 = from p in plist
                         where ((p != null) && (p is IPropTunnel))
                         let pt = (IPropTunnel)p
                         where pt.Prop_SaveSpec_Tunnel.SaveSpec_IsTrueData == 1
                         select pt;

            // Unlike the packing method, this one has no offset bound check and no try block, so
            // an offset at or past clist.Count throws to the caller. A start or end bit outside
            // 0..7 makes the extractor return 0xFF, and that value is what gets stored.
            var tpropds = from p in plist2
                          let value = clist[p.Prop_SaveSpec_Tunnel.SaveSpec_Offset]
                          let result = new Tool_TransKits_Bit()._Trans_Byte_To_Bit(value, p.Prop_SaveSpec_Tunnel.SaveSpec_StartBit, p.Prop_SaveSpec_Tunnel.SaveSpec_EndBit)
                          select new { propd = p, prop_value = (Byte)result };

            // Both queries are deferred, so the filtering, the clist reads and the creation of a
            // new Tool_TransKits_Bit (which logs when built) all run here, once per matching
            // object.
            foreach (var tpd in tpropds)
            {
                tpd.propd.Prop_Value = tpd.prop_value;
            }
        }

        /// <summary>
        /// 将IList中可以转换为通道类型的类型，根据属性的说明，将属性的变量值放到对于的通道中。
        /// </summary>
        public void _Return_Prop_Value_To_Collection(List<object>plist,List<byte> clist)
        {
            try
            {
                var tpropds = from p in plist
                              where ((p != null) && (p is IPropTunnel))
                              let pt = (IPropTunnel)p
                              //第一个过滤，需要进行存储
                              where pt.Prop_SaveSpec_Tunnel.SaveSpec_IsTrueData == 1
                              let value = pt.Prop_Value
                              where clist.Count > pt.Prop_SaveSpec_Tunnel.SaveSpec_Offset
                              let localvalue = clist[pt.Prop_SaveSpec_Tunnel.SaveSpec_Offset]
                              let result = new Tool_TransKits_Bit()._Trans_Bit_To_Byte(localvalue, pt.Prop_SaveSpec_Tunnel.SaveSpec_StartBit, pt.Prop_SaveSpec_Tunnel.SaveSpec_EndBit, value)
                              select new { PropD= pt, ClistOffset=pt.Prop_SaveSpec_Tunnel.SaveSpec_Offset, Prop_Value = (Byte)result };

                // Each write lands before the next object reads its byte, so fields that share an
                // offset build on each other: offset byte 0x00, bits 0-3 with value 5 and then
                // bits 4-7 with value 2 give 0x05 and then 0x25. Bytes written before an exception
                // are kept.
                foreach (var tpd in tpropds)
                {
                    //将属性保存到集合中去
                    clist[tpd.ClistOffset] = tpd.Prop_Value;
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
            }
        }
        #endregion
    }
}
