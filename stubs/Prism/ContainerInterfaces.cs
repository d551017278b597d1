// Stand-in for Prism.Ioc: the registry App.RegisterTypes fills and the provider it resolves from.
namespace Prism.Ioc;

/// <summary>Registers types in the application's container.</summary>
public interface IContainerRegistry
{
    /// <summary>Registers <typeparamref name="TTo"/> as the one instance given for <typeparamref name="TFrom"/>.</summary>
    IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

    /// <summary>Registers <typeparamref name="T"/> as a type created once.</summary>
    IContainerRegistry RegisterSingleton<T>();
}

/// <summary>Resolves instances from the application's container.</summary>
public interface IContainerProvider
{
    /// <summary>The instance for <typeparamref name="T"/>, with its [Dependency] members filled.</summary>
    T Resolve<T>();
}
