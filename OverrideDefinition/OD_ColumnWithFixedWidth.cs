/*
 * Shows a GridView column whose Width is pinned to its FixedWidth dependency property. Width's
 * metadata for this type adds a coerce callback that returns FixedWidth whatever value is
 * assigned, so resizing or direct Width assignments have no effect. When FixedWidth changes, its
 * change callback re-runs coercion so Width follows. FixedWidth defaults to NaN, which a
 * GridViewColumn treats as automatic width.
 */
using System.Windows.Controls;
using System.Windows;
using Quabelix.ToolKits;

namespace Quabelix.OverrideDefinition
{
    public class OD_ColumnWithFixedWidth : GridViewColumn
    {
        public static readonly DependencyProperty FixedWidthProperty;

        static OD_ColumnWithFixedWidth()
        {
            FixedWidthProperty = DependencyProperty.Register(
                "FixedWidth",
                typeof(double),
                typeof(OD_ColumnWithFixedWidth),
                new FrameworkPropertyMetadata(double.NaN, OnFixedWidthChanged));

            WidthProperty.OverrideMetadata(
                typeof(OD_ColumnWithFixedWidth),
                new FrameworkPropertyMetadata(null, OnCoerceWidth));

            
        }

        private static object OnCoerceWidth(DependencyObject o, object baseValue)
        {
            object res;
            OD_ColumnWithFixedWidth fwc = o as OD_ColumnWithFixedWidth;

            if (fwc != null)
            {
                res = fwc.FixedWidth;
            }
            else
            {
                // Other object types are coerced to zero width.
                res = 0.0;
            }


            return res;
        }

        public double FixedWidth
        {
            get { return (double)GetValue(FixedWidthProperty); }
            set { SetValue(FixedWidthProperty, value); }
        }

        private static void OnFixedWidthChanged(DependencyObject o,
                DependencyPropertyChangedEventArgs e)
        {
            OD_ColumnWithFixedWidth column = o as OD_ColumnWithFixedWidth;

            if (column != null)
            {
                // CoerceValue re-runs OnCoerceWidth, pushing the new FixedWidth into Width.
                column.CoerceValue(WidthProperty);
            }
        }

        #region inherited
        public override string ToString()
        {
            return "Width fixed GVC";
        }

        #endregion inherited
    }

   


}
