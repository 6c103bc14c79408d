using Microsoft.Extensions.DependencyInjection;

namespace CryptoNG.Application.Desktop.DependencyInjection;

/// <summary>
/// Lets the container hand out <see cref="Lazy{T}"/> of any service, resolved when first read.
/// </summary>
internal sealed class LazyService<T>(IServiceProvider provider) : Lazy<T>(provider.GetRequiredService<T>)
    where T : notnull;
