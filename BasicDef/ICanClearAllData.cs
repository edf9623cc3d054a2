/*
 * Contract for objects that can drop all their held data in one call.
 */
namespace Quabelix.BasicDef
{
    public interface ICanClearAllData
    {
        void _ClearAll();
    }
}
