// Stand-in for Universal Image Loader's caches (com.nostra13.universalimageloader.cache.*): the disk
// cache contract and its file-per-image base class, the file name generator, and the memory cache
// (a dictionary of bitmaps by image URI).
using System;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using Com.Nostra13.Universalimageloader.Cache.Disc.Naming;
using Com.Nostra13.Universalimageloader.Utils;

namespace Com.Nostra13.Universalimageloader.Cache.Disc
{
    /// <summary>
    /// A disk cache of images by URI: the loader saves what it downloads and reads it back
    /// through Get.
    /// </summary>
    public interface IDiskCache
    {
        Java.IO.File Get(string imageUri);

        bool Save(string imageUri, Stream imageStream, IoUtils.ICopyListener listener);

        bool Save(string imageUri, Bitmap bitmap);

        bool Remove(string imageUri);
    }
}

namespace Com.Nostra13.Universalimageloader.Cache.Disc.Impl
{
    /// <summary>
    /// Keeps each image in its own file of the cache folder, named by the file name generator. A
    /// save goes to a ".tmp" file first and is renamed over the cache file when complete.
    /// </summary>
    public abstract class BaseDiskCache : Java.Lang.Object, IDiskCache
    {
        const string TempImagePostfix = ".tmp";

        readonly Java.IO.File cacheDir;
        readonly Java.IO.File reserveCacheDir;
        readonly IFileNameGenerator fileNameGenerator;

        protected BaseDiskCache(Java.IO.File cacheDir, Java.IO.File reserveCacheDir, IFileNameGenerator fileNameGenerator)
        {
            if (cacheDir == null)
                throw new ArgumentNullException("cacheDir");
            if (fileNameGenerator == null)
                throw new ArgumentNullException("fileNameGenerator");
            this.cacheDir = cacheDir;
            this.reserveCacheDir = reserveCacheDir;
            this.fileNameGenerator = fileNameGenerator;
            CompressFormat = Bitmap.CompressFormat.Png;
            CompressQuality = 100;
        }

        /// <summary>
        /// Format and quality Save(string, Bitmap) compresses with.
        /// </summary>
        protected Bitmap.CompressFormat CompressFormat { get; set; }

        protected int CompressQuality { get; set; }

        public virtual Java.IO.File Get(string imageUri)
        {
            return GetFile(imageUri);
        }

        public virtual bool Save(string imageUri, Stream imageStream, IoUtils.ICopyListener listener)
        {
            Java.IO.File imageFile = GetFile(imageUri);
            Java.IO.File tmpFile = new Java.IO.File(imageFile.AbsolutePath + TempImagePostfix);
            bool loaded = false;
            try
            {
                using (Stream os = System.IO.File.Create(tmpFile.AbsolutePath))
                {
                    loaded = IoUtils.CopyStream(imageStream, os, listener);
                }
            }
            finally
            {
                if (loaded && !tmpFile.RenameTo(imageFile))
                    loaded = false;
                if (!loaded)
                    tmpFile.Delete();
            }
            return loaded;
        }

        public virtual bool Save(string imageUri, Bitmap bitmap)
        {
            Java.IO.File imageFile = GetFile(imageUri);
            Java.IO.File tmpFile = new Java.IO.File(imageFile.AbsolutePath + TempImagePostfix);
            bool savedSuccessfully;
            using (Stream os = System.IO.File.Create(tmpFile.AbsolutePath))
            {
                savedSuccessfully = bitmap.Compress(CompressFormat, CompressQuality, os);
            }
            if (savedSuccessfully && !tmpFile.RenameTo(imageFile))
                savedSuccessfully = false;
            if (!savedSuccessfully)
                tmpFile.Delete();
            bitmap.Recycle();
            return savedSuccessfully;
        }

        public virtual bool Remove(string imageUri)
        {
            return GetFile(imageUri).Delete();
        }

        /// <summary>
        /// The cache file for the URI; the cache folder is created when missing, and the reserve
        /// folder is used when that fails.
        /// </summary>
        protected virtual Java.IO.File GetFile(string imageUri)
        {
            string fileName = fileNameGenerator.Generate(imageUri);
            Java.IO.File dir = cacheDir;
            if (!cacheDir.Exists() && !cacheDir.Mkdirs())
            {
                if (reserveCacheDir != null && (reserveCacheDir.Exists() || reserveCacheDir.Mkdirs()))
                    dir = reserveCacheDir;
            }
            return new Java.IO.File(dir, fileName);
        }
    }
}

namespace Com.Nostra13.Universalimageloader.Cache.Disc.Naming
{
    /// <summary>
    /// Turns an image URI into the name of its cache file.
    /// </summary>
    public interface IFileNameGenerator
    {
        string Generate(string imageUri);
    }

    /// <summary>
    /// Names a cache file by the URI's Java string hash code, which is the same in every run.
    /// </summary>
    public class HashCodeFileNameGenerator : Java.Lang.Object, IFileNameGenerator
    {
        public string Generate(string imageUri)
        {
            int hash = 0;
            foreach (char c in imageUri)
                hash = unchecked(31 * hash + c);
            return hash.ToString();
        }
    }
}

namespace Com.Nostra13.Universalimageloader.Cache.Memory
{
    /// <summary>
    /// A memory cache of decoded bitmaps by key (the image URI).
    /// </summary>
    public interface IMemoryCache
    {
        bool Put(string key, Bitmap value);

        Bitmap Get(string key);

        Bitmap Remove(string key);

        ICollection<string> Keys();
    }
}

namespace Com.Nostra13.Universalimageloader.Cache.Memory.Impl
{
    /// <summary>
    /// Keeps bitmaps in a dictionary; once more than maxCount are held, the least recently used
    /// one is dropped.
    /// </summary>
    public class LruMemoryCache : Java.Lang.Object, IMemoryCache
    {
        readonly int maxCount;
        readonly Dictionary<string, Bitmap> map = new Dictionary<string, Bitmap>();
        readonly LinkedList<string> order = new LinkedList<string>();

        public LruMemoryCache(int maxCount)
        {
            this.maxCount = maxCount;
        }

        public bool Put(string key, Bitmap value)
        {
            lock (map)
            {
                order.Remove(key);
                order.AddLast(key);
                map[key] = value;
                while (order.Count > maxCount)
                {
                    map.Remove(order.First.Value);
                    order.RemoveFirst();
                }
            }
            return true;
        }

        public Bitmap Get(string key)
        {
            lock (map)
            {
                Bitmap value;
                if (!map.TryGetValue(key, out value))
                    return null;
                order.Remove(key);
                order.AddLast(key);
                return value;
            }
        }

        public Bitmap Remove(string key)
        {
            lock (map)
            {
                Bitmap value;
                if (!map.TryGetValue(key, out value))
                    return null;
                map.Remove(key);
                order.Remove(key);
                return value;
            }
        }

        public ICollection<string> Keys()
        {
            lock (map)
            {
                return new List<string>(map.Keys);
            }
        }
    }
}
