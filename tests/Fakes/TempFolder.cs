using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Cynorix.Dtm;
using Microsoft.CSharp;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// A folder of its own below the temp folder, deleted with everything in it on Dispose.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            // A fresh GUID in "N" form (32 hex digits, no dashes) per instance keeps parallel
            // tests out of each other's folders.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cim-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string CreateSubfolder(string name)
        {
            // Returns the full path; an existing subfolder of that name is reused.
            return Directory.CreateDirectory(System.IO.Path.Combine(Path, name)).FullName;
        }

        /// <summary>Compiles a new assembly with one message class into <paramref name="folder"/> and returns the message type that names it.</summary>
        public static MessageType GenerateMessageType(string folder)
        {
            // A new name per call makes each assembly a new one, never one the process already
            // loaded.
            string assemblyName = "GeneratedMessages" + Guid.NewGuid().ToString("N");
            // GenerateInMemory is false so the DLL is written into folder and can be loaded from
            // there.
            var parameters = new CompilerParameters { OutputAssembly = System.IO.Path.Combine(folder, assemblyName + ".dll"), GenerateInMemory = false };
            using (var compiler = new CSharpCodeProvider())
            {
                CompilerResults results = compiler.CompileAssemblyFromSource(parameters, "namespace Generated { public class Message { } }");
                if (results.Errors.HasErrors)
                {
                    throw new InvalidOperationException(results.Errors[0].ToString());
                }
            }
            return new MessageType { MsgType = "Generated.Message, " + assemblyName + ", Version=0.0.0.0, Culture=neutral, PublicKeyToken=null" };
        }

        public static bool IsLoaded(MessageType messageType)
        {
            // The second comma-separated part is the assembly name. "Generated.Message,
            // GeneratedMessagesX, Version=..." gives "GeneratedMessagesX". A name with no comma
            // throws here.
            string assemblyName = messageType.MsgType.Split(',')[1].Trim();
            // Compares simple names only.
            return AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.GetName().Name == assemblyName);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
                // A loaded assembly may be locked (Windows): the temp folder keeps it.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
