using System.Windows.Controls;
using System.Windows.Data;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Validations
{
	public class FileNameCharValidationRule : ValidationRule
	{
		public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
		{
			// ResolvedSource を取得
			if (value is BindingExpression expression)
			{
				// With a binding-group style check the value arrives as a binding expression, so
				// the bound property's value on its resolved source is turned into text and validated instead.
				value = System.Convert.ToString(expression.ResolvedSource?.GetType().GetProperty(expression.ResolvedSourcePropertyName ?? string.Empty)?.GetValue(expression.ResolvedSource));
			}

			// 文字列だけを検証し、それ以外は許可します。
			if (value is not string param || string.IsNullOrEmpty(param))
			{
				// Non-string and empty values pass, so emptiness is left to other checks.
				return new ValidationResult(true, null);
			}

			// ファイル名に使用できない文字種か検証
			if (StringUtils.HasInvalidFileNameChar(param, out var invalidChar))
			{
				// The message names the first offending character reported by the check.
				return new ValidationResult(false, L10n.Localize("Message_ValidationFileName").AsFormat(invalidChar));
			}

			return new ValidationResult(true, null);
		}
	}
}
