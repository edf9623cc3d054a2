/*
 * Lets an object be handed the machine name as a string.
 */
namespace Quabelix.BasicDef
{
    interface INeedToKnowMachineName
    {
        void _Tell_Machine_Name(string machinename);
    }
}
