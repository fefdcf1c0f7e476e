/*
 * Two listeners on ports 9130 and 9131 each send to the other's port. While paused, a listener
 * holds back incoming messages but can still send. After resume, the held messages come through
 * first.
 */
using Xunit;

namespace UniExp.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void PausedNetworkHoldsBackMessagesButStillSends()
        {
            using (Listener Receiver = new Listener(9130))
            using (Listener Other = new Listener(9131))
            {
                // The server ports are crossed so each listener's sends reach the other.
                Other.netw.Config.ServerPort = 9130;
                Receiver.netw.Config.ServerPort = 9131;

                Receiver.netw.Pause();
                Other.netw.SendMessage("while paused");
                // WaitFor gives null when nothing matching arrives within the time given in
                // milliseconds.
                Assert.Null(Receiver.WaitFor("while paused", 500));
                Receiver.netw.SendMessage("sent while paused");
                Assert.NotNull(Other.WaitFor("sent while paused"));

                Receiver.netw.Resume();
                Other.netw.SendMessage("after resume");
                // An empty pattern matches any message, so the first one after resume must be the
                // one held back.
                Assert.Equal("while paused", Receiver.WaitFor("", 2000));
                Assert.NotNull(Receiver.WaitFor("after resume"));
            }
        }
    }
}
