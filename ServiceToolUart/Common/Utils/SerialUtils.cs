/*
 * Lists serial ports ordered by their COM number. It can also label each port with the Plug and
 * Play device name that WMI reports for it, and it falls back to the plain list if that query
 * fails.
 */
using System.IO.Ports;
using System.Management;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Common.Utils;

/// <summary>
/// シリアルポートに関するユーティリティ クラスです。
/// </summary>
public partial class SerialUtils
{
    #region メソッド

    /// <summary>
    /// シリアルポート情報の取得。
    /// </summary>
    /// <returns>シリアルポート情報。</returns>
    public static KeyValuePair<int, string>[] GetPorts()
    {
        var result = new List<KeyValuePair<int, string>>();
        // Port names must be "COM" followed by digits, or int.Parse throws. Sorting by the parsed
        // number places COM10 after COM9.
        result.AddRange(SerialPort.GetPortNames().Select(name => new KeyValuePair<int, string>(int.Parse(name.Replace("COM", "")), name)).OrderBy(x => x.Key));
        return [.. result];
    }

    /// <summary>
    /// デバイス名付きのシリアルポート情報の取得。
    /// </summary>
    /// <returns>シリアルポート情報。</returns>
    public static KeyValuePair<int, string>[] GetPortsWithDeviceName()
    {
        try
        {
            using var managementClass = new ManagementClass("Win32_PnPEntity");
            var instances = managementClass.GetInstances();
            var deviceNames = instances.OfType<ManagementObject>().Select(x => x.GetPropertyValue("Name")?.ToString() ?? string.Empty).Where(n => RegexCOM().IsMatch(n)).ToArray();

            return GetPorts().Select(x =>
            {
                // Takes the first device name that contains the port name, using ordinal
                // comparison, and otherwise falls back to the port name.
                var name = deviceNames.FirstOrDefault(d => d.Contains(x.Value, StringComparison.Ordinal)).GetOrDefault(e => e, x.Value);
                var match = RegexCOM().Match(name);
                // For example, the device "USB Serial Device (COM3)" matches at "COM3", and the
                // text before it is trimmed of spaces and '(', which gives "COM3 (USB Serial
                // Device)".
                name = match.Success ? (x.Value + " (" + name[..match.Index].Trim(' ', '(') + ")") : name;

                return new KeyValuePair<int, string>(x.Key, name);
            }).ToArray();
        }
        catch (Exception ex)
        {
            Tracer.Write(ex);
            return GetPorts();
        }
    }
    #endregion

    /// <summary>
    /// Matches "COM" followed by one to three digits, where the first digit is not zero.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex("(COM[1-9][0-9]?[0-9]?)", System.Text.RegularExpressions.RegexOptions.Compiled)]
    private static partial System.Text.RegularExpressions.Regex RegexCOM();
}
