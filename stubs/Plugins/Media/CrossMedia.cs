// Stand-in for Plugin.Media (CrossMedia): the gallery and camera hand back the file the user put on the phone.
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    class MediaImplementation : IMedia
    {
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default)
        {
            return Task.FromResult(TakeUserPhoto());
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default)
        {
            return Task.FromResult(TakeUserPhoto());
        }

        /// <summary>
        /// The file the user put on the phone, or null (the picker was cancelled) when there is none.
        /// </summary>
        static MediaFile TakeUserPhoto()
        {
            string path = StandIn.Phone.PhotoPath;
            return string.IsNullOrEmpty(path) ? null : new MediaFile(path);
        }
    }
}
