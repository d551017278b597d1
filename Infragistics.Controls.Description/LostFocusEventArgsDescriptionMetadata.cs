/*
 * Registers the "LostFocusEventArgs" description type on a context as a factory for new
 * LostFocusEventArgsDescription objects plus a metadata dictionary. The dictionary is static,
 * built once and shared by every context; FillMetadata adds nothing, so it stays empty.
 */
namespace Infragistics.Controls.Description
{
    public class LostFocusEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Stays null until the first EnsureMetadata call, which Register makes before passing it
        /// to context.Register.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that has already seen this dictionary is left unchanged; otherwise it is
            // marked as seen.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {

        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LostFocusEventArgs",
                () =>
                {
                    // Each call of the factory yields a separate instance.
                    LostFocusEventArgsDescription obj
                    = new LostFocusEventArgsDescription();

                    return obj;
                });
            context.Register("LostFocusEventArgs", _metadata);
        }
    }
}
