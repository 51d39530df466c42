/*
 * Round-trips logging parameter infos: Write serializes one through WriteTo into a byte array, and
 * Read rebuilds it with ParameterInfoFactory.CreateParameterInfoFromStream. The cases cover a base
 * value, which comes back as text with its type name, and a byte array, which comes back as bytes.
 * Cynorix data types are copied at Create and survive the round trip, an interactor is logged as
 * its id, null maps to the shared null info, and a damaged header byte is refused.
 */
using System.IO;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.InteractionManagement.Logging.ParameterInfos;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class ParameterInfoTests
    {
        private static byte[] Write(IParameterInfo parameterInfo)
        {
            using (var stream = new MemoryStream())
            {
                parameterInfo.WriteTo(stream);
                // ToArray copies the written bytes out, so the returned array stays valid after
                // the stream is disposed.
                return stream.ToArray();
            }
        }

        private static IParameterInfo Read(byte[] data)
        {
            return ParameterInfoFactory.CreateParameterInfoFromStream(new MemoryStream(data));
        }

        [Fact]
        public void BaseTypeIsReadBackAsTextAndByteArrayAsBytes()
        {
            // The int 42 reads back as the string "42" with type name "System.Int32", not as a
            // boxed int.
            IParameterInfo number = Read(Write(ParameterInfoFactory.Create(42)));
            Assert.Equal("42", number.Parameter);
            Assert.Equal("System.Int32", number.ParameterType);
            Assert.False(number.IsNull);

            IParameterInfo bytes = Read(Write(ParameterInfoFactory.Create(new byte[] { 1, 2, 3 })));
            Assert.Equal(new byte[] { 1, 2, 3 }, bytes.Parameter);
            Assert.Equal("System.Byte[]", bytes.ParameterType);
        }

        [Fact]
        public void CynorixDatatypeIsCopiedWhenLoggedAndReadBack()
        {
            var messageType = new MessageType { MsgType = "logged" };
            IParameterInfo parameterInfo = ParameterInfoFactory.Create(messageType);
            // The MessageType is changed after Create, so the "logged" value asserted next shows
            // that Create kept a copy, not the live object.
            messageType.MsgType = "changed later";

            Assert.Equal("logged", ((MessageType)parameterInfo.Parameter).MsgType);
            IParameterInfo readBack = Read(Write(parameterInfo));
            Assert.Equal("logged", Assert.IsType<MessageType>(readBack.Parameter).MsgType);
            Assert.Equal(typeof(MessageType).FullName, readBack.ParameterType);

            // A command with a derived argument description checks that nested lists and derived
            // types, with their fields, survive the round trip.
            var command = new CommandFunction { InputArguments = new CynorixList<FunctionArgumentDescription> { new TestArgumentDescription { Unit = "V" } } };
            var readCommand = Assert.IsType<CommandFunction>(Read(Write(ParameterInfoFactory.Create(command))).Parameter);
            Assert.Equal("V", Assert.IsType<TestArgumentDescription>(Assert.Single(readCommand.InputArguments)).Unit);
        }

        [Fact]
        public void InteractorIsLoggedAsItsIdAndTheTypeItWraps()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    IParameterInfo parameterInfo = ParameterInfoFactory.Create(dtm);
                    // Before writing, Parameter is the raw uint id. After reading, it becomes
                    // text, so id 7 reads back as "Interactor #7", typed as the fake DTM's full
                    // name.
                    uint interactorId = Assert.IsType<uint>(parameterInfo.Parameter);
                    IParameterInfo readBack = Read(Write(parameterInfo));
                    Assert.Equal("Interactor #" + interactorId, readBack.Parameter);
                    Assert.Equal(typeof(FakeDtm).FullName, readBack.ParameterType);
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }
        }

        [Fact]
        public void NullIsReadBackAsTheNullInfo()
        {
            IParameterInfo readBack = Read(Write(ParameterInfoFactory.Create(null)));
            Assert.True(readBack.IsNull);
            // Assert.Same requires the read-back null to be the very instance CreateNull returns.
            Assert.Same(ParameterInfoFactory.CreateNull(), readBack);
        }

        [Theory]
        [InlineData(1, 2)]
        [InlineData(0, 9)]
        public void OtherVersionOrUnknownKindIsRefused(int index, byte value)
        {
            // Each case overwrites one byte of a valid serialized string info, and both changes
            // must make reading throw InvalidDataException.
            byte[] data = Write(ParameterInfoFactory.Create("text"));
            data[index] = value;
            Assert.Throws<InvalidDataException>(() => Read(data));
        }
    }
}
