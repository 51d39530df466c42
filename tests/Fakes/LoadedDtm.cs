using System;
using Cynorix.Dtm;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    internal static class LoadedDtm
    {
        /// <summary>
        /// Loads a <see cref="FakeDtm"/> the way a frame does, on a new manager, hands the test its interactor and the fake behind it,
        /// then releases the DTM and disposes the manager, also when the test fails.
        /// </summary>
        public static void Run(Action<IDtm, FakeDtm> test)
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(Loading.Info<FakeDtm>());
                try
                {
                    // The fake comes from FakeDtm.LastCreated, read right after LoadDtm. It is the
                    // one this load made only if no other load runs in between.
                    test(dtm, FakeDtm.LastCreated);
                }
                finally
                {
                    ((IDisposable)dtm).Dispose();
                }
            }
        }
    }
}
