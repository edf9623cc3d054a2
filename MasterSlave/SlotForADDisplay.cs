/*
 * Wraps an optional Slot for display in the advance table, forwarding channel and slot indexes to
 * the wrapped slot when one is set and using its own base values otherwise. Input and output
 * counts are copied once from the wrapped slot in the constructor, so later changes to that slot
 * or to theSlot do not update them. Because the index properties are declared with new, the
 * forwarding applies only when the object is used through a SlotForADDisplay reference.
 */
using Quabelix.TreeDefinition;
using Quabelix.DataCollections;

namespace Quabelix.MasterSlave
{
    public class SlotForADDisplay : Slot
    {
        private Slot mSlote = null;
        public Slot theSlot
        {
            get
            {
                return mSlote;
            }
            set
            {
                // Replacing the wrapped slot changes where the indexes go but leaves myInNum and
                // myOutNum as they were.
                mSlote = value;
            }
        }

        public int myInNum = 0;
        public int myOutNum = 0;
        public int ioStart = 0;

        public SlotForADDisplay(Slot slot)
            : base(0, 0, TreeDef.TreeConstructTypes.NONE)
        {
            this.mSlote = slot;
            this.myInNum = mSlote.InNum;
            this.myOutNum = mSlote.OutNum;

        }

        /// <summary>
        /// Leaves the wrapped slot null, so ChannelIndex and SlotIndex read and write the base
        /// values.
        /// </summary>
        public SlotForADDisplay()
            : base(0, 0, TreeDef.TreeConstructTypes.NONE)
        {

        }

        new public int ChannelIndex
        {
            get
            {
                if (mSlote == null)
                {
                    return base.ChannelIndex;
                }
                else
                {
                    return mSlote.ChannelIndex;
                }
            }
            set
            {
                if (mSlote == null)
                {
                    base.ChannelIndex = value;
                }
                else
                {
                    mSlote.ChannelIndex = value;
                }
            }
        }


        new public int SlotIndex
        {
            get
            {
                if (mSlote == null)
                {
                    return base.SlotIndex;
                }
                else
                {
                    return mSlote.SlotIndex;
                }
            }
            set
            {
                if (mSlote == null)
                {
                    base.SlotIndex = value;
                }
                else
                {
                    mSlote.SlotIndex = value;
                }
            }
        }


        public int InNum
        {
            get
            {
                return myInNum;
            }
        }


        public int OutNum
        {
            get
            {
                return myOutNum;
            }
        }
    }
}
