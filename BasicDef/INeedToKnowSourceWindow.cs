/*
 * Lets an object be handed a WPF Window as its source.
 */
using System.Windows;
namespace Quabelix.BasicDef
{
    public interface INeedToKnowSourceWindow
    {
        void _TransWindowSource(Window winin);
    }
}
