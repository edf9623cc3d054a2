/*
 * Lets an object receive a progress bar and the string it passes back.
 */
namespace Quabelix.ToolKits
{
    public interface IUseProgressBar
    {
        void _Init_Progress_Bar(Tool_ProgressBar tpb, string p);
    }
}
