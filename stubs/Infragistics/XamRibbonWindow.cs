// Stand-in for the Infragistics ribbon window: a plain window (the main window derives from it).
using System.Windows;

namespace Infragistics.Windows.Ribbon;

/// <summary>A window that hosts a ribbon; here a plain <see cref="Window"/>.</summary>
public class XamRibbonWindow : Window
{
}
