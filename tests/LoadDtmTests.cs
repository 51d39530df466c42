/*
 * Exercises IInteractionManager.LoadDtm. A loaded DTM comes back as a DtmInteractor whose calls,
 * property sets and sub-objects reach the DTM object behind it, and exceptions the DTM throws
 * reach the caller unchanged. Loading information the manager cannot resolve is refused, with a
 * separate exception type for each failure. The tests also check how the assembly folder is built
 * from a root plus a relative path, and that a released DTM no longer runs or keeps event
 * handlers.
 */
using System;
using System.IO;
using Cynorix.ClrExtension;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class LoadDtmTests
    {
        [Fact]
        public void LoadedDtmAnswersThroughItsInteractors()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                fake.OnlineOperations = new FakeOnlineOperation();
                fake.RoleAccess = new FakeRoleAccess();
                Guid tag = Guid.NewGuid();

                Assert.IsType<DtmInteractor>(dtm);
                dtm.Init(Loading.TestFolder, "init data", tag, new UserInfo(), null);
                Assert.Equal(Loading.TestFolder, fake.RootPath);
                Assert.Equal(tag, dtm.DtmSystemTag);
                dtm.DtmSystemGuiLabel = "Renamed device";
                Assert.Equal("Renamed device", fake.DtmSystemGuiLabel);
                dtm.Run();
                Assert.Equal(1, fake.RunCount);

                IOnlineOperation operations = Assert.IsType<OnlineOperationInteractor>(dtm.OnlineOperations);
                // Reading OnlineOperations again must give the same interactor; the same holds for
                // role access below when it is asked for with the same Guid.
                Assert.Same(operations, dtm.OnlineOperations);
                IDtmRoleAccess roleAccess = Assert.IsType<DtmRoleAccessInteractor>(dtm.GetDtmRoleAccess(Guid.Empty));
                Assert.Same(roleAccess, dtm.GetDtmRoleAccess(Guid.Empty));
            });
        }

        [Theory]
        [InlineData("no info", typeof(ArgumentNullException))]
        [InlineData("missing file", typeof(FileNotFoundException))]
        [InlineData("http URI", typeof(InteractionManagerException))]
        [InlineData("unknown class", typeof(InvalidOperationException))]
        public void LoadDtmRefusesWhatItCannotLoad(string failure, Type expected)
        {
            // Each failure label picks its loading information: null, an assembly name that is not
            // in the test folder, an http URI instead of a file URI, or a class name that the test
            // assembly does not contain.
            DtmObjectLoadingInfo info =
                failure == "no info" ? null :
                failure == "missing file" ? Loading.Info<FakeDtm>(assemblyName: "NoSuchDtm.dll") :
                failure == "http URI" ? Loading.Info<FakeDtm>(path: new Uri("http://example.com/dtms/")) :
                Loading.Info("Cynorix.NoSuchDtm", Loading.TestFolder);

            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm dtm = null;
                Exception error = Record.Exception(() => dtm = ((IInteractionManager)manager).LoadDtm(info));
                (dtm as IDisposable)?.Dispose();
                Assert.IsType(expected, error);
            }
        }

        /// <summary>
        /// LoadDtm first probes an empty root below the common program files folder (on Windows only), so a relative path
        /// with no root is met only in a log sink's assembly info.
        /// </summary>
        [Fact]
        public void RelativePathWithoutRootIsRefused()
        {
            LogSinkInfo sink = TestLogSink.Info("relative");
            // The relative URI replaces the absolute folder URI that Info builds, and constructing
            // the manager with this sink must throw.
            sink.AssemblyInfo.Path = new Uri("net48", UriKind.Relative);

            Assert.Throws<ArgumentException>(() => new InteractionManager(TestLogSink.Configure(LogLevel.Full, sink)).Dispose());
        }

        /// <summary>
        /// The absolute file URI is resolved as in <see cref="LoadOtherObjectsTests.ResolveRootPathReturnsAndSetsTheFolderOfTheAssembly"/>.
        /// </summary>
        [Fact]
        public void LoadDtmFindsTheAssemblyFromRootAndRelativePath()
        {
            // The test folder is split into its parent, used as the root, and its last name, used
            // as a relative URI; loading must join the two back together and write the joined
            // folder into DtmRootPath.
            DtmObjectLoadingInfo info = Loading.Info<FakeDtm>(Path.GetDirectoryName(Loading.TestFolder),
                new Uri(Path.GetFileName(Loading.TestFolder), UriKind.Relative), Path.GetFileNameWithoutExtension(Loading.TestAssemblyName));
            // Clearing LastCreated first means the NotNull below proves that this load created a
            // DTM.
            FakeDtm.LastCreated = null;

            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(info);
                try
                {
                    Assert.NotNull(FakeDtm.LastCreated);
                    Assert.Equal(Loading.TestFolder, info.DtmRootPath);
                }
                finally
                {
                    ((IDisposable)dtm).Dispose();
                }
            }
        }

        [Fact]
        public void ErrorOfASynchronousDtmCallReachesTheCaller()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                // Disabling communication that was never enabled throws inside the DTM; the caller
                // must get that exception type and its message.
                InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => dtm.DisableCommunication());
                Assert.Equal("Communication is not enabled.", error.Message);

                fake.Fault = new NotSupportedException("No active type.");
                // Assert.Same shows that the exception object itself reaches the caller, not a
                // wrapper around it.
                Assert.Same(fake.Fault, Assert.Throws<NotSupportedException>(() => dtm.ActiveType));
            });
        }

        [Fact]
        public void DataAndNullCrossTheBoundaryUnwrapped()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var user = new UserInfo();
                var activeType = new TypeInfo();
                fake.ActiveType = activeType;

                dtm.Init(Loading.TestFolder, null, Guid.Empty, user, null);

                // Plain data such as UserInfo and TypeInfo pass through as the same instances, and
                // null stays null instead of becoming an interactor.
                Assert.Same(user, fake.User);
                Assert.Null(fake.Frame);
                Assert.Same(activeType, dtm.ActiveType);
                Assert.Null(dtm.OnlineOperations);
            });
        }

        [Fact]
        public void ReleasedDtmIsNoLongerReachable()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                Assert.True(fake.HasEventHandlers);
                ((IDisposable)dtm).Dispose();

                // Dispose removes the interactor's handlers from the DTM, and a call made after it
                // throws InvalidOperationException without reaching the DTM, so RunCount stays
                // zero.
                Assert.False(fake.HasEventHandlers);
                Assert.Throws<InvalidOperationException>(() => dtm.Run());
                Assert.Equal(0, fake.RunCount);
            });
        }
    }
}
