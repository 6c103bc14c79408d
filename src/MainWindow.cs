/*
 * The app's main window, titled with the product name from App.Info.
 */
using Avalonia.Controls;

namespace CryptoNG.Application.Desktop;

internal sealed class MainWindow : Window
{
    public MainWindow() => Title = App.Info.Product;
}
