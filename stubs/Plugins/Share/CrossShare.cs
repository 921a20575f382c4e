// Stand-in for Plugin.Share: the share sheet shows what is shared as a device event.
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareImplementation();
    }

    class ShareImplementation : IShare
    {
        public Task<bool> Share(ShareMessage message, ShareOptions options = null)
        {
            StandIn.Phone.AddEvent("shared " + message.Title + ": " + message.Text);
            return Task.FromResult(true);
        }
    }
}
