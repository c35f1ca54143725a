/*
 * Supplies resource keys, each scoped to the EditorDialog type, for brushes used in its static,
 * split-border, mouse-over, pressed and disabled states; styles and code look the brushes up
 * through these keys.
 */
using System.Windows;

namespace ZusiMeterGaugesLib.Common
{
    public class EditorDialog
    {
        /// <summary>
        /// Each getter builds a new key on every read. Keys with the same type and name compare
        /// equal, so any instance finds the same resource.
        /// </summary>
        public static ComponentResourceKey StaticBorderBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "StaticBorderBrush"); }
        public static ComponentResourceKey StaticBackgroundBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "StaticBackgroundBrush"); }
        public static ComponentResourceKey SplitBorderBorderBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "SplitBorderBorderBrush"); }
        public static ComponentResourceKey MouseOverBackgroundBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "MouseOverBackgroundBrush"); }
        public static ComponentResourceKey MouseOverBorderBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "MouseOverBorderBrush"); }
        public static ComponentResourceKey PressedBackgroundBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "PressedBackgroundBrush"); }
        public static ComponentResourceKey PressedBorderBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "PressedBorderBrush"); }
        public static ComponentResourceKey DisabledBackgroundBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "DisabledBackgroundBrush"); }
        public static ComponentResourceKey DisabledBorderBrushKey { get => new ComponentResourceKey(typeof(EditorDialog), "DisabledBorderBrush"); }
    }
}
