/*
 * Tests of CynorixDatatypeHelper: cloning a FunctionInfo must copy nested groups, commands and
 * argument descriptions as new objects with equal values, and list equality must handle null
 * entries and entries of different runtime types without throwing.
 */
using Cynorix.Dtm.Functions;
using Cynorix.InteractionManagement.Tests.Fakes;
using Cynorix.InteractionManagement.Utilities;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class CynorixDatatypeHelperTests
    {
        [Fact]
        public void CloneOfAFunctionInfoCopiesItsCommandsAndGroupsDeeply()
        {
            var argument = new TestArgumentDescription { Unit = "V" };
            var command = new CommandFunction { InputArguments = new CynorixList<FunctionArgumentDescription> { argument } };
            var group = new FunctionGroup { FunctionItems = new CynorixList<FunctionItem> { command } };
            var original = new FunctionInfo { FunctionItems = new CynorixList<FunctionItem> { group } };

            // The clone is checked with IsType because it keeps the runtime type of the original.
            var clone = Assert.IsType<FunctionInfo>(CynorixDatatypeHelper.CloneCynorixDatatypeObject(original));

            var clonedGroup = Assert.IsType<FunctionGroup>(Assert.Single(clone.FunctionItems));
            var clonedCommand = Assert.IsType<CommandFunction>(Assert.Single(clonedGroup.FunctionItems));
            // The argument is a TestArgumentDescription, a derived type, so the clone must keep
            // the derived type three lists down.
            var clonedArgument = Assert.IsType<TestArgumentDescription>(Assert.Single(clonedCommand.InputArguments));
            Assert.NotSame(group, clonedGroup);
            // NotSame at the argument level shows the copy goes through every nested list rather
            // than stopping at the top.
            Assert.NotSame(argument, clonedArgument);
            Assert.Equal("V", clonedArgument.Unit);
        }

        [Fact]
        public void ListsWithANullEntryOrEntriesOfOtherTypesCompareWithoutThrowing()
        {
            // Two lists with one null entry each are equal.
            Assert.True(CynorixDatatypeHelper.CynorixDatatypeEquals(new CynorixList<FunctionItem> { null }, new CynorixList<FunctionItem> { null }));
            // A CommandFunction against a FunctionGroup gives false instead of a cast error.
            Assert.False(CynorixDatatypeHelper.CynorixDatatypeEquals(new CynorixList<FunctionItem> { new CommandFunction() }, new CynorixList<FunctionItem> { new FunctionGroup() }));
        }
    }
}
