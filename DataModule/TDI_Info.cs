using Quabelix.TreeDetailItems;

namespace Quabelix.DataModule
{
    /// <summary>
    /// The position part of a unit's tree detail information: the channel and the slot index.
    /// TDIInfos implements it, so parameter items can read the position through this type.
    /// </summary>
    public interface TDI_Info
    {
        TDIInfo Channel { get; }
        TDIInfo SlotIndex { get; }
    }
}
