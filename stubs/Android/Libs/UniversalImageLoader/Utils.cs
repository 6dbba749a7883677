// Stand-in for Universal Image Loader's helpers (com.nostra13.universalimageloader.utils): stream
// copying with progress, removing an image from the memory cache, and the cache folder.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Com.Nostra13.Universalimageloader.Cache.Memory;

namespace Com.Nostra13.Universalimageloader.Utils
{
    public static class IoUtils
    {
        const int BufferSize = 32 * 1024;

        /// <summary>
        /// Told after each chunk copied; returning false stops the copy.
        /// </summary>
        public interface ICopyListener
        {
            bool OnBytesCopied(int current, int total);
        }

        /// <summary>
        /// Copies the stream, telling the listener the progress; false when the listener stopped
        /// it.
        /// </summary>
        public static bool CopyStream(Stream input, Stream output, ICopyListener listener)
        {
            int total = input.CanSeek ? (int)(input.Length - input.Position) : -1;
            int current = 0;
            byte[] bytes = new byte[BufferSize];
            if (listener != null && !listener.OnBytesCopied(current, total))
                return false;
            int count;
            while ((count = input.Read(bytes, 0, BufferSize)) > 0)
            {
                output.Write(bytes, 0, count);
                current += count;
                if (listener != null && !listener.OnBytesCopied(current, total))
                    return false;
            }
            output.Flush();
            return true;
        }

        /// <summary>
        /// Closes the stream (or anything closeable), ignoring null and any error.
        /// </summary>
        public static void CloseSilently(IDisposable closeable)
        {
            if (closeable == null)
                return;
            try
            {
                closeable.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }

    public static class MemoryCacheUtils
    {
        /// <summary>
        /// Removes every bitmap cached for the image URI.
        /// </summary>
        public static void RemoveFromCache(string imageUri, IMemoryCache memoryCache)
        {
            List<string> keysToRemove = new List<string>();
            foreach (string key in memoryCache.Keys())
            {
                if (key == imageUri || key.StartsWith(imageUri + "_"))
                    keysToRemove.Add(key);
            }
            foreach (string key in keysToRemove)
                memoryCache.Remove(key);
        }
    }

    public static class StorageUtils
    {
        /// <summary>
        /// The app's cache folder (created when missing).
        /// </summary>
        public static Java.IO.File GetCacheDirectory(Context context)
        {
            Java.IO.File cacheDir = context.CacheDir;
            if (!cacheDir.Exists())
                cacheDir.Mkdirs();
            return cacheDir;
        }
    }
}
