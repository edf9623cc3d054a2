/*
 * Contract for showing a message selected by an integer argument.
 */
namespace Quabelix.BasicDef
{
    public interface ICanGiveMessageBox
    {
        void _GiveMessage(int sn);
    }
}
