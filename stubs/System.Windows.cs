// Stand-in for the three message-box enums of WPF's PresentationFramework, which Mono does not have; values are the Win32 MessageBox constants.

namespace System.Windows
{
    /// <summary>The button a user clicked in a message box.</summary>
    public enum MessageBoxResult
    {
        OK = 1,
    }

    /// <summary>The buttons a message box shows.</summary>
    public enum MessageBoxButton
    {
    }

    /// <summary>The icon a message box shows.</summary>
    public enum MessageBoxImage
    {
    }
}
