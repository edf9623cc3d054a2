/*
 * Contract for objects that expose a read-only string tag.
 */
namespace Quabelix.MasterSlave
{
    public interface IHaveTag
    {
        string MyTag { get;}
    }
}
