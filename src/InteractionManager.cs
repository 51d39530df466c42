using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;

using Cynorix.Dtm;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;
using Cynorix.ClrExtension;
using Cynorix.Deployment;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging;
using Cynorix.InteractionManagement.Utilities;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// This class is used for loading dynamic DTMs and DTM user-interfaces for getting interactors to invoke methods and properties.
    /// </summary>
    public sealed class InteractionManager : IDisposable, IInteractionManager
    {
        /// <summary>
        /// The <see cref="string"/> constant, used for searching the DTM_UI files in the user space.
        /// </summary>
        private const string UserInterfacesFolderName = "UserInterfaces";

        private InteractionIdGenerator _interactionIdGenerator;
        private ILoggingService _loggingService;
        private InvokeJobHandlerWatchdog _jobHandlerWatchdog;
        private InvokeJobHandler _globalJobHandler;
        private InteractionManagerConfiguration _configuration;
        private int? _uiThreadId = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManager"/> class.
        /// </summary>
        /// <devdoc>
        /// This constructor loads the <see cref="InteractionManagerConfiguration"/> from the configuration file that can be provided. The
        /// file is searched within the same folder, the interaction manager assembly is located.
        /// </devdoc>
        public InteractionManager() : this(LoadConfiguration())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManager" /> class.
        /// </summary>
        /// <param name="configuration">The configuration that should be used to setup the <see cref="InteractionManager"/> class instance.</param>
        public InteractionManager(InteractionManagerConfiguration configuration)
        {
            // Must not be null; it is dereferenced right below.
            _configuration = configuration;

            _interactionIdGenerator = new InteractionIdGenerator();
            _loggingService = new LoggingService(_configuration);
            _jobHandlerWatchdog = new InvokeJobHandlerWatchdog();

            // Only SharedThread creates a handler up front; the per-object mode creates handlers
            // on demand in CreateJobHandler.
            if (_configuration.InvocationThreadConfiguration == InvocationThreadConfiguration.SharedThread)
            {
                // Passes false, whereas per-object handlers at CreateJobHandler pass true.
                _globalJobHandler = new InvokeJobHandler(_jobHandlerWatchdog, false);
            }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Releases all resources used by the current object.
        /// </summary>
        public void Dispose()
        {
            // The job handler is disposed before the watchdog it was created with, which goes
            // last. Fields are nulled so a second Dispose does nothing and later shared-thread
            // loads fail with InvalidOperationException.
            if (_globalJobHandler != null)
            {
                _globalJobHandler.Dispose();
                _globalJobHandler = null;
            }

            if (_loggingService != null)
            {
                _loggingService.Dispose();
                _loggingService = null;
            }

            if (_jobHandlerWatchdog != null)
            {
                _jobHandlerWatchdog.Dispose();
                _jobHandlerWatchdog = null;
            }
        }

        #endregion

        /// <inheritdoc />
        public void Initialize(bool uiThread)
        {
            // Records the calling thread only when uiThread is true, so this must be called on
            // that thread. Services created before the call keep null.
            if(uiThread)
            {
                _uiThreadId = Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <inheritdoc />
        IDtm IInteractionManager.LoadDtm(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }
            // Must run before GetAssemblyPath: it turns an empty or relative DtmRootPath into an
            // absolute search path, and relative assembly URIs are resolved against it.
            ProbingRootPath(objectLoadingInfo);
            string filePath = GetAssemblyPath(objectLoadingInfo);
            DynamicClassReference assemblyInfo = objectLoadingInfo.DtmObjectRef;
            string fullClassName = assemblyInfo.ClassName;
            // Null here means the class was not found in the assembly or does not implement IDtm.
            IDtm dynamicDtmInterfaceObject = CreateCynorixObject<IDtm>(filePath, fullClassName);
            // Always setup the DtmRootPath with the search path the DTM has been load from
            objectLoadingInfo.DtmRootPath = Path.GetDirectoryName(filePath);

            if (dynamicDtmInterfaceObject == null)
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo, filePath, fullClassName));
            }

            // Takes a reference on the job handler for this DTM object; in SharedThread mode this
            // throws after Dispose.
            IInvokeJobHandler jobHandler = CreateJobHandler();
            // Each loaded object gets its own service, but all share the ID generator and logging
            // service. The UI thread ID is copied now, so Initialize must be called before
            // loading.
            InfrastructureService infrastructureService = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);

            InteractorBase interactor = InteractorFactory.CreateInteractor(dynamicDtmInterfaceObject,
                typeof(IDtm), infrastructureService, null);

            if (_loggingService.IsLoggingEnabled)
            {
                _loggingService.LogLoadDtm(interactor.InteractorId, assemblyInfo.AssemblyInfo.Name, fullClassName);
            }

            return (IDtm)interactor;
        }

        /// <inheritdoc />
        IDtmInfoBuilder IInteractionManager.LoadDtmInfoBuilder(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }
            ProbingRootPath(objectLoadingInfo);
            string filePath = GetAssemblyPath(objectLoadingInfo);
            DynamicClassReference assemblyInfo = objectLoadingInfo.DtmObjectRef;
            string fullClassName = assemblyInfo.ClassName;
            IDtmInfoBuilder dynamicDtmInformationObject = CreateCynorixObject<IDtmInfoBuilder>(filePath, fullClassName);
            // Always setup the DtmRootPath with the search path the DtmInfo has been load from
            objectLoadingInfo.DtmRootPath = Path.GetDirectoryName(filePath);

            if (dynamicDtmInformationObject == null)
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo, filePath, assemblyInfo.ClassName));
            }

            IInvokeJobHandler jobHandler = CreateJobHandler();
            InfrastructureService infrastructureService = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);

            InteractorBase interactor = InteractorFactory.CreateInteractor(dynamicDtmInformationObject,
                typeof(IDtmInfoBuilder), infrastructureService, null);

            if (_loggingService.IsLoggingEnabled)
            {
                _loggingService.LogLoadDtmInformation(interactor.InteractorId, assemblyInfo.AssemblyInfo.Name, fullClassName);
            }

            return (IDtmInfoBuilder)interactor;
        }

        /// <inheritdoc />
        IDtmUiFunction IInteractionManager.LoadDtmUiFunction(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }

            ProbingRootPath(objectLoadingInfo);
            string filePath = GetDtmUiAssemblyPath(objectLoadingInfo);

            // The UI path lookup returns an empty string instead of throwing, so the missing file
            // is reported here.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new FileNotFoundException("DTM UI assembly file could not be found.");
            }

            DynamicClassReference assemblyInfo = objectLoadingInfo.DtmObjectRef;
            string fullClassName = assemblyInfo.ClassName;
            IDtmUiFunction dynamicDtmInterfaceObject = CreateCynorixObject<IDtmUiFunction>(filePath, fullClassName);
            // Always setup the DtmRootPath with the search path the DTM UI has been load from
            objectLoadingInfo.DtmRootPath = Path.GetDirectoryName(filePath);

            if (dynamicDtmInterfaceObject == null)
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmUiCouldNotBeLoadedBasedOnSpecifiedInfo, filePath, fullClassName));
            }

            IInvokeJobHandler jobHandler = CreateJobHandler();
            InfrastructureService infrastructureService = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);
            // UI functions are wrapped by interface-specific interactors rather than through
            // InteractorFactory.
            IDtmUiFunction dynamicInterfaceInteractor = CreateDtmUiFunctionInteractor(dynamicDtmInterfaceObject, infrastructureService);

            if (_loggingService.IsLoggingEnabled)
            {
                _loggingService.LogLoadDtmUi(((InteractorBase)dynamicInterfaceInteractor).InteractorId,
                    assemblyInfo.AssemblyInfo.Name, fullClassName);
            }

            return dynamicInterfaceInteractor;
        }

        /// <inheritdoc />
        IStaticFunction IInteractionManager.LoadStaticFunction(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }

            ProbingRootPath(objectLoadingInfo);
            string filePath = GetAssemblyPath(objectLoadingInfo);
            DynamicClassReference assemblyInfo = objectLoadingInfo.DtmObjectRef;
            string fullClassName = assemblyInfo.ClassName;
            IStaticFunction dynamicStaticFunctionObject = CreateCynorixObject<IStaticFunction>(filePath, fullClassName);
            // Always setup the DtmRootPath with the search path the DTM has been load from
            objectLoadingInfo.DtmRootPath = Path.GetDirectoryName(filePath);

            if (dynamicStaticFunctionObject == null)
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo, filePath, fullClassName));
            }

            IInvokeJobHandler jobHandler = CreateJobHandler();
            InfrastructureService infrastructureService = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);

            InteractorBase interactor = InteractorFactory.CreateInteractor(dynamicStaticFunctionObject, typeof(IStaticFunction), infrastructureService, null);

            if (_loggingService.IsLoggingEnabled)
            {
                _loggingService.LogLoadStaticFunction(interactor.InteractorId, assemblyInfo.AssemblyInfo.Name, fullClassName);
            }

            return (IStaticFunction)interactor;
        }

        /// <inheritdoc />
        public string ResolveRootPath(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }

            ProbingRootPath(objectLoadingInfo);
            // Same resolution as LoadDtm without loading the assembly; throws
            // FileNotFoundException when the file is missing.
            string rootPath = Path.GetDirectoryName(GetAssemblyPath(objectLoadingInfo));
            objectLoadingInfo.DtmRootPath = rootPath;
            return rootPath;
        }

        /// <inheritdoc />
        public string ResolveDtmUiFunctionRootPath(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }

            ProbingRootPath(objectLoadingInfo);
            string filePath = GetDtmUiAssemblyPath(objectLoadingInfo);

            if (string.IsNullOrEmpty(filePath))
            {
                throw new FileNotFoundException("DTM UI assembly file could not be found.");
            }

            string rootPath = Path.GetDirectoryName(filePath);

            // Always setup the DtmRootPath with the search path the DTM UI has been loaded from
            objectLoadingInfo.DtmRootPath = rootPath;
            return rootPath;
        }

        /// <devdoc>
        /// Load a DTM or DTM user-interface from given file and create an instance on the basis of the given class name.
        /// </devdoc>
        private static TInterface CreateCynorixObject<TInterface>(string filePath, string fullClassName) where TInterface : class
        {
            // LoadFrom loads the file in the load-from context. CreateInstance needs a public
            // parameterless constructor and returns null for an unknown class name; the "as" cast
            // returns null when the type does not implement TInterface.
            Assembly assembly = Assembly.LoadFrom(filePath);
            return assembly.CreateInstance(fullClassName) as TInterface;
        }

        /// <summary>
        /// Returns the file path for the DTM assembly based on the given information in <paramref name="objectLoadingInfo"/>.
        /// </summary>
        /// <param name="objectLoadingInfo">Information about the dynamic DTM</param>
        /// <returns>The file path for the provided <paramref name="objectLoadingInfo"/> information</returns>
        internal static string GetAssemblyPath(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }

            // Throws FileNotFoundException, carrying the resolved path, when the file does not
            // exist.
            string filePath = FixFileExtension(GetLocalPathFromAssembly(objectLoadingInfo), objectLoadingInfo.DtmObjectRef.AssemblyInfo.Name);

            if (!File.Exists(filePath))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("DTM assembly file not found:");
                sb.AppendLine(filePath);

                throw new FileNotFoundException(sb.ToString(), filePath);
            }

            return filePath;
        }

        /// <summary>
        /// Returns the file path for the DTM-UI assembly based on the given information in <paramref name="objectLoadingInfo"/>.
        /// </summary>
        /// <param name="objectLoadingInfo">Information about the dynamic UI</param>
        /// <returns>The file path for the provided DTM-UI information</returns>
        internal static string GetDtmUiAssemblyPath(DtmObjectLoadingInfo objectLoadingInfo)
        {
            if (objectLoadingInfo == null)
            {
                throw new ArgumentNullException(nameof(objectLoadingInfo));
            }

            // Probing order: <localPath>\<name>.dll first, then
            // <localPath>\UserInterfaces\<name>.dll. Returns string.Empty rather than throwing
            // when neither exists, so callers must check.
            string localPath = GetLocalPathFromAssembly(objectLoadingInfo);
            string assemblyName = objectLoadingInfo.DtmObjectRef.AssemblyInfo.Name;
            string filePath = FixFileExtension(localPath, assemblyName);

            if (File.Exists(filePath))
            {
                return filePath;
            }

            // Avoids probing UserInterfaces\UserInterfaces. EndsWith here is case-sensitive, so a
            // differently cased folder name still gets the subfolder appended.
            if (localPath.EndsWith(UserInterfacesFolderName))
            {
                return string.Empty;
            }

            localPath = Path.Combine(localPath, UserInterfacesFolderName);

            string uiFilePath = FixFileExtension(localPath, assemblyName);

            if (!File.Exists(uiFilePath))
            {
                return string.Empty;
            }

            return uiFilePath;
        }

        /// <summary>
        /// An absolute file URI wins and the root path is ignored. A relative one is joined to the
        /// root, e.g. root C:\DTMs\Vendor with "bin" gives C:\DTMs\Vendor\bin. With no URI the root
        /// itself is used.
        /// </summary>
        private static string GetLocalPathFromAssembly(DtmObjectLoadingInfo objectLoadingInfo)
        {
            Uri assemblyUri = objectLoadingInfo.DtmObjectRef.AssemblyInfo.Path;
            string rootPath = objectLoadingInfo.DtmRootPath;

            if (assemblyUri == null)
            {
                return rootPath;
            }

            // Only file URIs are loadable; http or similar absolute URIs are rejected.
            if (assemblyUri.IsAbsoluteUri && !assemblyUri.IsFile)
            {
                throw new InteractionManagerException(InteractionManagerResource.InteractionManagerExceptionAssemblyUriIsNotFileType);
            }

            if (!assemblyUri.IsAbsoluteUri && string.IsNullOrEmpty(rootPath))
            {
                throw new ArgumentException(InteractionManagerResource.AssemblyInfoContainsRelativePathWithoutRoot, nameof(objectLoadingInfo));
            }

            if (!assemblyUri.IsAbsoluteUri)
            {
                // Relative URLs are resolved against the DTM root path, absolute ones are file: URLs
                return Path.Combine(rootPath, assemblyUri.OriginalString);
            }

            return assemblyUri.LocalPath;
        }

        /// <summary>
        /// If <see cref="DtmObjectLoadingInfo.DtmRootPath"/> is empty or relative, the DTM is searched below the common program files folder.
        /// If <see cref="TargetPlatform.Bit64"/> is requested the CommonProgramFiles folder is used, otherwise on a 64bit OS the 32bit
        /// CommonProgramFilesX86 folder.
        /// </summary>
        private static void ProbingRootPath(DtmObjectLoadingInfo objectLoadingInfo)
        {
            // Rewrites DtmRootPath in place. A rooted path is kept. Otherwise the path is placed
            // below <common program files>\CYNORIX\DTMs, e.g. "Vendor\Dtm" on a 64-bit OS with a
            // 32-bit DTM becomes <CommonProgramFilesX86>\CYNORIX\DTMs\Vendor\Dtm, and an empty
            // path becomes just the DTMs folder.
            string rootPath = objectLoadingInfo.DtmRootPath;

            if (!string.IsNullOrEmpty(rootPath) && Path.IsPathRooted(rootPath))
            {
                // Nothing to do
                return;
            }

            bool isDtm64Only = objectLoadingInfo.DtmObjectRef.AssemblyInfo.SupportedTargetPlatform == TargetPlatform.Bit64;

            // A 64-bit-only DTM cannot be placed in a 32-bit process, so this fails before any
            // path is computed.
            if (isDtm64Only && !SystemHelper.Is64BitProcess)
            {
                throw new InteractionManagerException("Cannot evaluate the DTM Path because the dtm is 64bit only, but this is not a 64 bit process.");
            }

            string commonDirPath;
            if (isDtm64Only)
            {
                // Dtm on its own is 64 bit only, so use the CommonProgramFiles folder.
                commonDirPath = SystemHelper.GetFolderPath(SystemHelper.SpecialFolder.CommonProgramFiles);
            }
            else
            {
                // Dtm is 32 bit so use the 32 bit common program files folder.
                commonDirPath = SystemHelper.GetFolderPath(SystemHelper.Is64BitOs
                    ? SystemHelper.SpecialFolder.CommonProgramFilesX86
                    : SystemHelper.SpecialFolder.CommonProgramFiles
                );
            }

            commonDirPath = Path.Combine(commonDirPath, @"CYNORIX\DTMs");
            string searchPath = commonDirPath;

            if (!string.IsNullOrEmpty(rootPath))
            {
                searchPath = Path.Combine(searchPath, rootPath);
            }

            objectLoadingInfo.DtmRootPath = searchPath;
        }

        /// <summary>
        /// Appends ".dll" unless the extension already is ".dll" in any case. "Foo" gives
        /// "Foo.dll", "Foo.DLL" stays, and "Foo.exe" becomes "Foo.exe.dll".
        /// </summary>
        private static string FixFileExtension(string localPath, string assemblyName)
        {
            string file = Path.Combine(localPath, assemblyName);

            // Currently we are comparing case insensitiv. This is something that should not happen in
            // some case sensitiv situations (e.g. X-Windows). If the DTM exists with different case
            // (e.g. .Dll instead of .dll), then this DTM simply will be not found, but it should also be
            // intended for this situation.
            if (string.Compare(Path.GetExtension(file), ".dll", StringComparison.OrdinalIgnoreCase) != 0)
            {
                file += ".dll";
            }

            return file;
        }

        /// <summary>
        /// Creates the <see cref="IDtmUiFunction"/> based on the DTM UI info object. This will be an interactor object of it.
        /// </summary>
        /// <param name="dtmUiFunction">The ui function object that shall be wrapped by an interactor. The passed <see cref="IDtmUiFunction"/> type is not always the whole type that is needed.</param>
        /// <param name="infrastructureService">The <see cref="IInfrastructureService"/> that should be added to the interactor object.</param>
        /// <returns>The DTM UI interactor.</returns>
        /// <remarks>Each DtmUiXXX interactor needs access to service routines (available by the <see cref="IInfrastructureService"/>) and the uiFunction.
        /// As of the CYNORIX2.0 documentation, a dtmUi shall return a IDtmUiFunction. So we send back an interactor that handles the implemented interfaces (derived from IDtmUiFunction) of this parameter.
        /// The DTM_UI then shall be inherited with ModalUserInterface, NonModalUserInterface, ControlUserInterface.</remarks>
        [SuppressMessage("Microsoft.Qualification", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "dtm", Justification = "Name has been already used for function parameter.")]
        private static IDtmUiFunction CreateDtmUiFunctionInteractor(IDtmUiFunction dtmUiFunction, IInfrastructureService infrastructureService)
        {
            // Order matters: an object implementing both non-modal and modal must get the
            // dual-mode interactor, so the non-modal test comes first and checks for modal inside.
            // Testing modal first would hand such objects a modal-only interactor.
            if (dtmUiFunction is IDtmUiFunctionNonModal nonModal)
            {
                if (nonModal is IDtmUiFunctionModal)
                {
                    DtmUiFunctionDualModeInteractor dualModeInteractor = new DtmUiFunctionDualModeInteractor();
                    dualModeInteractor.Initialize(nonModal, infrastructureService, null);
                    return dualModeInteractor;
                }

                DtmUiFunctionNonModalInteractor nonModalInteractor = new DtmUiFunctionNonModalInteractor();
                nonModalInteractor.Initialize(nonModal, infrastructureService, null);
                return nonModalInteractor;
            }

            if (dtmUiFunction is IDtmUiFunctionModal modal)
            {
                DtmUiFunctionModalInteractor modalInteractor = new DtmUiFunctionModalInteractor();
                modalInteractor.Initialize(modal, infrastructureService, null);
                return modalInteractor;
            }

            if (dtmUiFunction is IDtmUiControlFunction control)
            {
                DtmUiControlFunctionInteractor controlDtmUiInteractor = new DtmUiControlFunctionInteractor();
                controlDtmUiInteractor.Initialize(control, infrastructureService, null);
                return controlDtmUiInteractor;
            }

            // The command interactor takes the uncast IDtmUiFunction. Objects matching none of
            // these tests, such as a menu function, fall through to the generic interactor.
            if (dtmUiFunction is ICommandFunction)
            {
                DtmUiCommandFunctionInteractor commandDtmUi = new DtmUiCommandFunctionInteractor();
                commandDtmUi.Initialize(dtmUiFunction, infrastructureService, null);
                return commandDtmUi;
            }

            // Handle the case when we could not decide which type to use (e.g. IDtmUiFunctionMenu is given)
            DtmUiFunctionInteractor dtmUiFunctionInteractor = new DtmUiFunctionInteractor();
            dtmUiFunctionInteractor.Initialize(dtmUiFunction, infrastructureService, null);
            return dtmUiFunctionInteractor;
        }

        /// <summary>
        /// Every load takes one reference. The shared handler is counted up for each object.
        /// OneThreadPerDtmObject creates a new handler per load, with a count of 1 after this call.
        /// </summary>
        private IInvokeJobHandler CreateJobHandler()
        {
            switch (_configuration.InvocationThreadConfiguration)
            {
                case InvocationThreadConfiguration.SharedThread:
                    // GlobalJobHandler may be null if .Dispose() has been called before.
                    if (_globalJobHandler == null)
                    {
                        throw new InvalidOperationException(InteractionManagerResource.InvalidOperationExceptionGlobalJobHandlerIsNull);
                    }
                    _globalJobHandler.IncrementReferenceCounter();
                    return _globalJobHandler;

                case InvocationThreadConfiguration.OneThreadPerDtmObject:
                    InvokeJobHandler jobHandler = new InvokeJobHandler(_jobHandlerWatchdog, true);
                    jobHandler.IncrementReferenceCounter();
                    return jobHandler;

                default:
                    throw new ArgumentException(InteractionManagerResource.ArgumentExceptionUnknownJobHandlerConfiguration);
            }
        }

        private static InteractionManagerConfiguration LoadConfiguration()
        {
            InteractionManagerConfiguration configuration = null;

            // Missing, unreadable or malformed files silently yield default settings. Exceptions
            // outside these two catches, such as UnauthorizedAccessException, still propagate.
            try
            {
                string configPath = GetConfigPath();

                if (File.Exists(configPath))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(InteractionManagerConfiguration));

                    using (FileStream reader = new FileStream(configPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        configuration = (InteractionManagerConfiguration)serializer.ReadObject(reader);
                    }
                }
            }
            catch (IOException)
            {
                // Can happen when the configuration file cannot be read
            }
            catch (SerializationException)
            {
                // Can happen when the configuration file has an invalid format
            }

            // ReadObject may also yield null, which is covered here too.
            return configuration ?? new InteractionManagerConfiguration();
        }

        private static string GetConfigPath()
        {
            Assembly interactionManagerAssembly = Assembly.GetExecutingAssembly();
            // Looks for "<assembly name>.config" next to this assembly. Without a known directory
            // the bare name is resolved against the current directory.
            string configPath = interactionManagerAssembly.GetName().Name + ".config";
            string assemblyDir = Path.GetDirectoryName(interactionManagerAssembly.Location);

            if (assemblyDir != null)
            {
                configPath = Path.Combine(assemblyDir, configPath);
            }

            return configPath;
        }
    }
}
