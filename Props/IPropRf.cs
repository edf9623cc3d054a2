/*
 * A byte property stored in RF blocks, with its RF save spec.
 */
namespace Quabelix.Props
{
    public interface IPropRf:IProp,IStorageUseRf
    {
        PropDef_SaveType_RF Prop_SaveSpec_RF { get; }
    }
}
