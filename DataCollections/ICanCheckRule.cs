/*
 * Read and write rule checks, each chained through a success flag.
 */
namespace Quabelix.DataCollections
{
    public interface ICanCheckRule
    {
        bool _CheckRule_Read(bool ret);
        bool _CheckRule_Write(bool ret);

    }
}
