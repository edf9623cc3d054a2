/*
 * Generic base for named properties that expose a byte value and a typed content holder, plus
 * location descriptors. Each descriptor stores four ints in a shared list, filled in constructor
 * order and read back by fixed index. RF locations hold block, offset, start bit and end bit.
 * Tunnel locations hold a flag in the first slot instead of a block.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using Quabelix.BasicDef;


namespace Quabelix.Props
{
    public abstract class Prop<ValueType> : IProp
    {
        
        public Prop(string propnamein)
        {
            Prop_Name = propnamein;
        }



        #region IProp メンバ

        public string Prop_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Each derived class decides how this byte maps to and from its Prop_Content.
        /// </summary>
        public abstract byte Prop_Value
        {
            set;
            get;
        }


        #endregion

        /// <summary>
        /// Not assigned here; derived constructors must set it before Prop_Value is used.
        /// </summary>
        public ValueType Prop_Content
        {
            get;
            set;
        }
    }

    public abstract class PropDef_SaveType
    {
        /// <summary>
        /// The base constructor runs before a derived constructor, so the list exists when derived
        /// constructors add their four entries.
        /// </summary>
        protected List<int> prop_SaveSpec_List;

        public PropDef_SaveType()
        {
            this.prop_SaveSpec_List = new List<int>();
        }
    }

    public class PropDef_SaveType_RF:PropDef_SaveType
    {
        public PropDef_SaveType_RF(int blockindex,int byteindex,int startbit,int endbit)
        {
            prop_SaveSpec_List.Add(blockindex);
            prop_SaveSpec_List.Add(byteindex);
            prop_SaveSpec_List.Add(startbit);
            prop_SaveSpec_List.Add(endbit);
        }
 	    /// <summary>
 	    /// The getter indexes 0 to 3 follow the constructor's Add order; reordering either side
 	    /// shifts every field.
 	    /// </summary>
 	    public int SaveSpec_Block
        {
            get
            {
                return prop_SaveSpec_List[0];
            }
        }

        public int SaveSpec_Offset
        {
            get
            {
                return prop_SaveSpec_List[1];
            }

        }

       public int SaveSpec_StartBit
        {
            get
            {
                return prop_SaveSpec_List[2];
            }
 
        }

       public int SaveSpec_EndBit
        {
            get
            {
                return prop_SaveSpec_List[3];
            }

        }

        public const int NUM_OF_RF_BLOCKS = 9;
        public const int NUM_OF_RF_DUMPED = 10;
        public const int NUM_OF_RF_BLOCK_DATA = 16;
    }


    public class PropDef_SaveType_Tunnel : PropDef_SaveType
    {
        public PropDef_SaveType_Tunnel(int istruedata,int byteindex, int startbit, int endbit)
        {
            prop_SaveSpec_List.Add(istruedata);
            prop_SaveSpec_List.Add(byteindex);
            prop_SaveSpec_List.Add(startbit);
            prop_SaveSpec_List.Add(endbit);
        }
        /// <summary>
        /// Slot 0 holds the constructor's istruedata argument unchanged.
        /// </summary>
        public int SaveSpec_IsTrueData
        {
            get
            {
                return prop_SaveSpec_List[0];
            }
        }

        public int SaveSpec_Offset
        {
            get
            {
                return prop_SaveSpec_List[1];
            }

        }

        public int SaveSpec_StartBit
        {
            get
            {
                return prop_SaveSpec_List[2];
            }

        }

        public int SaveSpec_EndBit
        {
            get
            {
                return prop_SaveSpec_List[3];
            }

        }
    }
}
