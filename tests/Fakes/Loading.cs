using System;
using System.IO;
using Cynorix.ClrExtension;
using Cynorix.Deployment;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Configuration;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// What a frame hands the interaction manager to load one of the fakes of this test assembly.
    /// </summary>
    internal static class Loading
    {
        /// <summary>
        /// The folder and file name derive from this path. For example, C:\t\A.dll gives folder
        /// C:\t and name A.dll.
        /// </summary>
        public static readonly string TestAssemblyPath = typeof(Loading).Assembly.Location;
        public static readonly string TestFolder = Path.GetDirectoryName(TestAssemblyPath);
        public static readonly string TestAssemblyName = Path.GetFileName(TestAssemblyPath);

        /// <summary>
        /// Interactors share one invocation thread unless a test picks another configuration.
        /// </summary>
        public static InteractionManager CreateManager(InvocationThreadConfiguration threads = InvocationThreadConfiguration.SharedThread)
        {
            return new InteractionManager(new InteractionManagerConfiguration { InvocationThreadConfiguration = threads });
        }

        /// <summary>Loading info of a fake class found in the DTM root folder <paramref name="rootPath"/> (the test folder by default).</summary>
        public static DtmObjectLoadingInfo Info<T>(string rootPath = null, Uri path = null, string assemblyName = null)
        {
            // The class is named by the full name of T, and the root folder defaults to the test
            // folder.
            return Info(typeof(T).FullName, rootPath ?? TestFolder, path, assemblyName);
        }

        public static DtmObjectLoadingInfo Info(string className, string rootPath, Uri path = null, string assemblyName = null)
        {
            // Path stays null unless given, and the name defaults to the test assembly file name.
            var assemblyInfo = new AssemblyInfo { Name = assemblyName ?? TestAssemblyName, Path = path };
            return new DtmObjectLoadingInfo { DtmObjectRef = new DynamicClassReference(assemblyInfo, className), DtmRootPath = rootPath };
        }
    }
}
