/*
 * Lets a module report which ADTypes.ReadWrite value it uses.
 */
using Quabelix.ToolKits;

namespace Quabelix.AnalogModule
{
    interface IMayUsingAD
    {
        ADTypes.ReadWrite _GiveAdType();
    }
}
