/*
 * Wraps an IDtmUiFunctionNonModal object and exposes the same interface, so callers use the
 * interactor in place of the wrapped object. Every property access, method call and async
 * Begin/End pair is forwarded to WrappedObject through a helper interactor that
 * InfrastructureService creates for that one access, given the member name or the bound delegate.
 * For async calls the caller gets the async call interactor itself as the IAsyncResult; the
 * matching End method recovers it with CheckAsyncResult, runs the wrapped End and disposes it.
 * Events raised by the wrapped object are relayed to this class's own events through handlers that
 * AddEventHandlers attaches and RemoveEventHandlers detaches.
 */
namespace Cynorix.InteractionManagement.Interactors
{
    internal class DtmUiFunctionNonModalInteractor : RootInteractor<Cynorix.Dtm.Ui.IDtmUiFunctionNonModal>, Cynorix.Dtm.Ui.IDtmUiFunctionNonModal
    {
        #region Properties of IDtmUiFunction

        /// <summary>
        /// Both accessors build a new property interactor on each access and pass the literal
        /// "DtmSystemGuiLabel" plus a lambda. The getter lambda reads
        /// WrappedObject.DtmSystemGuiLabel, and the setter lambda assigns it, with value passed
        /// separately as the new value. The string literal must keep matching the property name if
        /// the property is renamed.
        /// </summary>
        public string DtmSystemGuiLabel
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<string>("DtmSystemGuiLabel", () => WrappedObject.DtmSystemGuiLabel);
            }
            set
            {
                this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertySet<string>("DtmSystemGuiLabel", newValue => WrappedObject.DtmSystemGuiLabel = newValue, value);
            }
        }

        /// <summary>
        /// Uses the same forwarding pattern as DtmSystemGuiLabel, typed as
        /// Cynorix.Frame.TraceEventType, with the name "TraceLevel" passed along.
        /// </summary>
        public Cynorix.Frame.TraceEventType TraceLevel
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<Cynorix.Frame.TraceEventType>("TraceLevel", () => WrappedObject.TraceLevel);
            }
            set
            {
                this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertySet<Cynorix.Frame.TraceEventType>("TraceLevel", newValue => WrappedObject.TraceLevel = newValue, value);
            }
        }

        #endregion


        #region Properties of IDtmUiFunctionNonModal

        /// <summary>
        /// The five IDtmUiFunctionNonModal properties are getter-only here, and each reads the
        /// wrapped value through PropertyGet under its own name literal.
        /// </summary>
        public Cynorix.Dtm.Ui.UiOperationMode OperationMode
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<Cynorix.Dtm.Ui.UiOperationMode>("OperationMode", () => WrappedObject.OperationMode);
            }
        }

        public Cynorix.Dtm.Ui.ParametersSummaryState CurrentParameterSummaryState
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<Cynorix.Dtm.Ui.ParametersSummaryState>("CurrentParameterSummaryState", () => WrappedObject.CurrentParameterSummaryState);
            }
        }

        public Cynorix.Dtm.Ui.DataSource CurrentDataSource
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<Cynorix.Dtm.Ui.DataSource>("CurrentDataSource", () => WrappedObject.CurrentDataSource);
            }
        }

        /// <summary>
        /// IApplicationSpecificActions and IStandardActions, the types of CustomActions and
        /// StandardActions, are both interfaces that InteractorFactory.CreateInteractor has
        /// branches for.
        /// </summary>
        public Cynorix.Dtm.Ui.IApplicationSpecificActions CustomActions
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<Cynorix.Dtm.Ui.IApplicationSpecificActions>("CustomActions", () => WrappedObject.CustomActions);
            }
        }

        public Cynorix.Dtm.Ui.IStandardActions StandardActions
        {
            get
            {
                return this.InfrastructureService.CreatePropertyInteractor(this)
                    .PropertyGet<Cynorix.Dtm.Ui.IStandardActions>("StandardActions", () => WrappedObject.StandardActions);
            }
        }

        #endregion


        #region Methods of IDtmUiFunction

        #region Asynchronous methods

        #region BeginInit/EndInit

        /// <summary>
        /// This is the Begin half of the Init pair; the IAsyncResult it returns must be passed
        /// unchanged to EndInit.
        /// </summary>
        public System.IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, Cynorix.Dtm.TypeInfo dtmTypeInfo, Cynorix.Dtm.IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, Cynorix.Frame.IFrame frame, Cynorix.Dtm.Ui.CloseMeRequestHandler closeMeRequestCallback, System.Guid invokeId, bool showIdentificationArea, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            // Message types are loaded from dtmUiMessaging.UiMessageTypes, in the DtmUi loading
            // category and relative to dtmRootPath, before the call is forwarded. With a null
            // dtmUiMessaging this step is skipped, and null is still passed on to the wrapped
            // BeginInit.
            if (dtmUiMessaging != null)
            {
                Cynorix.InteractionManagement.Utilities.MessageTypeLoader.LoadMessageTypes(dtmUiMessaging.UiMessageTypes, Cynorix.InteractionManagement.Utilities.MessageTypeLoader.LoadingCategory.DtmUi, dtmRootPath);
            }
            // The async interactor is created with progress, callback and asyncState, and the same
            // three are given again to BeginXyzPa after the forwarded values.
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The ten type arguments give, in order, the types of dtmRootPath through
            // showIdentificationArea. They and the value list must stay in the order of
            // WrappedObject.BeginInit's parameters.
            interactor.BeginXyzPa<
                string,
                int,
                string,
                Cynorix.Dtm.TypeInfo,
                Cynorix.Dtm.IDtmUiMessaging,
                UserInfo,
                Cynorix.Frame.IFrame,
                Cynorix.Dtm.Ui.CloseMeRequestHandler,
                System.Guid,
                bool>(
                 WrappedObject.BeginInit, dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
            // The interactor itself is the IAsyncResult handed back, not the result produced by
            // the wrapped object.
            return interactor;
        }

        public void EndInit(System.IAsyncResult asyncResult)
        {
            // CheckAsyncResult maps the caller's IAsyncResult back to the interactor returned by
            // BeginInit. That interactor is disposed only after EndXyz has run the wrapped
            // EndInit.
            var interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndInit);
            interactor.Dispose();
        }
        #endregion

        #region BeginClose/EndClose

        public System.IAsyncResult BeginClose(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // No type arguments are needed, because BeginClose forwards nothing besides progress,
            // callback and asyncState.
            interactor.BeginXyzPa(WrappedObject.BeginClose, progress, callback, asyncState);
            return interactor;
        }

        public Cynorix.Dtm.Functions.FunctionResult EndClose(System.IAsyncResult asyncResult)
        {
            var interactor = CheckAsyncResult(asyncResult);
            // The FunctionResult from the wrapped EndClose is captured before Dispose and returned
            // afterwards.
            var returnValue = interactor.EndXyz(WrappedObject.EndClose);
            interactor.Dispose();
            return returnValue;
        }
        #endregion

        #endregion


        #endregion


        #region Methods of IDtmUiControlFunction

        #region Synchronous methods

        public object CreateControl()
        {
            // Synchronous calls get their own call interactor; MethodCall hands back whatever
            // WrappedObject.CreateControl returns.
            var interactor = this.InfrastructureService.CreateSynchronousCallInteractor(this);
            return interactor.MethodCall(WrappedObject.CreateControl);
        }


        public void ControlLoaded()
        {
            var interactor = this.InfrastructureService.CreateSynchronousCallInteractor(this);
            interactor.MethodCall(WrappedObject.ControlLoaded);
        }
        #endregion


        #endregion




        /// <summary>
        /// These three events are raised only from the Invoke methods below, which run when the
        /// wrapped object raises the event of the same name.
        /// </summary>
        public event Cynorix.Dtm.Ui.DataSourceChangedHandler DataSourceChanged;
        public event Cynorix.Dtm.Ui.ParametersSummaryStateChangedHandler ParametersSummaryStateChanged;
        public event Cynorix.Dtm.Ui.ServiceModeActiveChangedHandler ServiceModeActiveChanged;

        /// <summary>
        /// Subscribes the three relay methods to the wrapped object's events. RemoveEventHandlers
        /// must detach exactly the same method groups, because delegate removal matches on both
        /// method and target.
        /// </summary>
        protected override void AddEventHandlers()
        {
            WrappedObject.DataSourceChanged += InvokeDataSourceChanged;
            WrappedObject.ParametersSummaryStateChanged += InvokeParametersSummaryStateChanged;
            WrappedObject.ServiceModeActiveChanged += InvokeServiceModeActiveChanged;
        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.DataSourceChanged -= InvokeDataSourceChanged;
            WrappedObject.ParametersSummaryStateChanged -= InvokeParametersSummaryStateChanged;
            WrappedObject.ServiceModeActiveChanged -= InvokeServiceModeActiveChanged;
        }

        private void InvokeDataSourceChanged(Cynorix.Dtm.Ui.DataSource newDataSource)
        {
            // Each relay creates an event interactor and passes it three things: the event name,
            // the public event's delegate as it is at that moment (null when nobody has
            // subscribed), and the handler arguments unchanged.
            this.InfrastructureService.CreateEventInteractor(this)
                .EventInvoke("DataSourceChanged", DataSourceChanged, newDataSource);
        }

        private void InvokeParametersSummaryStateChanged(Cynorix.Dtm.Ui.ParametersSummaryState newSummaryState)
        {
            this.InfrastructureService.CreateEventInteractor(this)
                .EventInvoke("ParametersSummaryStateChanged", ParametersSummaryStateChanged, newSummaryState);
        }

        private void InvokeServiceModeActiveChanged(bool serviceModeIsActive, string descriptor)
        {
            // Two values are relayed here, the flag and the descriptor, in the order the wrapped
            // handler received them.
            this.InfrastructureService.CreateEventInteractor(this)
                .EventInvoke("ServiceModeActiveChanged", ServiceModeActiveChanged, serviceModeIsActive, descriptor);
        }
    }
}
