using System.Collections.Generic;
using Quabelix.DataModule;

namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// The named values a master, slave or slot hands to its tree detail items (unit type,
    /// position, product id and name, I/O sizes and offsets, diagnosis status, unit flags).
    /// Enumerating gives the named entries. Clear() only empties the list: the named entries stay
    /// reachable through their properties with the values they hold.
    /// </summary>
    public class TDIInfos : List<TDIInfo>, TDI_Info
    {
        public TDIInfo UnitType { get; } = new TDIInfo() { Name = "unittype" };
        public TDIInfo Channel { get; } = new TDIInfo() { Name = "channel" };
        public TDIInfo SlotIndex { get; } = new TDIInfo() { Name = "slotindex" };
        public TDIInfo PID { get; } = new TDIInfo() { Name = "pid" };
        public TDIInfo PNAME { get; } = new TDIInfo() { Name = "pname(modeltype)" };
        public TDIInfo InNum { get; } = new TDIInfo() { Name = "innum" };
        public TDIInfo OutNum { get; } = new TDIInfo() { Name = "outnum" };
        public TDIInfo InOffSet { get; } = new TDIInfo() { Name = "inoffset" };
        public TDIInfo OutOffSet { get; } = new TDIInfo() { Name = "outoffset" };
        public TDIInfo InNumUsed { get; } = new TDIInfo() { Name = "innumused" };
        public TDIInfo OutNumUsed { get; } = new TDIInfo() { Name = "outnumused" };
        public TDIInfo DiagStatus { get; } = new TDIInfo() { Name = "diagstatus" };
        public TDIInfo IfAdvance { get; } = new TDIInfo() { Name = "ifadvance" };
        public TDIInfo IfAdapterSpecialPID { get; } = new TDIInfo() { Name = "ifadapterspecialpid" };
        public TDIInfo IfEx600 { get; } = new TDIInfo() { Name = "ifex600" };
        public TDIInfo AmsType { get; } = new TDIInfo() { Name = "amstype" };

        public TDIInfos()
        {
            AddRange(new TDIInfo[] { UnitType, Channel, SlotIndex, PID, PNAME, InNum, OutNum, InOffSet, OutOffSet,
                InNumUsed, OutNumUsed, DiagStatus, IfAdvance, IfAdapterSpecialPID, IfEx600, AmsType });
        }
    }
}
