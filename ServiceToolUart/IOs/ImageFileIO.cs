/*
 * Resolves a path, loads the image into a frozen WPF bitmap, and stores it in a static dictionary
 * so the same path returns the same instance.
 */
using ServiceToolUart.Common.Utils;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace ServiceToolUart.IOs
{
    public class ImageFileIO
    {
        private static readonly Dictionary<string, BitmapImage> Cache = new Dictionary<string, BitmapImage>();
        public static BitmapImage GetImageSource(string filePath)
        {
            // If the file exists under the app-relative path, that path is used; otherwise the
            // argument is used as given. The chosen path is also the cache key.
            var newPath = System.IO.File.Exists(AppUtils.GetAppFilePath(filePath)) ? AppUtils.GetAppFilePath(filePath) : filePath;

            if (Cache.TryGetValue(newPath, out BitmapImage cachedImage))
            {
                return cachedImage;
            }

            var bitmapImage = new BitmapImage();
            if (System.IO.File.Exists(newPath))
            {
                bitmapImage.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.CreateOptions = BitmapCreateOptions.None;
                bitmapImage.UriSource = new System.Uri(newPath);
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            // A missing file still produces an empty bitmap, which is cached, so a file created
            // later is not loaded.
            Cache.Add(newPath, bitmapImage);
           
            return bitmapImage;
        }
    }
}
