/*
 * Contract for objects with a read-only title and editable text.
 */
namespace Quabelix.BasicDef
{
    public interface IText
    {
        string Title { get; }
        string Text { get; set; }
    }
}
