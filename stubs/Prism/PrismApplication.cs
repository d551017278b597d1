// Stand-in for Prism.Unity's PrismApplication: at start it builds the Unity container, lets the
// application register its types and shows the shell it creates.
using System.Windows;
using System.Windows.Markup;
using Prism.Ioc;
using Unity;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]

namespace Prism.Unity;

/// <summary>An application started on one Unity container.</summary>
public abstract class PrismApplication : Application
{
    /// <summary>The container; set at start, before RegisterTypes.</summary>
    public IContainerProvider Container => Extension;

    internal UnityContainerExtension Extension { get; private set; } = null!;

    /// <summary>Runs the Startup handlers, builds the container, registers the types, then creates and shows the shell.</summary>
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        // The container resolves itself as IUnityContainer, so [Dependency] IUnityContainer members get this one.
        Extension = new UnityContainerExtension(new UnityContainer());
        RegisterTypes(Extension);
        var shell = CreateShell();
        MainWindow = shell;
        shell.Show();
    }

    /// <summary>Registers the application's types.</summary>
    protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

    /// <summary>Creates the main window.</summary>
    protected abstract Window CreateShell();
}
