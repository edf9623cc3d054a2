/*
 * Defines more AddCmd subclasses that turn a positional List<object> into ChannelNumber,
 * SlotNumber, CMD2 and Data before sending. Most take channel and slot from obj[0] and obj[1],
 * then append one or three bytes. Cmd2_85 takes only a channel, and Cmd2_86 and Cmd2_88 put the
 * slot value into Data instead of SlotNumber. Cmd2_87 and Cmd2_88 assign CMD2 from obj[2] on every
 * call. Cmd2_76 writes five payload bytes, and Cmd2_82 depends on a SlotType field set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quabelix;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Uses 112 with 64, and Cmd2_86 uses 113 with the same 64.
    /// </summary>
    public class Cmd2_85 : AddCmd
    {

        public Cmd2_85() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(112),//(byte)(Commands.CMD_112),
            (byte)(64),//(byte)(brown_out_detection),
            "read unit brown out detection for us1/us2",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Needs two boxed ints: the channel and one payload value. SlotNumber is not assigned
        /// here, so it keeps whatever the instance already held.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _val = (int)obj[1];

                this.ChannelNumber = (byte)_channel;               

                this.Data.Add((byte)_val); 

            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_86 : AddCmd
    {

        public Cmd2_86() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(113),//(byte)(Commands.CMD_113),
            (byte)(64),//(byte)(brown_out_detection),
            "write unit brown out detection for us1/us2",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// obj[1] becomes the first Data byte rather than SlotNumber, giving Data [obj[1], obj[2],
        /// obj[3]]. obj[1] must be a boxed int and obj[2] and obj[3] boxed bytes. For example, (0,
        /// 4, (byte)1, (byte)0) gives Data [4, 1, 0].
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _cur_mode = (byte)obj[2];
                byte _cur_out_mode = (byte)obj[3];

                this.ChannelNumber = (byte)_channel;
                // SlotNumber is left untouched by this method, so the slot travels only inside
                // Data.
                this.Data.Add((byte)_slot);
                this.Data.Add(_cur_mode);
                this.Data.Add(_cur_out_mode);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }

    /// <summary>
    /// Uses 116 with 98, but the caller also supplies CMD2 on every send.
    /// </summary>
    public class Cmd2_87 : AddCmd
    {

        public Cmd2_87() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(116),//(byte)(Commands.CMD_116),
            (byte)(98),//(byte)(Commands.Digitial_Output_State_For_Fieldbus_Faultidle),
            "read unit output state fieldbus faultidle and ...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Expects obj[0] and obj[1] as boxed int and obj[2] as a boxed byte. Data receives only
        /// obj[1], and SlotNumber is not set.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _val = (int)obj[1];
                byte _cmd_2 = (byte)obj[2];

                this.ChannelNumber = (byte)_channel;

                // CMD2 is assigned on every call, so a list without index 2 throws and leaves CMD2
                // as it was. A value once assigned stays on the instance for later sends.
                this.CMD2 = _cmd_2;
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
    /// Uses 117 with 98, the counterpart of Cmd2_87, and likewise takes CMD2 from the caller.
    /// </summary>
    public class Cmd2_88 : AddCmd
    {

        public Cmd2_88() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(117),//(byte)(Commands.CMD_117),
            (byte)(98),//(byte)(Commands.Digitial_Output_State_For_Fieldbus_Faultidle),
            "write unit output state fieldbus faultidle and ...",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Needs five elements: the channel and slot as boxed int, then three boxed bytes. The
        /// first of those bytes goes to CMD2 and the other two to Data. Data becomes [slot, obj[3],
        /// obj[4]].
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool _ret = true;
            try
            {
                this.Data.Clear();

                int _channel = (int)obj[0];
                int _slot = (int)obj[1];
                byte _cmd_2 = (byte)obj[2];
                byte _val_1 = (byte)obj[3];
                byte _val_2 = (byte)obj[4];

                this.ChannelNumber = (byte)_channel;
                // Assigned before any Data byte is added, so a failure at a later cast still
                // leaves CMD2 changed.
                this.CMD2 = _cmd_2;
                this.Data.Add((byte)_slot);
                this.Data.Add(_val_1);
                this.Data.Add(_val_2);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }

    //**************************************************
    public class Cmd2_84 : AddCmd
    {
        /// <summary>
        /// Uses 118 with 117, and Cmd2_79 uses 119 with the same 117. Its last-but-one argument is
        /// a plain int constant, which converts implicitly to byte.
        /// </summary>
        public Cmd2_84() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            117,
            "read digitial unit channel0 counter limit value",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Channel, slot and payload all arrive as boxed int, each cut to its low byte.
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
                this.Data.Add((byte)_val);                
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_83 : AddCmd
    {
        /// <summary>
        /// Uses 118 with 113, and Cmd2_78 uses 119 with the same 113.
        /// </summary>
        public Cmd2_83() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            113,
            "read ch15-0 on/off counter limit detection, ch15-0 channel open circuit detection, ch15-0 hold state for fieldbus fault, ch15-0 hold state for fieldbus idle and ...",// CMD_DescribeStr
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
    /// <summary>
    /// Uses 116 with 97 and has the same SlotType switch as Cmd2_128 to Cmd2_131, with its own
    /// nested enum.
    /// </summary>
    public class Cmd2_82 : AddCmd // Unit_short_cicuit_detection_output_unit_restart_after_short_circuit
    {
        /// <summary>
        /// Starts at None. Until a caller sets EX600 or EXW1, the method returns false.
        /// </summary>
        public SlotTypes SlotType = SlotTypes.None;
        public Cmd2_82() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(116),//(byte)(Commands.CMD_116),
            (byte)(97),//(byte)(Commands.Unit_short_cicuit_detection_output_unit_restart_after_short_circuit),
            "read unit short circuit detection output, unit restart after short circuit...",// CMD_DescribeStr
            (byte)(6)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// obj[2] is read only for EX600, so an EXW1 send needs just channel and slot. In that case
        /// Data stays empty and the result is true.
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
                    // No exception is raised on this path. The false result is the only signal,
                    // and ChannelNumber and SlotNumber are already updated.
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
        /// A separate type from the SlotTypes enums nested in the other classes, despite identical
        /// member names.
        /// </summary>
        public enum SlotTypes
        {
            None,
            EX600,
            EXW1
        }
    }
    /// <summary>
    /// Uses 102 with 35, with the usual three-int layout: channel, slot and one payload value.
    /// </summary>
    public class Cmd2_81 : AddCmd // The ch15-0 exceeded on/off counter limit, Channel Open Circuit Detection, Short Circuit Detection Output...
    {
        public Cmd2_81() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(102),//(byte)(Commands.CMD_102),
            (byte)(35),//(byte)(Commands.The_ch15_0_exceeded_on_off_counter_limit_Channel_Open_Circuit_Detection_Short_Circuit_Detection_Output),
            "read ch15-0 exceeded on/off counter limit, ch15-0 open circuit detection, ch15-0 short circuit detection output",// CMD_DescribeStr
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
    public class Cmd2_80 : AddCmd
    {
        /// <summary>
        /// The only class in this group that passes 8 as its last base argument. It shares 32 with
        /// Cmd2_76, which uses 97 instead of 96.
        /// </summary>
        public Cmd2_80() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(96),//(byte)(Commands.CMD_96),
            (byte)(32),//(byte)(Commands.on_off_or_up_down_counter_value),
            "read EX600 digitial unit & EXW1-RDX channel0 on/off counter value",// CMD_DescribeStr
            (byte)(8)// CMD_BYTE_LENGTH
            )
        {
        }
        /// <summary>
        /// One payload byte from obj[2]. For example, (3, 1, 0) gives ChannelNumber 3, SlotNumber 1
        /// and Data [0].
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
                this.Data.Add((byte)_val);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_79 : AddCmd
    {

        /// <summary>
        /// Counterpart of Cmd2_84 on 117. Its last argument is a plain int literal that converts
        /// implicitly.
        /// </summary>
        public Cmd2_79() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            117,
            "write digitial unit channel0 counter limit value",// CMD_DescribeStr
            4
            )
        {

        }
        /// <summary>
        /// Expects ints at indices 0 to 2 and boxed bytes at 3 and 4. An int boxed at index 3
        /// throws InvalidCastException before the last two bytes are added.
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
    public class Cmd2_78 : AddCmd
    {
        /// <summary>
        /// Uses 119 with 113, the counterpart of Cmd2_83.
        /// </summary>
        public Cmd2_78() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            113,
            "write digitial unit channel0-15 on/off counter limit detection, channel0-15 open circuit detection, channel0-15 hold state for fieldbus fault, channel0-15 hold state for fieldbus idle and ...",// CMD_DescribeStr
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
                int _val = (int)obj[2];

                this.ChannelNumber = (byte)_channel;
                this.SlotNumber = (byte)_slot;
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
    public class Cmd2_77 : AddCmd
    {

        /// <summary>
        /// Uses 117 with 97, the same 97 that Cmd2_82 uses with 116.
        /// </summary>
        public Cmd2_77() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(117),//(byte)(Commands.CMD_117),
            (byte)(97),//(byte)(Commands.Unit_short_cicuit_detection_output_unit_restart_after_short_circuit),
            "write digitial unit unit short circuit detection output, unit restart after short circuit",// CMD_DescribeStr
            4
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

    public class Cmd2_76 : AddCmd
    {

        /// <summary>
        /// Uses 97 with 32 and is the only class here that appends five payload bytes.
        /// </summary>
        public Cmd2_76() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(97),//(byte)(Commands.CMD_97),
            (byte)(32),//(byte)(Commands.on_off_or_up_down_counter_value),
            "write digitial unit ch# on/off counter value",// CMD_DescribeStr
            4
            )
        {

        }
        /// <summary>
        /// Needs seven elements: ints at 0 to 2 and boxed bytes at 3 to 6. For example, (2, 3, 1,
        /// (byte)0, (byte)0, (byte)1, (byte)44) gives channel 2, slot 3 and Data [1, 0, 0, 1, 44].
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
                this.Data.Add((byte)_val);
                this.Data.Add((byte)obj[3]);
                this.Data.Add((byte)obj[4]);
                // The bytes are appended in list order. Reordering these lines changes the byte
                // order in Data.
                this.Data.Add((byte)obj[5]);
                this.Data.Add((byte)obj[6]);
            }
            catch (System.Exception ex)
            {
                this._DealATriedFailedCase(ref _ret, ex);
            }

            return _ret;
        }
    }
    public class Cmd2_75 : AddCmd
    {

        /// <summary>
        /// Uses 118 with 116, and Cmd2_74 uses 119 with the same 116.
        /// </summary>
        public Cmd2_75() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(118),//(byte)(Commands.CMD_118),
            (byte)(116),//(byte)(Commands.Digitial_Output_State_Fieldbus_Fault_Idle),
            "read channel15-0 output state for fieldbus fault, channel15-0 output state for fieldbus idle",// CMD_DescribeStr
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
    public class Cmd2_74 : AddCmd
    {

        public Cmd2_74() : base(
            (byte)(0),// N_EX_UNIT
            (byte)(1),// CMD1
            (byte)(3),// PAB1
            (byte)(0),// PAB2
            (byte)(119),//(byte)(Commands.CMD_119),
            (byte)(116),//(byte)(Commands.Digitial_Output_State_Fieldbus_Fault_Idle),
            "write digitial unit channel0-15 output state for fieldbus fault, channel0-15 output state for fieldbus idle",// CMD_DescribeStr
            (byte)(4)// CMD_BYTE_LENGTH
            )
        {

        }
        /// <summary>
        /// Same layout as Cmd2_78 and Cmd2_79: obj[2] as int, then two boxed bytes, giving three
        /// Data bytes.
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
