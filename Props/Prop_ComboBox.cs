/*
 * Defines combo-box properties whose byte value is a selection held in a combo-box content object,
 * plus two storage variants of them. The base class creates that content in its constructor, and
 * Prop_Value reads from it and writes to it. The RF variant records where the value lives as a
 * block, a byte and a bit range. The tunnel variant records a tunnel location instead and rebuilds
 * the content and name after the base constructor has run.
 */
using Quabelix.ToolKits;


namespace Quabelix.Props
{
    public class Prop_ComboBox :
        Prop<PropDef_ValueType_ComboBox>
    {
        public Prop_ComboBox(string namein)
            : base(namein)
        {
            Prop_Content = new PropDef_ValueType_ComboBox();
        }

        /// <summary>
        /// Reading and writing touch different members of the content: the getter returns Value
        /// while the setter stores into IndexNow, so a written byte shows up on the next read only
        /// as far as the content ties those two together.
        /// </summary>
        public override byte Prop_Value
        {
            get { return Prop_Content.Value; }
            set { Prop_Content.IndexNow = value;}
        }

    }


    public class Prop_ComboBox_RF :
        Prop_ComboBox,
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


        /// <summary>
        /// First and last block both come from the save spec's single block, so an RF combo box
        /// always spans exactly one block.
        /// </summary>
        public int RF_Block_First
        {
            get { return Prop_SaveSpec_RF.SaveSpec_Block; }
        }

        public int RF_Block_Last
        {
            get { return Prop_SaveSpec_RF.SaveSpec_Block; }
        }


        public Prop_ComboBox_RF(
            string propname,
            int blockindex,
            int byteindex,
            int startbit,
            int endbit)
            : base(propname)
        {
            prop_savespec = new PropDef_SaveType_RF(
                                        blockindex,
                                        byteindex,
                                        startbit,
                                        endbit);
        }

        /// <summary>
        /// With only a start bit, the end bit repeats it and the value occupies one bit; for
        /// example startbit 3 gives the range 3..3.
        /// </summary>
        public Prop_ComboBox_RF(
            string propname,
            int blockindex,
            int byteindex,
            int startbit)
            : base(propname)
        {
            prop_savespec = new PropDef_SaveType_RF(
                                        blockindex,
                                        byteindex,
                                        startbit,
                                        startbit);
        }

        /// <summary>
        /// With only a name, the location is all zeros: block 0, byte 0, bits 0..0.
        /// </summary>
        public Prop_ComboBox_RF(
            string propname)
            : base(propname)
        {
            prop_savespec = new PropDef_SaveType_RF(0, 0, 0, 0);
        }


        /// <summary>
        /// Without bit positions, the range defaults to bits 0 through 7, the whole byte.
        /// </summary>
        public Prop_ComboBox_RF(
            string propname,
            int blockindex,
            int byteindex)
            : base(propname)
        {
            prop_savespec = new PropDef_SaveType_RF(
                                        blockindex,
                                        byteindex,
                                        0, 7);
        }



    }


    public class Prop_ComboBox_Tunnel :
        Prop_ComboBox,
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


        public Prop_ComboBox_Tunnel(
                        string propname,
                        int istruedata,
                        int byteindex,
                        int startbit, int endbit)
            : base(propname)
        {

            prop_savespec = new PropDef_SaveType_Tunnel(
                                     istruedata,
                                     byteindex,
                                     startbit, endbit);
            // The base constructor already created a content object, and this replaces it with a
            // fresh one and reassigns the name, so anything set on the earlier content before this
            // point is dropped.
            Prop_Content = new PropDef_ValueType_ComboBox();
            Prop_Name = propname;

        }

    }
}
