/*
 * Update and save through the tunnel, each chained through a success flag.
 */
namespace Quabelix.DataCollections
{
    public interface ICanUpdateSaveTunnel
    {
        bool _UpdateTunnel(bool ret);
        bool _SaveTunnel(bool ret);
    }

}
