using System.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.InteractionManagement.Tests.Fakes;
using Cynorix.InteractionManagement.Utilities;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class CynorixDatatypeHelperTests
    {
        private static MessageType Message(string name) => new MessageType { MsgType = name };

        [Fact]
        public void CynorixDataIsClonedAndOtherObjectsAreHandedOnAsTheyAre()
        {
            MessageType original = Message("request");
            object text = "text";

            object[] clones = CynorixDatatypeHelper.CloneCynorixDatatypeObjects(new[] { original, text, null });

            MessageType clone = Assert.IsType<MessageType>(clones[0]);
            Assert.NotSame(original, clone);
            Assert.Equal("request", clone.MsgType);
            Assert.Same(text, clones[1]);
            Assert.Null(clones[2]);
        }

        [Fact]
        public void CloneOfAListClonesItsItems()
        {
            var original = new CynorixList<MessageType> { Message("a"), Message("b") };

            var clone = Assert.IsType<CynorixList<MessageType>>(CynorixDatatypeHelper.CloneCynorixDatatypeObject(original));

            Assert.NotSame(original, clone);
            Assert.Equal(new[] { "a", "b" }, clone.Select(item => item.MsgType));
            Assert.NotSame(original[0], clone[0]);
        }

        [Fact]
        public void CloneOfAFunctionInfoCopiesItsCommandsAndGroupsDeeply()
        {
            var argument = new TestArgumentDescription { Unit = "V" };
            var command = new CommandFunction { InputArguments = new CynorixList<FunctionArgumentDescription> { argument } };
            var group = new FunctionGroup { FunctionItems = new CynorixList<FunctionItem> { command } };
            var original = new FunctionInfo { FunctionItems = new CynorixList<FunctionItem> { group } };

            var clone = Assert.IsType<FunctionInfo>(CynorixDatatypeHelper.CloneCynorixDatatypeObject(original));

            var clonedGroup = Assert.IsType<FunctionGroup>(Assert.Single(clone.FunctionItems));
            var clonedCommand = Assert.IsType<CommandFunction>(Assert.Single(clonedGroup.FunctionItems));
            var clonedArgument = Assert.IsType<TestArgumentDescription>(Assert.Single(clonedCommand.InputArguments));
            Assert.NotSame(group, clonedGroup);
            Assert.NotSame(argument, clonedArgument);
            Assert.Equal("V", clonedArgument.Unit);
        }

        [Fact]
        public void EqualsComparesCynorixDataByContent()
        {
            Assert.True(CynorixDatatypeHelper.CynorixDatatypeEquals(Message("a"), Message("a")));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(Message("a"), Message("b")));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(new TestData(), new DerivedTestData()));
            Assert.True(CynorixDatatypeHelper.CynorixDatatypeEquals(null, null));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(Message("a"), null));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(null, Message("a")));
        }

        [Fact]
        public void EqualsComparesListsAndArraysItemByItem()
        {
            var list = new CynorixList<MessageType> { Message("a"), Message("b") };
            Assert.True(CynorixDatatypeHelper.CynorixDatatypeEquals(list, new CynorixList<MessageType> { Message("a"), Message("b") }));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(list, new CynorixList<MessageType> { Message("a"), Message("c") }));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(list, new CynorixList<MessageType> { Message("a") }));

            Assert.True(CynorixDatatypeHelper.CynorixDatatypeEquals(new[] { Message("a") }, new[] { Message("a") }));
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(new[] { Message("a") }, new[] { Message("b") }));
        }
    }
}
