/*
 * Contract for resetting an object to its default values.
 */
namespace Quabelix.DataCollections
{
    public interface ICanUseDefault
    {
        void _UseDefault();
    }
}
