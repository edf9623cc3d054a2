/*
 * Lets an object be told through two flags whether it is master or slave.
 */
namespace Quabelix.BasicDef
{
    public interface INeedToKnowMstOrSlv
    {
        void _Tell_Mst_Or_Slave(bool mst, bool slv);
    }
}
