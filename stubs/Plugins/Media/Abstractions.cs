// Stand-in for Plugin.Media.Abstractions: the media interface, the picked file and the picker options.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
    }

    /// <summary>
    /// A photo on the phone; each GetStream reads the file anew.
    /// </summary>
    public class MediaFile : IDisposable
    {
        private readonly string _path;

        public MediaFile(string path)
        {
            _path = path;
        }

        public Stream GetStream()
        {
            return new MemoryStream(File.ReadAllBytes(_path));
        }

        public void Dispose()
        {
        }
    }

    public enum PhotoSize
    {
        Medium
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class StoreCameraMediaOptions
    {
        public bool SaveToAlbum { get; set; }
    }
}
