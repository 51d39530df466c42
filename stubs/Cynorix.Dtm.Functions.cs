// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Functions): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Frame;

namespace Cynorix.Dtm.Functions
{
    public interface IFunction
    {
        event FunctionsChangedEventHandler FunctionsChanged;

        FunctionInfo FunctionInfo { get; }
    }

    public interface ICommandFunction
    {
        IAsyncResult BeginExecute(int functionId, CynorixList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelExecute(IAsyncResult asyncResult);
        FunctionResult EndExecute(IAsyncResult asyncResult);
    }

    public interface IStaticFunction
    {
        void Init(Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel);

        IAsyncResult BeginExecute(int functionId, CynorixList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelExecute(IAsyncResult asyncResult);
        FunctionResult EndExecute(IAsyncResult asyncResult);

        IAsyncResult BeginRelease(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndRelease(IAsyncResult asyncResult);
    }

    public interface IStaticFunctionInformation
    {
        StaticFunctionInfo GetStaticFunctions(TypeInfo type);
    }

    public delegate void FunctionsChangedEventHandler(Guid dtmSystemTag, FunctionInfo functions);

    [DataContract]
    public class FunctionInfo : CynorixDatatype<FunctionInfo>
    {
        [DataMember] public CynorixList<FunctionItem> FunctionItems { get; set; }
    }

    [DataContract]
    [KnownType(typeof(FunctionGroup))]
    [KnownType(typeof(CommandFunction))]
    [KnownType(typeof(UiFunction))]
    public class FunctionItem : CynorixDatatype<FunctionItem> { }

    [DataContract]
    public class FunctionGroup : FunctionItem
    {
        [DataMember] public CynorixList<FunctionItem> FunctionItems { get; set; }
    }

    [DataContract]
    public class CommandFunction : FunctionItem
    {
        [DataMember] public CynorixList<FunctionArgumentDescription> InputArguments { get; set; }
        [DataMember] public CynorixList<FunctionArgumentDescription> OutputArguments { get; set; }
    }

    [DataContract] public class UiFunction : FunctionItem { }

    [DataContract] public class FunctionArgumentDescription : CynorixDatatype<FunctionArgumentDescription> { }

    [DataContract] public class FunctionArgument : CynorixDatatype<FunctionArgument> { }

    [DataContract] public class FunctionResult : CynorixDatatype<FunctionResult> { }

    [DataContract] public class StaticFunctionInfo : CynorixDatatype<StaticFunctionInfo> { }
}
