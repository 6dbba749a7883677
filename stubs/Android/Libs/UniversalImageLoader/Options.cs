// Stand-in for Universal Image Loader's settings (com.nostra13.universalimageloader.core and
// .core.assist): display options, the loader configuration, the default file name generator, the
// scale type and the reason a load failed.
using System;
using Android.Content;
using Android.Graphics;
using Com.Nostra13.Universalimageloader.Cache.Disc;
using Com.Nostra13.Universalimageloader.Cache.Disc.Naming;
using Com.Nostra13.Universalimageloader.Cache.Memory;
using Com.Nostra13.Universalimageloader.Cache.Memory.Impl;

namespace Com.Nostra13.Universalimageloader.Core
{
    /// <summary>
    /// How one image is shown: the placeholder drawables and whether it is kept in the memory and
    /// disk caches.
    /// </summary>
    public sealed class DisplayImageOptions : Java.Lang.Object
    {
        internal int imageResOnLoading;
        internal int imageResForEmptyUri;
        internal int imageResOnFail;
        internal bool cacheInMemory;
        internal bool cacheOnDisk;
        internal bool considerExifParams;
        internal Bitmap.Config bitmapConfig;
        internal Assist.ImageScaleType imageScaleType = Assist.ImageScaleType.InSamplePowerOf2;

        DisplayImageOptions()
        {
        }

        public class Builder : Java.Lang.Object
        {
            readonly DisplayImageOptions options = new DisplayImageOptions();

            public Builder ShowImageOnLoading(int imageRes)
            {
                options.imageResOnLoading = imageRes;
                return this;
            }

            public Builder ShowImageForEmptyUri(int imageRes)
            {
                options.imageResForEmptyUri = imageRes;
                return this;
            }

            public Builder ShowImageOnFail(int imageRes)
            {
                options.imageResOnFail = imageRes;
                return this;
            }

            public Builder CacheInMemory(bool cacheInMemory)
            {
                options.cacheInMemory = cacheInMemory;
                return this;
            }

            public Builder CacheOnDisk(bool cacheOnDisk)
            {
                options.cacheOnDisk = cacheOnDisk;
                return this;
            }

            public Builder ConsiderExifParams(bool considerExifParams)
            {
                options.considerExifParams = considerExifParams;
                return this;
            }

            public Builder BitmapConfig(Bitmap.Config bitmapConfig)
            {
                options.bitmapConfig = bitmapConfig;
                return this;
            }

            public Builder ImageScaleType(Assist.ImageScaleType imageScaleType)
            {
                options.imageScaleType = imageScaleType;
                return this;
            }

            public DisplayImageOptions Build()
            {
                DisplayImageOptions built = new DisplayImageOptions();
                built.imageResOnLoading = options.imageResOnLoading;
                built.imageResForEmptyUri = options.imageResForEmptyUri;
                built.imageResOnFail = options.imageResOnFail;
                built.cacheInMemory = options.cacheInMemory;
                built.cacheOnDisk = options.cacheOnDisk;
                built.considerExifParams = options.considerExifParams;
                built.bitmapConfig = options.bitmapConfig;
                built.imageScaleType = options.imageScaleType;
                return built;
            }
        }
    }

    /// <summary>
    /// The loader's set-up: default display options, number of loading threads, and the caches.
    /// </summary>
    public sealed class ImageLoaderConfiguration : Java.Lang.Object
    {
        const int DefaultThreadPoolSize = 3;
        const int DefaultMemoryCacheCount = 200;

        internal Context context;
        internal DisplayImageOptions defaultDisplayImageOptions;
        internal int threadPoolSize;
        internal bool denyCacheImageMultipleSizesInMemory;
        internal IDiskCache diskCache;
        internal IMemoryCache memoryCache;

        ImageLoaderConfiguration()
        {
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            DisplayImageOptions defaultDisplayImageOptions;
            int threadPoolSize = DefaultThreadPoolSize;
            bool denyCacheImageMultipleSizesInMemory;
            IDiskCache diskCache;

            public Builder(Context context)
            {
                this.context = context.ApplicationContext ?? context;
            }

            public Builder DefaultDisplayImageOptions(DisplayImageOptions defaultDisplayImageOptions)
            {
                this.defaultDisplayImageOptions = defaultDisplayImageOptions;
                return this;
            }

            public Builder ThreadPoolSize(int threadPoolSize)
            {
                this.threadPoolSize = threadPoolSize;
                return this;
            }

            /// <summary>
            /// Keeps one bitmap per image URI in memory; the memory cache here is keyed by URI
            /// alone, so this only records the choice.
            /// </summary>
            public Builder DenyCacheImageMultipleSizesInMemory()
            {
                denyCacheImageMultipleSizesInMemory = true;
                return this;
            }

            public Builder DiskCache(IDiskCache diskCache)
            {
                this.diskCache = diskCache;
                return this;
            }

            /// <summary>
            /// Without a disk cache nothing is kept on disk; the memory cache holds the most
            /// recently used bitmaps.
            /// </summary>
            public ImageLoaderConfiguration Build()
            {
                ImageLoaderConfiguration configuration = new ImageLoaderConfiguration();
                configuration.context = context;
                configuration.defaultDisplayImageOptions = defaultDisplayImageOptions ?? new DisplayImageOptions.Builder().Build();
                configuration.threadPoolSize = threadPoolSize > 0 ? threadPoolSize : DefaultThreadPoolSize;
                configuration.denyCacheImageMultipleSizesInMemory = denyCacheImageMultipleSizesInMemory;
                configuration.diskCache = diskCache;
                configuration.memoryCache = new LruMemoryCache(DefaultMemoryCacheCount);
                return configuration;
            }
        }
    }

    public static class DefaultConfigurationFactory
    {
        /// <summary>
        /// Cache files are named by the image URI's hash code.
        /// </summary>
        public static IFileNameGenerator CreateFileNameGenerator()
        {
            return new HashCodeFileNameGenerator();
        }
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Assist
{
    /// <summary>
    /// How a decoded image is scaled to its view; nothing is drawn here, so it is only recorded.
    /// </summary>
    public enum ImageScaleType
    {
        None,
        NoneSafe,
        InSamplePowerOf2,
        InSampleInt,
        Exactly,
        ExactlyStretched
    }

    /// <summary>
    /// Why a load failed: the kind of failure and the exception behind it (a 404 from the server
    /// is a Java.IO.FileNotFoundException, as HttpURLConnection reports it).
    /// </summary>
    public class FailReason : Java.Lang.Object
    {
        public enum FailType
        {
            IoError,
            DecodingError,
            NetworkDenied,
            OutOfMemory,
            Unknown
        }

        public FailReason(FailType type, Java.Lang.Throwable cause)
        {
            Type = type;
            Cause = cause;
        }

        public FailType Type { get; private set; }

        public Java.Lang.Throwable Cause { get; private set; }
    }
}
