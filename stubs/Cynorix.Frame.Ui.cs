// Stand-in for the CYNORIX standard (namespace Cynorix.Frame.Ui): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using System.Windows;
using Cynorix.Datatypes;
using Cynorix.Dtm.Functions;

namespace Cynorix.Frame.Ui
{
    public interface IFrameUi
    {
        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback);

        IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState);
        void EndOpenDtmUi(IAsyncResult asyncResult);

        IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState);
        void EndCloseDtmUi(IAsyncResult asyncResult);

        IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState);
        FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult);
    }

    public interface IProgressUi : IDisposable
    {
        void UpdateProgress(ProgressInfo progressInfo);
    }

    public delegate void CancelEventHandler();

    [DataContract] public class InvokeId : CynorixDatatype<InvokeId> { }
}
