/*
 * Reads the product name from the default value of an application settings property and refuses to
 * continue when it is missing or blank. It then initializes the web license activator with that
 * name. After that, it forwards one App.config setting to the activator as a parameter, but only
 * when that setting is present.
 */
using System;
using System.Configuration;
using ServiceTool.WebActivation;
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.Utils
{
	/// <summary>
	/// DALRELIOアクティベーターをオプション機能とするための設定ユーティリティクラスです。
	/// </summary>
	public class WebActivatorUtils
	{
		/// <summary>
		/// DALRELIOアクティベーターの初期化をします。
		/// </summary>
		/// <param name="Settings">アプリケーション設定を収めたオブジェクト。</param>
		public static void Initialize(ApplicationSettingsBase Settings)
		{
			// The property's default value is read, not a user-scoped value; an absent property
			// yields null through the conditional access and so ends in the same exception as a
			// blank name.
			var productName = Settings.Properties["ApplicationNameForApiUserRegist"]?.DefaultValue as string;
			if (string.IsNullOrWhiteSpace(productName))
			{
				throw new ArgumentException("Application name is " + "required. This application is not available.\r\nアプリケーション名は" + "必須です。このアプリは使用できません。");
			}

			WebLicenseActivator.Initialize(productName);

			// パラメーターを App.config から読み込んで設定ファイルへ転送する場合は以下のように記述できます。
			SetWebParameterFromAppConfig("Fo2c3F!l3V32s!on");
		}

		/// <summary>
		/// パラメーター設定ファイル発行に必要となるユーザーパラメータを App.config ファイルから読み込んで
		/// 指定した設定ファイルへ出力します。
		/// </summary>
		/// <param name="key">パラメーターを設定保存するキー値。</param>
		private static void SetWebParameterFromAppConfig(string key)
		{
			string parameter = AppUtils.GetAppSetting(key);
			// When the lookup yields null, nothing is forwarded and the activator's parameters are
			// left as they were.
			if (parameter == null)
			{
				return;
			}

			WebLicenseActivator.SetParameter(key, parameter);
		}
	}
}
