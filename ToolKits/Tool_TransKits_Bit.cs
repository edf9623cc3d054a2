/*
 * Reads and writes a bit range inside one byte, with bits numbered 0 (least significant) to 7.
 * Each public method accepts the two ends in either order, taking the lower as the start and the
 * difference as the width minus one. Extraction returns 0xFF for a position outside 0..7.
 * Insertion returns TRANSBIT2BYTEERR for a bad position or for a value too wide for the range.
 */
using System;

namespace Quabelix.ToolKits
{
    /// <summary>
    /// 使用方法
    ///Tool_TransKits_Bit kits = new Tool_TransKits_Bit（）;
    ///  PARTIALID= kits._Trans_Byte_To_Bit(data, 7, 6);
    /// kits._Trans_Bit_To_Byte(data, 1,7, 1);
    ///  把1写入到Byte的第１为到第７位中去。
    /// </summary>
    public class Tool_TransKits_Bit
    {
        /// <summary>
        /// 256 is one past the largest byte value, so it cannot be mistaken for any byte that
        /// insertion produces.
        /// </summary>
        public const int TRANSBIT2BYTEERR = 256;


        public override string ToString()
        {
            return "Tool Bits Kits";
        }
        /// <summary>
        /// Every construction calls GeLog._LogLog, so callers that create an instance per value log
        /// once per value.
        /// </summary>
        public Tool_TransKits_Bit()
        {
            GeLog._LogLog(this.ToString() + " Initializing Bits Kits.");
        }








        /// <summary>
        /// 将byte型的数据指定的位，转换为int类型，提取指定的位数。
        /// </summary>
        /// <param name="bytefortrans"></param>
        /// <param name="bit1">位数</param>
        /// <returns></returns>
        public int _Trans_Byte_To_Bit(Byte bytefortrans, int bit1)
        {
            GeLog._LogLog(this.ToString() + " Bits Kits start trans byte to bits.");
            int rint = 0xFF;
            if ((bit1 > 7) || bit1 < 0)
            {
                return rint;
            }
            // A single-bit read passes width value 0, which gives a mask of 1: for 0x04 and bit1
            // 2, 0x04 >> 2 = 1 and 1 & 1 = 1.
            rint = _trans_byte_to_bit_do(bytefortrans, bit1, 0);
            return rint;
        }

        /// <summary>
        /// 将byte型的数据，指定的位，转换为int类型，提取指定的位数。
        /// </summary>
        /// <param name="bytefortrans"></param>
        /// <param name="bit1">起始位</param>
        /// <param name="bit2">结束位</param>
        /// <returns></returns>
        public int _Trans_Byte_To_Bit(Byte bytefortrans, int bit1, int bit2)
        {
            GeLog._LogLog(this.ToString() + " Bits Kits start trans bits to byte.");
            int rint = 0xFF;
            if ((bit1 > 7) || bit1 < 0 || bit2 > 7 || bit2 < 0)
            {
                return rint;
            }

            // (data, 7, 6) and (data, 6, 7) both become start 6 with bits 1, which selects the top
            // two bits: 0xC5 yields 3.
            if (bit1 > bit2)
            {
                rint = _trans_byte_to_bit_do(bytefortrans, bit2, bit1 - bit2);
            }
            else
            {
                rint = _trans_byte_to_bit_do(bytefortrans, bit1, bit2 - bit1);
            }
            return rint;
        }




        /// <summary>
        /// 执行： 将byte型的数据，指定的位，转换为int类型，提取指定的位数。
        /// </summary>
        /// <param name="bytefortrans">转换的Byte</param>
        /// <param name="startbit">起始位0开始</param>
        /// <param name="bits">转换的位数.</param>
        /// <returns></returns>
        private int _trans_byte_to_bit_do(Byte bytefortrans, int startbit, int bits)
        {
            int temp = bytefortrans >> startbit;
            // bits is one less than the field width, hence bits + 1 in the mask: bits 1 gives (1
            // << 2) - 1 = 3, two set bits.
            int tempvalue = temp & ((1 << (bits + 1)) - 1);
            return tempvalue;
        }







        /// <summary>
        /// 将int值的整数，写入指定Byte的指定的位置，如果int整数的指定范围超出byte为的指定范围，则返回256. 说明指定的范围溢出
        /// </summary>
        /// <param name="byteoriginal">原来byte值，如果4为，则代表10进制的4</param>
        /// <param name="bit1">起始位</param>
        /// <param name="bit2">结束位</param>
        /// <param name="bitvalue">写入的int值</param>
        /// <returns></returns>
        public int _Trans_Bit_To_Byte(Byte byteoriginal, int bit1, int bit2, int bitvalue)
        {
            int rint = 0;
            if ((bit1 > 7) || bit1 < 0 || bit2 > 7 || bit2 < 0)
            {
                rint = TRANSBIT2BYTEERR;
                return rint;
            }

            if (bit1 > bit2)
            {
                rint = _trans_bit_to_byte_do(byteoriginal, bit2, bit1 - bit2, bitvalue);
            }
            else
            {
                rint = _trans_bit_to_byte_do(byteoriginal, bit1, bit2 - bit1, bitvalue);
            }
            return rint;
        }

        /// <summary>
        /// 将整数，根据bit转换成为byte
        /// </summary>
        /// <param name="byteori">原值</param>
        /// <param name="bitstart">起始位</param>
        /// <param name="bits">写入的长度</param>
        /// <param name="bitvalue">写入的整数</param>
        /// <returns>由整数转换而来的byte</returns>
        private int _trans_bit_to_byte_do(Byte byteori, int bitstart, int bits, int bitvalue)
        {
            int rint;
            //0000 0111
            int nobit = (1 << (bits + 1)) - 1;
            // nobit holds bits + 1 set bits, the largest value the field can hold. A larger
            // bitvalue returns 256 instead of a byte.
            if (bitvalue > nobit)
            {

                rint = TRANSBIT2BYTEERR;
                return rint;
            }
            // The field mask is shifted into place and inverted, and ANDing the original byte with
            // it zeroes only the field before the new value is ORed in. For (data, 1, 7, 1): start
            // 1, bits 6, 0x7F << 1 = 0xFE, inverted 0x01, so the result is (data & 0x01) | 0x02.
            Byte rotateor = (byte)((Byte)nobit << bitstart);
            rotateor = (Byte)((Byte)(~rotateor) & 0xFF);//按位取反
            int r = byteori & rotateor;
            Byte _result = (Byte)(bitvalue << bitstart);
            r |= _result;
            rint = (Byte)(r & 0xFF);
            return rint;
        }


    }
}
