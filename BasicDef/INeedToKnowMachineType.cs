/*
 * Lets an object be handed a MachineTypeManager machine type value.
 */
using Quabelix.MasterSlave;

namespace Quabelix.BasicDef
{
    interface INeedToKnowMachineType
    {
        void _Tell_Machine_Type(MachineTypeManager.MACHINE_TYPES machinetype);
    }
}
