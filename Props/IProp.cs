/*
 * Base contract for a property holding a single byte value.
 */
namespace Quabelix.Props
{
    public interface IProp
    {
        byte Prop_Value { get; set; }
    }
}
