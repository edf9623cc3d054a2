/*
 * Each class here subclasses AddCmd: its constructor passes fixed header bytes, a description and
 * a length to the base, and _getDataForSending fills Data from a positional List<object>. Most
 * classes unbox obj[0] and obj[1] into ChannelNumber and SlotNumber. Classes passing length 6 then
 * append one byte from obj[2], and classes passing length 4 append three bytes from obj[2] to
 * obj[4]. Many of them pair up on a shared fifth base argument, such as 96, 121 or 48. Cmd2_128 to
 * Cmd2_131 also need SlotType set before sending, because it decides whether any payload byte is
 * added. Every cast, index or null failure is caught and handed to _DealATriedFailedCase.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quabelix;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Passes 119 and 125, the same 125 that Cmd2_129 uses with 118, and expects three payload
    /// values where Cmd2_129 takes at most one.
    /// </summary>
    public class Cmd2_110 : AddCmd
    {

        /// <summary>
        /// Every argument is a constant, so all instances of this class carry identical header
        /// values. Only ChannelNumber, SlotNumber and Data change from one send to the next.
        /// </summary>
        public Cmd2_110() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(125),//Analog_Filter
            "write analog filter,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Needs at least five elements. Indices 0 to 2 must be boxed int and indices 3 and 4 boxed
        /// byte, because unboxing requires the exact boxed type. A boxed int at index 3 throws
        /// InvalidCastException, which lands in the catch. On success Data holds three bytes in the
        /// order obj[2], obj[3], obj[4].
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            // Starts true. Only the catch path can change it in this method.
            bool _ret = true;
            try
            {
                // Clearing first stops bytes from an earlier call on the same instance from
                // accumulating. Without it, a second send would carry six bytes instead of three.
                this.Data.Clear();

                // A null element throws NullReferenceException on unboxing. A list shorter than
                // three throws ArgumentOutOfRangeException. Both are handled in the catch.
                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                int _analogFilter = (int)obj[2];
                
                // The int is cut to its low byte with no range check. In the default unchecked
                // context, channel 260 becomes 4 and slot 256 becomes 0.
                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

            //*********************************************
                this.Data.Add((byte)_analogFilter);

                // These elements are unboxed straight to byte, so the caller must box them as
                // byte, not int. The order of the Add calls fixes the byte order in Data.
                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                // _ret is passed by reference, so the returned value is whatever this call leaves
                // in it. If the throw came after some Add calls, Data keeps those partial bytes.
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    //---2_111 
    public class Cmd2_111 : AddCmd
    {

        public Cmd2_111() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(116),//(byte)(Commands.CMD_116),
            (byte)(96),//Over_Range
            "read over range...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Only obj[0] to obj[2] are read, all as boxed int, so a five-element list built for
        /// Cmd2_112 also satisfies this method. Extra elements are ignored.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                // Only the low 8 bits survive the cast. For example, 511 becomes 255 and -1 also
                // becomes 255.
                this.Data.Add((byte)_val);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Shares 96 with Cmd2_111 but passes 117 where that class passes 116, and takes three payload
    /// values instead of one.
    /// </summary>
    public class Cmd2_112 : AddCmd
    {

        public Cmd2_112() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(117),//(byte)(Commands.CMD_117),
            (byte)(96),//(byte)(over_range),
            "write over range,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Same payload shape as Cmd2_110: obj[2] as boxed int, then obj[3] and obj[4] as boxed
        /// byte, giving three Data bytes.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _upper_limit_value = (int)obj[2];
                this.Data.Add((byte)_upper_limit_value);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 119 with 123, the same 123 that Cmd2_130 passes with 118. The payload shape matches
    /// Cmd2_110 and Cmd2_114, and only the fifth base argument and the description differ.
    /// </summary>
    public class Cmd2_113 : AddCmd
    {

        public Cmd2_113() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(123),//Upper_Limit_Value
            "write upper limit value,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _upper_limit_value = (int)obj[2];
                // obj[2] passes through an int before the cast, so its boxed type must be int even
                // though only one byte of it is kept.
                this.Data.Add((byte)_upper_limit_value);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 119 with 124, the same 124 that Cmd2_131 passes with 118.
    /// </summary>
    public class Cmd2_114 : AddCmd
    {

        public Cmd2_114() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(124),//Lower_Limit_Value
            "write lower limit value,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _lower_limit_value = (int)obj[2];
                this.Data.Add((byte)_lower_limit_value);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 118 with 121, and Cmd2_116 pairs with it on the same 121 using 119. Only obj[2] becomes
    /// payload.
    /// </summary>
    public class Cmd2_115 : AddCmd
    {

        public Cmd2_115() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(121),//(byte)(Commands.AnalogFieldCommFaultValue),
            "read analog field comm fault value...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Counterpart of Cmd2_115 on 121. A list with the channel, the slot, an int and two boxed
    /// bytes yields three Data bytes.
    /// </summary>
    public class Cmd2_116 : AddCmd
    {

        public Cmd2_116() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(121),//(byte)(Commands.AnalogFieldCommFaultValue),
            "write analog field comm fault value,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 118 with 122, and Cmd2_118 uses 119 with the same 122. One payload byte comes from
    /// obj[2].
    /// </summary>
    public class Cmd2_117 : AddCmd
    {

        public Cmd2_117() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(122),//(byte)(Commands.AnalogFieldCommIdleValue),
            "read analog field comm idle value...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Counterpart of Cmd2_117 on 122. It reads the same five-element layout as Cmd2_116.
    /// </summary>
    public class Cmd2_118 : AddCmd
    {

        public Cmd2_118() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(122),//(byte)(Commands.AnalogFieldCommIdleValue),
            "write analog field comm idle value,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    //************************************************
    public class Cmd2_119 : AddCmd
    {

        /// <summary>
        /// Stands alone among these classes with 115 and 83, and its argument list differs from its
        /// neighbours.
        /// </summary>
        public Cmd2_119() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(115),//(byte)(Commands.CMD_115),
            (byte)(83),//(byte)(byteorder),
            "write byte oeder and...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// obj[1] is not treated as a slot here: this method never assigns SlotNumber, so
        /// SlotNumber keeps whatever the instance held before. obj[1] must be a boxed int, while
        /// obj[2] and obj[3] must be boxed bytes. Data becomes [obj[1], obj[2], obj[3]]. For
        /// example, (5, 2, (byte)1, (byte)0) sets channel 5 and Data to [2, 1, 0].
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _cur_mode = (int)obj[1];
                // A direct unbox to byte, so a caller passing a plain int literal here hits
                // InvalidCastException.
                byte _cur_out_mode = (byte)obj[2];
                byte _cur_power_supply = (byte)obj[3];

                // Only the channel goes into a header property. The three remaining values all
                // become payload.
                this.ChannelNumber = (byte)_channel;
                this.Data.Add((byte)_cur_mode);
                this.Data.Add(_cur_out_mode);
                this.Data.Add(_cur_power_supply);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 118 with 128. obj[2] must be a boxed byte here, whereas Cmd2_111 and Cmd2_124 expect a
    /// boxed int at the same index. A list built for those classes throws InvalidCastException in
    /// this one.
    /// </summary>
    public class Cmd2_120 : AddCmd
    {

        public Cmd2_120() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(128),
            "read analog input unit scaled upper value...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _out_mode = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                this.Data.Add(_out_mode);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 119 with the same 128 as Cmd2_120. All three payload values, obj[2] to obj[4], must be
    /// boxed bytes.
    /// </summary>
    public class Cmd2_121 : AddCmd
    {

        public Cmd2_121() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(128),
            "write analog input unit scaled upper value...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _out_mode = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                this.Data.Add(_out_mode);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Uses 118 with 129. Like Cmd2_120, its single payload value at obj[2] must be a boxed byte,
    /// not an int.
    /// </summary>
    public class Cmd2_122 : AddCmd
    {

        public Cmd2_122() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(129),
            "read analog input unit scaled lower value...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _out_mode = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                this.Data.Add(_out_mode);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Counterpart of Cmd2_122 on 129. It produces Data [obj[2], obj[3], obj[4]] from three boxed
    /// bytes.
    /// </summary>
    public class Cmd2_123 : AddCmd
    {

        public Cmd2_123() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(129),
            "write analog input unit scaled lower value...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _out_mode = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                this.Data.Add(_out_mode);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    //*********************************************
    public class Cmd2_124 : AddCmd
    {

        /// <summary>
        /// Uses 102 with 48 instead of the 116/118 codes of its neighbours. obj[2] is a boxed int
        /// cut to one byte.
        /// </summary>
        public Cmd2_124() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(102),//(byte)(Commands.CMD_102),
            (byte)(48),//(byte)(Peak_value),
            "read peak value...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                int _val = (int)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;
                this.Data.Add((byte)_val);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_125 : AddCmd
    {

        /// <summary>
        /// Uses 103 with the same 48 as Cmd2_124, but here obj[2] must be a boxed byte. A single
        /// list therefore cannot serve both classes unchanged.
        /// </summary>
        public Cmd2_125() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(103),//(byte)(Commands.CMD_103),
            (byte)(48),//(byte)(Peak_value),
            "write peak value...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _cur_mode = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;
                // Three payload bytes in order obj[2], obj[3], obj[4], all unboxed as byte.
                this.Data.Add(_cur_mode);
                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_126 : AddCmd
    {

        /// <summary>
        /// Uses 102 with 49, and Cmd2_127 uses 103 with the same 49. obj[2] is read as a boxed int.
        /// </summary>
        public Cmd2_126() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(102),//(byte)(Commands.CMD_102),
            (byte)(49),//(byte)(Bottom_value),
            "read bottom value...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                int _val = (int)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;
                this.Data.Add((byte)_val);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_127 : AddCmd
    {

        /// <summary>
        /// Counterpart of Cmd2_126 on 49. Like Cmd2_125, it expects boxed bytes at indices 2 to 4.
        /// </summary>
        public Cmd2_127() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(103),//(byte)(Commands.CMD_103),
            (byte)(49),//(byte)(Bottom_value),
            "write bottom value...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _cur_mode = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;
                this.Data.Add(_cur_mode);
                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    /// <summary>
    /// Adds a SlotType switch that decides whether a payload byte is written at all.
    /// </summary>
    public class Cmd2_128 : AddCmd // Analog_Range
    {
        /// <summary>
        /// Defaults to None. A caller that never sets it gets false from every send, with no
        /// exception raised.
        /// </summary>
        public SlotTypes SlotType = SlotTypes.None;

        public Cmd2_128() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(126),//Analog_Range
            "read Analog Range... ",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// obj[2] is unboxed before the SlotType check, so even an EXW1 send needs three elements
        /// with an int at index 2. That value is then discarded.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                int _val = (int)obj[2];                

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                // EX600 appends one byte, and EXW1 leaves Data empty but keeps _ret true. Any
                // other value returns false after ChannelNumber and SlotNumber have already been
                // updated.
                if (this.SlotType == SlotTypes.EX600)
                {
                    this.Data.Add((byte)_val);
                }
                else if (this.SlotType == SlotTypes.EXW1)
                {
                }
                else
                {
                    // This failure path skips _DealATriedFailedCase because no exception is
                    // thrown. The caller sees only the false result.
                    _ret = false;
                }
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }

        /// <summary>
        /// Nested inside this class, so Cmd2_128.SlotTypes is a separate type from the same-named
        /// enums in Cmd2_129, Cmd2_130, Cmd2_131 and Cmd2_82. Assigning one to another needs an
        /// explicit cast.
        /// </summary>
        public enum SlotTypes
        {
            None,
            EX600,
            EXW1
        }
    } // Analog_Range
    /// <summary>
    /// Same SlotType pattern as Cmd2_128, using 118 with 125, the value Cmd2_110 pairs with 119.
    /// </summary>
    public class Cmd2_129 : AddCmd // Analog_Filter
    {
        public SlotTypes SlotType = SlotTypes.None;
        public Cmd2_129() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(125),//Analog_Filter
            "read analog filter... ",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Unlike Cmd2_128, obj[2] is read only in the EX600 branch. An EXW1 send therefore works
        /// with a two-element list, and Data stays empty.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                                

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;


                if (this.SlotType == SlotTypes.EX600)
                {
                    int _val = (int)obj[2];
                    this.Data.Add((byte)_val);
                }                
                else if (this.SlotType == SlotTypes.EXW1)
                {
                    //do nothing;
                }
                else
                {
                    // Reached when SlotType is still None. ChannelNumber and SlotNumber have
                    // already been overwritten from obj[0] and obj[1].
                    _ret = false;
                }
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }

        public enum SlotTypes
        {
            None,
            EX600,
            EXW1
        }
    }// Analog_Filter
    /// <summary>
    /// SlotType-dependent read using 118 with 123, matching the 123 written by Cmd2_113.
    /// </summary>
    public class Cmd2_130 : AddCmd // Upper_Limit_Value
    {
        public SlotTypes SlotType = SlotTypes.None;
        
        public Cmd2_130() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(123),//Upper_Limit_Value
            "read Upper Limit Value... ",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// With EX600, a list (1, 2, 7) gives ChannelNumber 1, SlotNumber 2 and Data [7]. With
        /// EXW1, the same list gives an empty Data and true. With None, it gives false.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                                

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                if (this.SlotType == SlotTypes.EX600)
                {
                    int _val = (int)obj[2];
                    this.Data.Add((byte)_val);
                }
                else if (this.SlotType == SlotTypes.EXW1)
                {
                }
                else
                {
                    _ret = false;
                }
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }

        public enum SlotTypes
        {
            None,
            EX600,
            EXW1
        }
    } // Upper_Limit_Value 
    /// <summary>
    /// SlotType-dependent read using 118 with 124, matching the 124 written by Cmd2_114.
    /// </summary>
    public class Cmd2_131 : AddCmd // Lower_Limit_Value
    {
        public SlotTypes SlotType = SlotTypes.None;
        public Cmd2_131() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(124),//Lower_Limit_Value
            "read Lower Limit Value... ",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                                

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                // Only EX600 consumes obj[2]. EXW1 sends with no payload bytes.
                if (this.SlotType == SlotTypes.EX600)
                {
                    int _val = (int)obj[2];
                    this.Data.Add((byte)_val);
                }
                else if (this.SlotType == SlotTypes.EXW1)
                {
                }
                else
                {
                    _ret = false;
                }
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }

        public enum SlotTypes
        {
            None,
            EX600,
            EXW1
        }
    } // Lower_Limit_Value
    //************************************************
    public class Cmd2_132 : AddCmd
    {

        /// <summary>
        /// Uses 116 with 112 and takes one payload byte from obj[2]. Cmd2_133 uses 117 with the
        /// same 112.
        /// </summary>
        public Cmd2_132() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(116),//(byte)(Commands.CMD_116),
            (byte)(112),//(byte)(Commands.SamplingTime_short_term),
            "read sampling time for short term...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_133 : AddCmd
    {

        /// <summary>
        /// Counterpart of Cmd2_132 on 112. The payload is obj[2] as an int, then obj[3] and obj[4]
        /// as boxed bytes.
        /// </summary>
        public Cmd2_133() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(117),//(byte)(Commands.CMD_117),
            (byte)(112),//(byte)(Commands.SamplingTime_short_term),
            "write sampling time for short term,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_134 : AddCmd
    {

        /// <summary>
        /// Uses 116 with 113, and Cmd2_135 uses 117 with the same 113.
        /// </summary>
        public Cmd2_134() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(116),//(byte)(Commands.CMD_116),
            (byte)(113),//(byte)(Commands.SamplingTime_long_term),
            "read sampling time for long term...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    //********************************************
    public class Cmd2_135 : AddCmd
    {

        /// <summary>
        /// Counterpart of Cmd2_134 on 113. Data ends up three bytes long on success.
        /// </summary>
        public Cmd2_135() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(117),//(byte)(Commands.CMD_117),
            (byte)(113),//(byte)(Commands.SamplingTime_long_term),
            "write sampling time for long term,...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;

                //*********************************************
                int _val = (int)obj[2];
                this.Data.Add((byte)_val);

                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
}
