// Stand-in for the Infragistics controls: what a mouse drag does on a chart.
namespace Infragistics.Controls;

/// <summary>What a drag on the chart does.</summary>
public enum InteractionState
{
    /// <summary>A drag does nothing.</summary>
    None,
}
