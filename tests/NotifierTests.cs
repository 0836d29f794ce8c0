using System.Collections.Generic;
using DraveTia.Event;
using Xunit;

namespace Qiqi.Tests
{
    public class NotifierTests
    {
        [Fact]
        public void WatchersGetSenderAndDataAndAutoRemoveOnce()
        {
            var n = new Notifier();
            var got = new List<string>();
            n.Watch("k", () => got.Add("plain"));
            n.Watch("k", a => got.Add(a.key + ":" + a.sender + ":" + a.data));
            n.Watch("k", () => got.Add("once"), true);
            n.Send("k", "me", 7);
            n.Send("k", "me");
            Assert.Equal(new[] { "once", "k:me:7", "plain", "k:me:", "plain" }, got);
        }

        [Fact]
        public void UnwatchRemovesOnlyThatHandlerAndEmptyKeysSendNothing()
        {
            var n = new Notifier();
            int a = 0, b = 0;
            System.Action ha = () => a++;
            System.Action<Notifier.Args> hb = x => b++;
            n.Watch("k", ha);
            n.Watch("k", hb);
            n.Unwatch("k", ha);
            n.Send("k", null);
            n.Unwatch("k", hb);
            n.Send("k", null);
            n.Send("other");
            Assert.Equal(0, a);
            Assert.Equal(1, b);
        }

        [Fact]
        public void WatchingTwiceKeepsOneEntry()
        {
            var n = new Notifier();
            int a = 0;
            System.Action h = () => a++;
            n.Watch("k", h, true);
            n.Watch("k", h);
            n.Send("k");
            n.Send("k");
            Assert.Equal(2, a);
        }
    }
}
