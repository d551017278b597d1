/*
 * A XAML markup extension that looks up a localization key through L10n when the markup is loaded
 * and returns a plain string, so the text does not change afterward.
 */
using System;
using System.Windows.Markup;

namespace ServiceToolUart.Extensions
{
    [MarkupExtensionReturnType(typeof(string))]
    class TranslateExtension : MarkupExtension
    {
        readonly string _key;
        const string NotFoundError = "#NotFound#";

        public TranslateExtension(string key)
        {
            _key = key;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null or empty key, or a key for which Localize returns null, yields "#NotFound#"
            // instead of null.
            if (string.IsNullOrEmpty(_key)) return NotFoundError;
            return L10n.Localize(_key) ?? NotFoundError;
        }
    }
}
