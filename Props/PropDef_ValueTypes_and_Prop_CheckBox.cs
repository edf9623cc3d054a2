/*
 * Value holders that keep one stored byte (value_Storage) and expose it through typed views: a
 * checked flag, a list index, or a string converted by a chosen format. Each setter writes the
 * byte and then raises a change notification by property name. Prop_CheckBox maps its byte
 * Prop_Value onto its checkbox holder. Prop_CheckBox_RF also carries a block, byte and bit-range
 * location built once in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quabelix.ToolKits;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;

namespace Quabelix.Props
{
    #region PropDef_ValueType
    public class PropDef_ValueType_CheckBox : PropDef_ValueType
    {
        /// <summary>
        /// Enabled state is kept apart from value_Storage, so toggling it never changes the stored
        /// byte.
        /// </summary>
        private bool isenabled = false;
 
        public bool IsChecked
        {
            get
            {
                bool ret = true;
                // Any nonzero byte reads as checked, e.g. a stored 2 gives true. Writing true
                // stores 1, so a read followed by a write turns the byte into 0 or 1.
                if (value_Storage == 0)
                {
                    ret = false;
                }

                return ret;
            }
            set
            {
                if (!value)
                {
                    value_Storage = 0;
                }
                else
                {
                    value_Storage = 1;
                }
                OnPropertyChanged("IsChecked");
            }
        }

        #region IsEnabled プロパティ

        public bool IsEnabled
        {
            get
            {
                return isenabled;
            }
            set
            {
                isenabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        #endregion
    }


    /// <summary>
    /// The selected index is kept in indexnow, apart from the stored byte. Only a valid
    /// non-negative index is copied into value_Storage.
    /// </summary>
    public class PropDef_ValueType_ComboBox : PropDef_ValueType,
                                                Quabelix.BasicDef.ICanGiveMessageBox 
    {
        protected int index_default = 0;
        /// <summary>
        /// -1 means no selection and is the starting state.
        /// </summary>
        private int indexnow = -1;
 
        public PropDef_ValueType_ComboBox()
        {}

        #region IndexDefault プロパティ

        public int IndexDefault
        {
            get
            {
                return index_default;
            }
        }

        #endregion

        #region Options プロパティ

        /// <summary>
        /// Options must be assigned before IndexMax or an IndexNow write is used, because IndexMax
        /// reads Options.Count with no null check.
        /// </summary>
        public List<string> Options
        {
            get;
            set;
        }

        #endregion

        #region IndexNow プロパティ

        public int IndexNow
        {
            get
            {
                return indexnow;
            }
            set
            {
                // With no options, the call is logged, and the index and byte are left as they
                // were, with no notification.
                if (null == Options)
                {
                    GeLog._LogLog(this.ToString() + " not possible option == null ", GeLog.LogLevels.FatalError);
                }
                else if (value >= this.IndexMax)
                {
                    // With 3 options, writing 3 logs the localized message followed by "3 / 3" and
                    // resets the index to -1. value_Storage keeps the byte of the last valid
                    // selection.
                    GeLog._LogLog(this.ToString() + " " +
                                    DisplayString.showstr.GetString("rstr_message_combo_select_error")
                                    + value.ToString() + " / " + this.IndexMax.ToString(),
                                    GeLog.LogLevels.PredefinedError);

                    this.indexnow = -1;
                    OnPropertyChanged("IndexNow");
                }
                else if (value >= 0)
                {
                    indexnow = value;
                    OnPropertyChanged("IndexNow");

                    // The notification above is raised before the byte is written, so a listener
                    // reacting to it still sees the previous value_Storage.
                    value_Storage = (byte)value;
                }
                else if (value == -1)
                {
                    // Clearing to -1 leaves value_Storage holding the last selected index.
                    indexnow = value;
                    OnPropertyChanged("IndexNow");
                }
                else
                {
                    // Only values below -1 reach here; they are logged and change nothing.
                    GeLog._LogLog(this.ToString() + " not possible  ", GeLog.LogLevels.FatalError);

                }

            }
        }

        #endregion

        public int IndexMax
        {
            get
            {
                return this.Options.Count;
            }
        }


        public enum MessageTypes
        {
            ComboError
        }

        /// <summary>
        /// Typed entry point that passes the enum as its int code to _GiveMessage.
        /// </summary>
        public void _Give_Message(PropDef_ValueType_ComboBox.MessageTypes mt)
        {
            this._GiveMessage((int)mt);
        }
     
        public void _GiveMessage(int sn)
        { 
            // The cursor is reset to an arrow before the modal box is shown; unknown codes only
            // reset the cursor.
            MouseWithTimeOut.SetCursor(System.Windows.Input.Cursors.Arrow);

            switch (sn)
            {
                case (int)MessageTypes.ComboError:  
                    System.Windows.MessageBox.Show(DisplayString.showstr.GetString("rstr_message_combo_select_error"));
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Converts between a string and the stored byte by Conv_Type, which is fixed at construction.
    /// NOTATRUEDATA instead keeps the string itself in the text field.
    /// </summary>
    public class PropDef_ValueType_Text : PropDef_ValueType
    {

        private CONV_TYPES conv_type = CONV_TYPES.NOTATRUEDATA;

        public PropDef_ValueType_Text(CONV_TYPES typein)
        {
            conv_type = typein;
        }

        #region Conv_Type プロパティ

        public CONV_TYPES Conv_Type
        {
            get
            {
                return conv_type;
            }
        }

        #endregion



        #region Text プロパティ

        /// <summary>
        /// Read and written only by the NOTATRUEDATA converters.
        /// </summary>
        private string text = "";

        public string Text
        {
            get
            {
                // Decoded on every read, so Text always follows the current byte, even when
                // value_Storage is changed elsewhere.
                return _Trans_byte_to_string(value_Storage);
            }
            set
            {
                // The string is encoded to a byte first and the notification is raised afterwards.
                // Most converters keep the current byte when the input can't be parsed.
                value_Storage = _trans_string_to_savevalue(value);
                OnPropertyChanged("Text");
            }
        }


        /// <summary>
        /// The empty-string default is reached only by an int cast outside the enum's values.
        /// </summary>
        public virtual string _Trans_byte_to_string(byte savevalue)
        {
            string ret;

            switch (this.Conv_Type)
            {
                case CONV_TYPES.DEC2TXT:
                    ret = _conv_DEC2TXT(savevalue);
                    break;
                case CONV_TYPES.ASCII:
                    ret = _conv_ASCII(savevalue);
                    break;
                case CONV_TYPES.HEX2TXT_00:
                    ret = _conv_HEX2TXT_00(savevalue);
                    break;
                case CONV_TYPES.DEC2TXT_000:
                    ret = _conv_DEC2TXT_000(savevalue);
                    break;
                case CONV_TYPES.DEC2TXT_000_WHEN0CLR:
                    ret = _conv_DEC2TXT_000_WHEN0CLR(savevalue);
                    break;
                case CONV_TYPES.ONE2YES_ZERO2NO:
                    ret = _conv_ONE2YES_ZERO2NO(savevalue);
                    break;
                case CONV_TYPES.NOTATRUEDATA:
                    ret = _conv_NOTATRUEDATA(savevalue);
                    break;
                default:
                    ret = "";
                    break;

            }

            return ret;

        }

        /// <summary>
        /// The byte is ignored; the last string given to the setter is returned.
        /// </summary>
        private string _conv_NOTATRUEDATA(byte savevalue)
        { 
            return text;
        }

        private string _conv_ONE2YES_ZERO2NO(byte savevalue)
        {
            string ret;

            // Only exactly 1 reads as YES; 0, 2 or 255 read as NO.
            if (savevalue == 1)
            {
                ret = "YES";
            }
            else
            {
                ret = "NO";
            }
            
            return ret;
        }



        private string _conv_HEX2TXT_00(byte bytein)
        {
            string ret = "";

            // 10 gives "A" and is padded to "0A"; 255 gives "FF" unchanged.
            ret = Convert.ToString(bytein, 16).ToUpper();
            if (ret.Length < 2)
            {
                ret = "0" + ret;
            }


            return ret;
        }

        private string _conv_DEC2TXT(byte bytein)
        {
            string ret = "";

            ret = bytein.ToString();

            return ret;

        }

        private string _conv_DEC2TXT_000(byte bytein)
        {
            string ret = "";

            ret = _conv_DEC2TXT(bytein);

            // 7 becomes "007", 42 becomes "042", and 200 stays "200".
            if (bytein < 10)
            {
                ret = "00" + ret;
            }
            else if (bytein < 100)
            {
                ret = "0" + ret;
            }
            else
            { 
            }

            return ret;

        }


        private string _conv_ASCII(byte bytein)
        {
            string ret = "";

            // Zero is shown as a space rather than a NUL character. ASCIIEncoding decodes bytes
            // above 0x7F as '?'.
            if (0x00 == bytein)
            {
                ret = " ";
            }
            else
            {
                byte[] bytearray = new byte[1] { bytein };

                System.Text.ASCIIEncoding asciium = new System.Text.ASCIIEncoding();

                ret = asciium.GetString(bytearray);
            }

            return ret;
        }

        private string _conv_DEC2TXT_000_WHEN0CLR(byte bytein)
        {
            string ret = "";

            // Zero is shown as empty text; other values are zero-padded, e.g. 5 gives "005".
            if (bytein == 0x00)
            {
                ret = "";
            }
            else
            {
                ret = _conv_DEC2TXT_000(bytein);
            }

            return ret;
        }

        #endregion


        #region Prop_SaveType プロパティ


        /// <summary>
        /// For unknown types the current byte is returned, so writing Text leaves the value
        /// unchanged.
        /// </summary>
        protected virtual byte _trans_string_to_savevalue(string strin)
        {
            byte ret;

            switch (this.Conv_Type)
            {
                case CONV_TYPES.DEC2TXT:
                    ret = _conv_DEC2TXT(strin);
                    break;

                case CONV_TYPES.ASCII:
                    ret = _conv_ASCII(strin);
                    break;
                case CONV_TYPES.DEC2TXT_000:
                    ret = _conv_DEC2TXT_000(strin);
                    break;
                case CONV_TYPES.DEC2TXT_000_WHEN0CLR:
                    ret = _conv_DEC2TXT_000_WHEN0CLR(strin);
                    break;

                case CONV_TYPES.ONE2YES_ZERO2NO:
                    ret = _conv_ONE2YES_ZERO2NO(strin);
                    break;
                case CONV_TYPES.NOTATRUEDATA:
                    ret = _conv_NOTATRUEDATA(strin);
                    break;
                case CONV_TYPES.HEX2TXT_00:
                    ret = _conv_HEX2TXT_00(strin);
                    break;
                default:
                    ret = value_Storage;
                    break;
                

            }

            return ret;
        }

        private byte _conv_NOTATRUEDATA(string strin)
        {
            // The string is kept whole, and the stored byte is always set to 0 for this type.
            text = strin;
            return 0;
        }

        private byte _conv_ONE2YES_ZERO2NO(string strin)
        {
            byte ret;

            // The match is exact and case-sensitive, so "yes", "" or null all store 0.
            if ("YES" == strin)
            {
                ret = 0x01;
            }
            else
            {
                ret = 0x00;
            }

            return ret;
        }


        private byte _conv_DEC2TXT(string strin)
        {
            // If parsing fails (text, negative, or above 255), the error is logged and the current
            // byte is kept. Convert.ToByte returns 0 for a null string.
            byte ret = this.value_Storage;

            try
            {
                ret = Convert.ToByte(strin);
            }
            catch (Exception ex)
            {
                GeLog._LogLog("_conv_DEC2TXT error " + ex.ToString(), GeLog.LogLevels.FatalError);
            }

            return ret;
        }

        private byte _conv_DEC2TXT_000(string strin)
        {
            byte ret = this.value_Storage;

            // Leading zeros are stripped, but one character is always kept: "007" becomes "7" and
            // "000" becomes "0".
            while (null != strin && strin.Length > 1 && strin.StartsWith("0"))
            {
                strin = strin.Remove(0, 1);
 
            }

            // A null input keeps the current byte.
            if (null != strin)
            {
                ret = this._conv_DEC2TXT(strin);
            }

            return ret;

        }


        private byte _conv_DEC2TXT_000_WHEN0CLR(string strin)
        { 
            byte ret = this.value_Storage;

            // Empty text clears the byte to 0, matching how the getter shows 0 as empty. A single
            // leading '!' is dropped, e.g. "!012" stores 12.
            if (strin == "")
            {
                ret = 0x00;
            }
            else
            {

                if (strin[0] == '!')
                {
                    strin = strin.Remove(0, 1);
                }

                ret = this._conv_DEC2TXT_000(strin);
            }

            return ret;
        }

        private byte _conv_ASCII(string strin)
        {

            // The first array is replaced below. Only the first encoded byte is kept, e.g. "AB"
            // stores 0x41. Characters outside ASCII encode as '?' (0x3F).
            byte[] bytearray = new byte[] { value_Storage };

            System.Text.ASCIIEncoding asciium = new System.Text.ASCIIEncoding();

            bytearray = asciium.GetBytes(strin);

            if (bytearray.Length == 0)
            {
                return value_Storage;
            }

            return bytearray[0];
        }


        private byte _conv_HEX2TXT_00(string strin)
        {
            byte ret;

            // Empty text stores 0. Hex digits are read case-insensitively, so "ff" and "FF" both
            // store 255.
            if ("" != strin)
            {
                ret = Convert.ToByte(strin, 16);
            }
            else
            {
                ret = 0;
            }

            return ret;
        }


        #endregion

        public enum CONV_TYPES
        {
            #region enum CONV_TYPES
            NOTATRUEDATA,
            HEX2TXT_00,
            DEC2TXT,
            DEC2TXT_000,
            ASCII,
            DEC2TXT_000_WHEN0CLR,
            ONE2YES_ZERO2NO
            #endregion
        }

    }
    #endregion

    /// <summary>
    /// The constructor creates a fresh checkbox holder, so Prop_Content is never null after
    /// construction.
    /// </summary>
    public abstract class Prop_CheckBox : Prop<PropDef_ValueType_CheckBox>
    {
        public Prop_CheckBox(string namein)
            : base(namein)
        {
            this.Prop_Content = new PropDef_ValueType_CheckBox();
        }

         #region Prop_Value プロパティ

        public override byte Prop_Value
        {
          
            get
            {
                byte ret;

                // The getter only ever returns 0 or 1, whatever byte the holder stores.
                if (this.Prop_Content.IsChecked)
                {
                    ret= 1;
                }
                else
                {
                    ret= 0;
                }
                return ret;
            }
            set
            {
                // Any nonzero byte, e.g. 0x80, checks the box, and the holder then stores 1.
                if (0 == value)
                {
                    this.Prop_Content.IsChecked = false;
                }
                else
                {
                    this.Prop_Content.IsChecked = true;
                }
            }
        }

        #endregion




    }
    public class Prop_CheckBox_RF : Prop_CheckBox,IPropRf
    {
        protected PropDef_SaveType_RF prop_savespec;

        #region Prop_SaveSpec プロパティ

        public Quabelix.Props.PropDef_SaveType_RF Prop_SaveSpec
        {
            get
            {
                return prop_savespec;
            }
        }

        #endregion

        #region IPropRf メンバ

        public PropDef_SaveType_RF Prop_SaveSpec_RF
        {
            get { return prop_savespec;}
        }

        /// <summary>
        /// First and last block both return the same SaveSpec_Block, so the property covers exactly
        /// one block.
        /// </summary>
        public int RF_Block_First
        {
            get { return this.Prop_SaveSpec_RF.SaveSpec_Block; }
        }

        public int RF_Block_Last
        {
            get {return this.Prop_SaveSpec_RF.SaveSpec_Block; }
        }

        #endregion
        public Prop_CheckBox_RF(string propname,int blockindex,int byteindex,int startbit,int endbit)
            :base(propname)
        {
            this.prop_savespec = new PropDef_SaveType_RF(blockindex,byteindex,startbit,endbit);
        }

        /// <summary>
        /// Single-bit form, in which the start bit is also used as the end bit.
        /// </summary>
        public Prop_CheckBox_RF(string propname, int blockindex, int byteindex, int startbit)
            : base(propname)
        {
            this.prop_savespec = new PropDef_SaveType_RF(blockindex, byteindex, startbit, startbit);
        }
        public Prop_CheckBox_RF(string propname)
           : base(propname)
        {
            // The location is all zeros: block 0, byte 0, bit 0.
            this.prop_savespec = new PropDef_SaveType_RF(0, 0, 0, 0);
        }

    }
 
}
