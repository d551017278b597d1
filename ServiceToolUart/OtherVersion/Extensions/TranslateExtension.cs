/*
 * XAML markup extension that looks up a string by key through L10n.Localize. It returns the
 * #NotFound# marker for a null or empty key or a null lookup result.
 */
using System;
using System.Windows.Markup;


namespace ServiceToolUart.Extensions;

[MarkupExtensionReturnType(typeof(string))]
public class TranslateExtension : MarkupExtension
{
  private const string NotFoundError = "#NotFound#";

  private readonly string _key;

  public TranslateExtension(string key)
  {
      _key = key;
  }

  override public object ProvideValue(IServiceProvider serviceProvider)
  {
      if (string.IsNullOrEmpty(_key))
          return NotFoundError;

      return L10n.Localize(_key) ?? NotFoundError;
  }
}
