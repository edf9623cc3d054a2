/*
 * First and last RF block; Cmd3_01 reads both 0 as a whole byte.
 */
namespace Quabelix.Props
{
    public interface IStorageUseRf
    {
        int RF_Block_First { get; }
        int RF_Block_Last { get; }
    }
}
