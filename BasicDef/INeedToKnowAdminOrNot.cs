/*
 * Lets an object be told, and report, whether admin mode is on.
 */
namespace Quabelix.BasicDef
{
    public interface INeedToKnowAdminOrNot
    {
        bool IfAdminMode { get; set; }
    }
}
