// Stand-in for the Infragistics chart legend and chart synchronisation: plain WPF parts that hold
// what the program sets. The legend shows its Content as a ContentControl does.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts;

/// <summary>The legend of a chart, titled by its <see cref="ContentControl.Content"/>.</summary>
public class Legend : ContentControl
{
    /// <summary>The font size of the title.</summary>
    public double TitleFontSize { get; set; }

    /// <summary>The font size of the items.</summary>
    public double ItemsFontSize { get; set; }

    /// <summary>The vertical alignment of the items.</summary>
    public VerticalAlignment ItemsVerticalAlignment { get; set; }
}

/// <summary>The channel through which charts zoom and pan together.</summary>
public class SyncSettings
{
    /// <summary>Charts with the same channel move together.</summary>
    public string? SyncChannel { get; set; }
}

/// <summary>Joins charts to the channel of their <see cref="SyncSettings"/>.</summary>
public static class SyncManager
{
    /// <summary>The <see cref="SyncSettings"/> of a chart (attached).</summary>
    public static readonly DependencyProperty SyncSettingsProperty =
        DependencyProperty.RegisterAttached("SyncSettings", typeof(SyncSettings), typeof(SyncManager));
}
