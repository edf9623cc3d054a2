using System;
using System.Collections.Generic;

namespace Quabelix.ToolKits
{
    /// <summary>
    /// Joins and splits the texts of divided text boxes (IP address parts and the like).
    /// </summary>
    public class Tool_StringKits
    {
        /// <summary>
        /// Joins the first count parts with the separator between them.
        /// </summary>
        public string _Combine_Text(int count, string separator, List<string> parts)
        {
            int n = Math.Min(count, parts.Count);
            return String.Join(separator, parts.GetRange(0, n));
        }

        /// <summary>
        /// Splits text at each separator and adds the pieces to parts.
        /// </summary>
        public void _Divide_Text_BySeparator(string separator, List<string> parts, string text)
        {
            parts.AddRange((text ?? "").Split(new string[] { separator }, StringSplitOptions.None));
        }
    }
}
