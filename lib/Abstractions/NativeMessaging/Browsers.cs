/*
 * Lists the three browsers the native messaging code distinguishes.
 */
namespace CryptoNG.Abstractions.NativeMessaging;

public enum Browsers
{
    Chrome,
    Edge,
    Firefox
}
