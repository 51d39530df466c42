namespace Cynorix.InteractionManagement
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class InteractionManagerResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal InteractionManagerResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cynorix.InteractionManagement.InteractionManagerResource", typeof(InteractionManagerResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ArgumentExceptionInteractorForRequestedInterfaceNotAvailable {
            get {
                return ResourceManager.GetString("ArgumentExceptionInteractorForRequestedInterfaceNotAvailable", resourceCulture);
            }
        }
        
        internal static string ArgumentExceptionProvidedIAsyncResultIsWrongType {
            get {
                return ResourceManager.GetString("ArgumentExceptionProvidedIAsyncResultIsWrongType", resourceCulture);
            }
        }
        
        internal static string ArgumentExceptionUnknownJobHandlerConfiguration {
            get {
                return ResourceManager.GetString("ArgumentExceptionUnknownJobHandlerConfiguration", resourceCulture);
            }
        }
        
        internal static string AssemblyInfoContainsRelativePathWithoutRoot {
            get {
                return ResourceManager.GetString("AssemblyInfoContainsRelativePathWithoutRoot", resourceCulture);
            }
        }
        
        internal static string InteractionManagerExceptionAssemblyUriIsNotFileType {
            get {
                return ResourceManager.GetString("InteractionManagerExceptionAssemblyUriIsNotFileType", resourceCulture);
            }
        }
        
        internal static string InvalidDataExceptionDataInMemoryStreamHasIncompatibleFormat {
            get {
                return ResourceManager.GetString("InvalidDataExceptionDataInMemoryStreamHasIncompatibleFormat", resourceCulture);
            }
        }
        
        internal static string InvalidDataExceptionMemoryStreamContainsUnknownParameterInfo {
            get {
                return ResourceManager.GetString("InvalidDataExceptionMemoryStreamContainsUnknownParameterInfo", resourceCulture);
            }
        }
        
        internal static string InvalidOperationExceptionCallingDtmAfterExecutingDispose {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionCallingDtmAfterExecutingDispose", resourceCulture);
            }
        }
        
        internal static string InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo", resourceCulture);
            }
        }
        
        internal static string InvalidOperationExceptionDtmUiCouldNotBeLoadedBasedOnSpecifiedInfo {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionDtmUiCouldNotBeLoadedBasedOnSpecifiedInfo", resourceCulture);
            }
        }
        
        internal static string InvalidOperationExceptionGlobalJobHandlerIsNull {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionGlobalJobHandlerIsNull", resourceCulture);
            }
        }
        
        internal static string InvalidOperationExceptionReferenceCounterIsAlready0 {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionReferenceCounterIsAlready0", resourceCulture);
            }
        }
        
        internal static string MemberAccessExceptionObjectNotInitialized {
            get {
                return ResourceManager.GetString("MemberAccessExceptionObjectNotInitialized", resourceCulture);
            }
        }
    }
}
