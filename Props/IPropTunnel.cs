/*
 * A byte property with a save spec for tunnel storage.
 */
namespace Quabelix.Props
{
    public interface IPropTunnel:IProp
    {
        PropDef_SaveType_Tunnel Prop_SaveSpec_Tunnel { get; }
    }
}
