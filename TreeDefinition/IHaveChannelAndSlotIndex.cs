/*
 * Contract for objects that carry a settable channel and slot index.
 */
namespace Quabelix.TreeDefinition
{
    interface IHaveChannelAndSlotIndex
    {
        int ChannelIndex { get; set; }
        int SlotIndex { get; set; }
    }
}
