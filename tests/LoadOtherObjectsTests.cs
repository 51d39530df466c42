/*
 * Covers the objects the manager loads besides DTMs: info builders, user interfaces and static
 * functions. Each comes back wrapped in an interactor that forwards calls to the object behind it,
 * including Begin/End asynchronous pairs, and that object is disposed or released through the
 * interactor. The interactor type for a user interface follows the interfaces of the class that is
 * loaded. Root path resolution is checked as well: a user interface is also looked for in a
 * UserInterfaces subfolder of the root, and an absolute file URI wins over the root path given.
 */
using System;
using System.IO;
using System.Threading;
using Cynorix.ClrExtension;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Cynorix.Frame;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class LoadOtherObjectsTests
    {
        [Fact]
        public void InfoBuilderAnswersThroughItsInteractorAndIsDisposedWithIt()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtmInfoBuilder builder = ((IInteractionManager)manager).LoadDtmInfoBuilder(Loading.Info<FakeDtmInfoBuilder>());
                // LastCreated is read right after loading, before any other load can replace it.
                FakeDtmInfoBuilder fake = FakeDtmInfoBuilder.LastCreated;
                try
                {
                    Assert.IsType<DtmInfoBuilderInteractor>(builder);
                    builder.Init(Loading.TestFolder, "init data", null);
                    Assert.Equal(Loading.TestFolder, fake.RootPath);
                    Assert.Same(fake.DtmInfo, builder.GetDtmInfo());

                    var deviceTypeId = Guid.NewGuid();
                    Assert.Single(builder.GetDeviceIdentInfo(deviceTypeId, new BusCategory()));
                    Assert.Equal(deviceTypeId, fake.DeviceTypeId);

                    IStaticFunctionInformation staticFunctions = builder.StaticFunctions;
                    Assert.IsType<StaticFunctionInformationInteractor>(staticFunctions);
                    Assert.Same(fake.StaticFunctionInfo, staticFunctions.GetStaticFunctions(new TypeInfo()));

                    var completed = new ManualResetEvent(false);
                    // The callback sets the event, so the test waits up to five seconds for the
                    // asynchronous call to finish before EndGetSupportedTypes collects its result.
                    IAsyncResult asyncResult = builder.BeginGetSupportedTypes(null, result => completed.Set(), null);
                    Assert.True(completed.WaitOne(5000));
                    Assert.Equal(2, builder.EndGetSupportedTypes(asyncResult).Count);
                }
                finally
                {
                    builder.Dispose();
                }
                // Disposing the interactor must also dispose the builder behind it.
                Assert.True(fake.Disposed);
            }
        }

        [Theory]
        [InlineData(typeof(FakeUi), "DtmUiFunctionInteractor", typeof(IDtmUiFunction))]
        [InlineData(typeof(FakeControlUi), "DtmUiControlFunctionInteractor", typeof(IDtmUiControlFunction))]
        [InlineData(typeof(FakeModalUi), "DtmUiFunctionModalInteractor", typeof(IDtmUiFunctionModal))]
        [InlineData(typeof(FakeNonModalUi), "DtmUiFunctionNonModalInteractor", typeof(IDtmUiFunctionNonModal))]
        [InlineData(typeof(FakeDualModeUi), "DtmUiFunctionDualModeInteractor", typeof(IDtmUiFunctionDualMode))]
        [InlineData(typeof(FakeCommandUi), "DtmUiCommandFunctionInteractor", typeof(ICommandFunction))]
        public void UiInteractorFollowsTheKindOfTheUi(Type uiType, string interactorName, Type kind)
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                // Each row loads a different class from the test folder; the interactor's class
                // name and the interface it offers must match the kind of user interface that
                // class implements.
                IDtmUiFunction ui = ((IInteractionManager)manager).LoadDtmUiFunction(Loading.Info(uiType.FullName, Loading.TestFolder));
                try
                {
                    Assert.Equal(interactorName, ui.GetType().Name);
                    Assert.IsAssignableFrom(kind, ui);
                    ui.DtmSystemGuiLabel = "Parameters";
                    Assert.Equal("Parameters", ui.DtmSystemGuiLabel);
                }
                finally
                {
                    Calls.Release(ui);
                }
            }
        }

        [Fact]
        public void UiInTheUserInterfacesFolderIsFoundAndThatFolderBecomesItsRoot()
        {
            using (var root = new TempFolder())
            using (InteractionManager manager = Loading.CreateManager())
            {
                // A copy of the test assembly is placed only in the UserInterfaces subfolder, so
                // the root itself holds no assembly and resolution has to look into the subfolder.
                string uiFolder = root.CreateSubfolder("UserInterfaces");
                File.Copy(Loading.TestAssemblyPath, Path.Combine(uiFolder, Loading.TestAssemblyName));

                DtmObjectLoadingInfo info = Loading.Info<FakeModalUi>(root.Path);
                // ResolveDtmUiFunctionRootPath both returns the subfolder and writes it into
                // info.DtmRootPath.
                Assert.Equal(uiFolder, manager.ResolveDtmUiFunctionRootPath(info));
                Assert.Equal(uiFolder, info.DtmRootPath);

                // The root is set back to the parent folder, so LoadDtmUiFunction has to find the
                // subfolder on its own and write it into DtmRootPath again.
                info.DtmRootPath = root.Path;
                IDtmUiFunction ui = ((IInteractionManager)manager).LoadDtmUiFunction(info);
                try
                {
                    Assert.IsAssignableFrom<IDtmUiFunctionModal>(ui);
                    Assert.Equal(uiFolder, info.DtmRootPath);
                }
                finally
                {
                    Calls.Release(ui);
                }
            }
        }

        [Fact]
        public void UiThatIsNowhereIsAnError()
        {
            using (var root = new TempFolder())
            using (InteractionManager manager = Loading.CreateManager())
            {
                // With no assembly in the root and no UserInterfaces subfolder, both resolving and
                // loading throw FileNotFoundException.
                Assert.Throws<FileNotFoundException>(() => manager.ResolveDtmUiFunctionRootPath(Loading.Info<FakeUi>(root.Path)));
                Assert.Throws<FileNotFoundException>(() => ((IInteractionManager)manager).LoadDtmUiFunction(Loading.Info<FakeUi>(root.Path)));
            }
        }

        [Fact]
        public void StaticFunctionIsInitializedExecutedAndReleasedThroughItsInteractor()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IStaticFunction function = ((IInteractionManager)manager).LoadStaticFunction(Loading.Info<FakeStaticFunction>());
                FakeStaticFunction fake = FakeStaticFunction.LastCreated;
                try
                {
                    Assert.IsType<StaticFunctionInteractor>(function);
                    var tag = Guid.NewGuid();
                    function.Init(tag, Loading.TestFolder, null, TraceEventType.Error);
                    Assert.Equal(tag, fake.Tag);

                    var executed = new ManualResetEvent(false);
                    // Function id 7 goes through BeginExecute and is recorded on the function;
                    // EndExecute must return the very result object the function produced.
                    IAsyncResult execution = function.BeginExecute(7, new CynorixList<FunctionArgument>(), null, result => executed.Set(), null);
                    Assert.True(executed.WaitOne(5000));
                    Assert.Same(fake.Result, function.EndExecute(execution));
                    Assert.Equal(7, fake.ExecutedFunctionId);

                    var released = new ManualResetEvent(false);
                    // Release is asynchronous too, and the function's Released flag is checked
                    // only after EndRelease.
                    IAsyncResult release = function.BeginRelease(null, result => released.Set(), null);
                    Assert.True(released.WaitOne(5000));
                    function.EndRelease(release);
                    Assert.True(fake.Released);
                }
                finally
                {
                    Calls.Release(function);
                }
            }
        }

        [Fact]
        public void ResolveRootPathReturnsAndSetsTheFolderOfTheAssembly()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                // The root path is the temp folder, but the URI is an absolute file URI of the
                // test folder; the URI wins, and the resolved folder equals TestFolder, without
                // the trailing separator that was added for the URI.
                DtmObjectLoadingInfo absolute = Loading.Info<FakeDtm>(Path.GetTempPath(), new Uri(Loading.TestFolder + Path.DirectorySeparatorChar));
                Assert.Equal(Loading.TestFolder, manager.ResolveRootPath(absolute));
                Assert.Equal(Loading.TestFolder, absolute.DtmRootPath);
            }
        }
    }
}
