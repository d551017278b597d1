// Stand-in for Prism.Unity's UnityContainerExtension: the Prism registry and provider over one
// Unity container.
using Prism.Ioc;
using Unity;

namespace Prism.Unity;

/// <summary>Prism's registry and provider, both on <see cref="Instance"/>.</summary>
internal sealed class UnityContainerExtension : IContainerRegistry, IContainerProvider
{
    /// <summary>Wraps <paramref name="container"/>.</summary>
    public UnityContainerExtension(IUnityContainer container)
    {
        Instance = container;
    }

    /// <summary>The Unity container.</summary>
    public IUnityContainer Instance { get; }

    /// <inheritdoc />
    public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
    {
        Instance.RegisterSingleton<TFrom, TTo>();
        return this;
    }

    /// <inheritdoc />
    public IContainerRegistry RegisterSingleton<T>()
    {
        Instance.RegisterSingleton<T>();
        return this;
    }

    /// <inheritdoc />
    public T Resolve<T>() => Instance.Resolve<T>();
}
