/*
 * Keeps one shared boxed object for each bool value and for each Visibility value used here, so
 * converters can return the same box on every call instead of boxing a new value each time.
 */
using System.Windows;

namespace ServiceToolUart.Converters
{
    static class BooleanBoxes
    {
        internal static object TrueBox = true;
        internal static object FalseBox = false;

        internal static object Box(bool value)
        {
            return value ? TrueBox : FalseBox;
        }
    }

    static class VisibilityBoxes
    {
        internal static object VisibleBox = Visibility.Visible;
        internal static object HiddenBox = Visibility.Hidden;
        internal static object CollapsedBox = Visibility.Collapsed;

        internal static object Box(Visibility value)
        {
            // Collapsed and Visible get their own boxes; Hidden and any other value fall to
            // HiddenBox.
            return value switch
            {
                Visibility.Collapsed => CollapsedBox,
                Visibility.Visible => VisibleBox,
                _ => HiddenBox,
            };
        }
    }
}
