// Stand-in for the three message-box enums of WPF's PresentationFramework, which Mono does not have; values are the Win32 MessageBox constants.

namespace System.Windows
{
    /// <summary>The button a user clicked in a message box.</summary>
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }

    /// <summary>The buttons a message box shows.</summary>
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
    }

    /// <summary>The icon a message box shows.</summary>
    public enum MessageBoxImage
    {
        None = 0,
        Hand = 0x10,
        Stop = Hand,
        Error = Hand,
        Question = 0x20,
        Exclamation = 0x30,
        Warning = Exclamation,
        Asterisk = 0x40,
        Information = Asterisk,
    }
}
