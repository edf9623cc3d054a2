/*
 * Defines text properties whose content converts between a stored byte and a string according to a
 * conversion type, plus RF and tunnel storage variants. Every Prop_Text constructor creates the
 * text content, using NOTATRUEDATA when no conversion type is given, and some also seed it with
 * default text. Prop_Value and Text both act on that same content, while Title exposes the
 * property name for the IText interface. The RF variant places the value at a byte and bit range
 * inside a single block. The tunnel variant records a tunnel location and rebuilds its content
 * with the requested conversion type.
 */
using Quabelix.ToolKits;
using Quabelix.BasicDef;


namespace Quabelix.Props
{
    public class Prop_Text :
        Prop<PropDef_ValueType_Text>,
        IText
    {
        public Prop_Text(string namein,
                  PropDef_ValueType_Text.CONV_TYPES convtypein)
            : base(namein)
        {
             Prop_Content =
                new PropDef_ValueType_Text(convtypein);
        }

        public Prop_Text(string namein)
            : base(namein)
        {
             Prop_Content =
                 new PropDef_ValueType_Text(
                  PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA);

        }

        public Prop_Text(string namein,
                  string default_textin)
            : base(namein)
        {
            Prop_Content =
                 new PropDef_ValueType_Text(
                  PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA);
            // The Text setter writes straight into Prop_Content, so the default text can only be
            // assigned after the content has been created on the line above.
            Text = default_textin;

        }

        public Prop_Text(string namein,
                  string default_textin,
                  PropDef_ValueType_Text.CONV_TYPES convtypein)
            : base(namein)
        {
             Prop_Content =
                 new PropDef_ValueType_Text(convtypein);
            // Same ordering as the constructor above, except that the caller chooses the
            // conversion type instead of NOTATRUEDATA.
            Text = default_textin;
        }

        /// <summary>
        /// The getter returns the content's Value, while the setter goes through the string form,
        /// so the byte and the Text property are two views of the same content.
        /// </summary>
        public override byte Prop_Value
        {
            get
            {
                return Prop_Content.Value;
            }

            set
            {
                // The incoming byte is turned into a string by the content's own
                // _Trans_byte_to_string and stored as the text, so writing a byte replaces
                // whatever Text held before.
                Prop_Content.Text =
                        Prop_Content._Trans_byte_to_string(value);
            }
        }


        // Implements IText

        public string Text
        {
            get { return Prop_Content.Text; }
            set { Prop_Content.Text = value; }
        }

        public string Title
        {
            // Title reports the property name, not anything held in the content.
            get { return Prop_Name; }
        }

    }

    public class Prop_Text_RF :
        Prop_Text,
        IPropRf,
        IProp,
        IStorageUseRf
    {
        
        /// To Save this prop data , need what kind of spec
        protected PropDef_SaveType_RF prop_savespec;
        public PropDef_SaveType_RF Prop_SaveSpec
        {
            get { return prop_savespec; }
        }
        public PropDef_SaveType_RF Prop_SaveSpec_RF
        {
            get { return prop_savespec; }
        }


        public int RF_Block_First
        {
            // Both block bounds read the save spec's single block, so the property never spans
            // more than one block.
            get { return Prop_SaveSpec_RF.SaveSpec_Block; }
        }

        public int RF_Block_Last
        {
            get { return Prop_SaveSpec_RF.SaveSpec_Block; }
        }


        public Prop_Text_RF(
            string propname,
            int blockindex,
            int byteindex,
            int startbit,
            int endbit,
            PropDef_ValueType_Text.CONV_TYPES type)
            : base(propname, type)
        {
            prop_savespec = new PropDef_SaveType_RF(
                                        blockindex,
                                        byteindex,
                                        startbit,
                                        endbit);
        }

        public Prop_Text_RF(
            string propname,
            int blockindex,
            int byteindex,
            int startbit,
            PropDef_ValueType_Text.CONV_TYPES type)
            : base(propname, type)
        {
            // The end bit repeats the start bit, giving a one-bit range; for example startbit 5
            // gives 5..5.
            prop_savespec = new PropDef_SaveType_RF(
                                        blockindex,
                                        byteindex,
                                        startbit,
                                        startbit);
        }

        public Prop_Text_RF(
            string propname)
            : base(propname,
            PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA)
        {
            // A name-only RF text uses NOTATRUEDATA conversion and an all-zero location.
            prop_savespec = new PropDef_SaveType_RF(0, 0, 0, 0);
        }



        public Prop_Text_RF(
            string propname,
            string defaulttext)
            : base(propname, defaulttext)
        {
            prop_savespec = new PropDef_SaveType_RF(0, 0, 0, 0);
        }


    }


    public class Prop_Text_Tunnel :
        Prop_Text,
        IPropTunnel,
        IProp
    {

        private PropDef_SaveType_Tunnel prop_savespec;

        public PropDef_SaveType_Tunnel Prop_SaveSpec
        {
            get { return prop_savespec; }
        }

        public PropDef_SaveType_Tunnel Prop_SaveSpec_Tunnel
        {
            get { return prop_savespec; }
        }


        public Prop_Text_Tunnel(
                        string propname,
                        int istruedata,
                        int byteindex,
                        int startbit, int endbit,
                        PropDef_ValueType_Text.CONV_TYPES type)
            : base(propname, type)
        {

            prop_savespec = new PropDef_SaveType_Tunnel(
                                     istruedata,
                                     byteindex,
                                     startbit, endbit);
            // This replaces the content the base constructor built with a new one of the same
            // conversion type and resets the name. Nothing has been written to the old content by
            // this point, so nothing is lost.
            Prop_Content = new PropDef_ValueType_Text(type);
            Prop_Name = propname;

        }

        public Prop_Text_Tunnel(
            string propname)
            : base(propname,
            PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA)
        {

            // The name-only case does the same replacement: NOTATRUEDATA content and an all-zero
            // tunnel location.
            prop_savespec = new PropDef_SaveType_Tunnel(
                                        0, 0,
                                        0, 0);
            Prop_Content = new PropDef_ValueType_Text(
                PropDef_ValueType_Text.CONV_TYPES.NOTATRUEDATA);
            Prop_Name = propname;


        }

    }
}
