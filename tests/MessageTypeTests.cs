/*
 * Checks which message types get loaded when a DTM's messaging is read during Init and when a UI
 * starts BeginInit. Each test generates message types into a "Messages" subfolder of a temporary
 * root. It loads a fake component through an InteractionManager and hands it FakeMessaging built
 * by MessageTypes. It then asserts through TempFolder.IsLoaded which of the generated types were
 * loaded. The component is released in finally before the manager and folder are disposed.
 */
using System;
using System.Threading;
using Cynorix.Dtm;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class MessageTypeTests
    {
        /// <summary>
        /// Builds a DtmMessageTypes with one entry per list; a null eventType or response falls
        /// back to request, so MessageTypes(x) puts x in all three lists.
        /// </summary>
        private static DtmMessageTypes MessageTypes(MessageType request, MessageType eventType = null, MessageType response = null)
        {
            return new DtmMessageTypes
            {
                RequestMessageTypes = new CynorixList<MessageType> { request },
                EventMessageTypes = new CynorixList<MessageType> { eventType ?? request },
                ResponseMessageTypes = new CynorixList<MessageType> { response ?? request }
            };
        }

        [Fact]
        public void ReadingTheMessagingOfADtmLoadsItsRequestMessageTypesFoundBelowItsRoot()
        {
            using (var root = new TempFolder())
            using (InteractionManager manager = Loading.CreateManager())
            {
                string folder = root.CreateSubfolder("Messages");
                MessageType request = TempFolder.GenerateMessageType(folder);
                MessageType response = TempFolder.GenerateMessageType(folder);
                MessageType uiRequest = TempFolder.GenerateMessageType(folder);
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    // The fake DTM's messaging is set after LoadDtm and before Init, because the
                    // assertions check what Init loaded. Here response sits only in the event and
                    // response lists, while request and uiRequest are the only request entries.
                    FakeDtm.LastCreated.DtmMessaging = new FakeMessaging(MessageTypes(request, response, response));
                    FakeDtm.LastCreated.DtmUiMessaging = new FakeMessaging(MessageTypes(uiRequest, response, response));
                    dtm.Init(root.Path, null, Guid.NewGuid(), new UserInfo(), null);

                    Assert.NotNull(dtm.DtmMessaging);
                    Assert.True(TempFolder.IsLoaded(request));
                    Assert.NotNull(dtm.DtmUiMessaging);
                    Assert.True(TempFolder.IsLoaded(uiRequest));
                    // response is expected to stay unloaded, so for DTM messaging only the request
                    // lists are expected to count.
                    Assert.False(TempFolder.IsLoaded(response));
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }
        }

        [Theory]
        [InlineData(typeof(FakeControlUi))]
        [InlineData(typeof(FakeModalUi))]
        [InlineData(typeof(FakeNonModalUi))]
        public void BeginInitOfAUiLoadsItsEventAndResponseMessageTypes(Type uiType)
        {
            using (var root = new TempFolder())
            using (InteractionManager manager = Loading.CreateManager())
            {
                string folder = root.CreateSubfolder("Messages");
                MessageType request = TempFolder.GenerateMessageType(folder);
                MessageType eventType = TempFolder.GenerateMessageType(folder);
                MessageType response = TempFolder.GenerateMessageType(folder);
                // The theory repeats this for three kinds of UI, each loaded by its type's full
                // name from Loading.TestFolder.
                IDtmUiFunction ui = ((IInteractionManager)manager).LoadDtmUiFunction(Loading.Info(uiType.FullName, Loading.TestFolder));
                try
                {
                    var completed = new ManualResetEvent(false);
                    // The completion callback signals completed, and EndInit is called only after
                    // that signal.
                    IAsyncResult asyncResult = ui.BeginInit(root.Path, 1, null, new TypeInfo(), new FakeMessaging(MessageTypes(request, eventType, response)),
                        new UserInfo(), null, null, Guid.NewGuid(), false, null, result => completed.Set(), null);
                    // The five-second bound makes a hung BeginInit fail the test instead of
                    // blocking the run.
                    Assert.True(completed.WaitOne(5000));
                    ui.EndInit(asyncResult);

                    Assert.True(TempFolder.IsLoaded(eventType));
                    Assert.True(TempFolder.IsLoaded(response));
                    // This mirrors the DTM case: for a UI the event and response types are
                    // expected to load, and the request type is not.
                    Assert.False(TempFolder.IsLoaded(request));
                }
                finally
                {
                    Calls.Release(ui);
                }
            }
        }
    }
}
