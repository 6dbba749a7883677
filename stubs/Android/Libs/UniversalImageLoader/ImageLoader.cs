// Stand-in for Universal Image Loader's ImageLoader (com.nostra13.universalimageloader.core): loads
// an image by URI on a small pool of worker threads. An http(s) URI is fetched with a new HttpClient
// per request (so http_proxy and HttpClient.DefaultProxy apply), saved through the configured disk
// cache and read back through it, kept in the memory cache, set on the ImageView, and the listeners
// are told on the UI thread. Nothing is drawn: a Bitmap just holds the image's bytes. Each load
// counts as pending work of the UI thread's SynchronizationContext until its outcome has been
// delivered there, so the host does not call the screen idle while images are still coming.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Cache.Disc;
using Com.Nostra13.Universalimageloader.Cache.Memory;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Com.Nostra13.Universalimageloader.Utils;

namespace Com.Nostra13.Universalimageloader.Core
{
    public class ImageLoader : Java.Lang.Object
    {
        static readonly object instanceLock = new object();
        static ImageLoader instance;

        ImageLoaderConfiguration configuration;
        Android.App.Application initedFor;
        BlockingCollection<Action> queue;
        Handler uiHandler;
        readonly Dictionary<View, string> uriForView = new Dictionary<View, string>();
        readonly Dictionary<string, object> uriLocks = new Dictionary<string, object>();
        readonly ManualResetEventSlim notPaused = new ManualResetEventSlim(true);
        CancellationTokenSource stopSource = new CancellationTokenSource();

        protected ImageLoader()
        {
        }

        public static ImageLoader Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new ImageLoader();
                    return instance;
                }
            }
        }

        /// <summary>
        /// Sets the loader up once per run of the app; later calls keep the first configuration.
        /// (The host may load the app again in the same process: a new Application starts
        /// afresh, with the loads of the old one cancelled and the loader not paused.)
        /// </summary>
        public void Init(ImageLoaderConfiguration configuration)
        {
            if (configuration == null)
                throw new ArgumentException("ImageLoader configuration can not be initialized with null");
            lock (instanceLock)
            {
                if (IsInited)
                    return;
                if (this.configuration != null)
                    Stop();
                notPaused.Set();
                this.configuration = configuration;
                initedFor = Android.App.Host.Application;
                if (queue != null)
                    return;
                uiHandler = new Handler(Looper.MainLooper);
                queue = new BlockingCollection<Action>();
                for (int i = 0; i < configuration.threadPoolSize; i++)
                {
                    Thread worker = new Thread(Work);
                    worker.IsBackground = true;
                    worker.Name = "uil-pool-" + (i + 1);
                    worker.Start();
                }
            }
        }

        public bool IsInited
        {
            get { return configuration != null && initedFor == Android.App.Host.Application; }
        }

        public IDiskCache DiskCache
        {
            get
            {
                CheckConfiguration();
                return configuration.diskCache;
            }
        }

        public IMemoryCache MemoryCache
        {
            get
            {
                CheckConfiguration();
                return configuration.memoryCache;
            }
        }

        public void DisplayImage(string uri, ImageView imageView, IImageLoadingListener listener)
        {
            DisplayImage(uri, imageView, null, listener, null);
        }

        /// <summary>
        /// Shows the image in the view: at once from the memory cache, otherwise the loading
        /// placeholder and then the image (or the failure placeholder) when a worker has it. A view
        /// given another URI before its load ends gets that load cancelled.
        /// </summary>
        public void DisplayImage(string uri, ImageView imageView, DisplayImageOptions options, IImageLoadingListener listener, IImageLoadingProgressListener progressListener)
        {
            CheckConfiguration();
            if (imageView == null)
                throw new ArgumentException("Wrong arguments were passed to DisplayImage() method (ImageView reference must not be null)");
            Start(uri, imageView, options ?? configuration.defaultDisplayImageOptions, listener, progressListener);
        }

        /// <summary>
        /// Loads the image without a view; the listener gets the bitmap.
        /// </summary>
        public void LoadImage(string uri, IImageLoadingListener listener)
        {
            CheckConfiguration();
            Start(uri, null, configuration.defaultDisplayImageOptions, listener, null);
        }

        /// <summary>
        /// Loads the image on the calling thread; null when it cannot be loaded.
        /// </summary>
        public Bitmap LoadImageSync(string uri)
        {
            CheckConfiguration();
            if (string.IsNullOrEmpty(uri))
                return null;
            try
            {
                return LoadBitmap(uri, null, configuration.defaultDisplayImageOptions, null, CancellationToken.None);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads not yet started wait until Resume.
        /// </summary>
        public void Pause()
        {
            notPaused.Reset();
        }

        public void Resume()
        {
            notPaused.Set();
        }

        /// <summary>
        /// Cancels every load not yet finished (their listeners are told); later loads run as
        /// usual.
        /// </summary>
        public void Stop()
        {
            CancellationTokenSource stopped;
            lock (instanceLock)
            {
                stopped = stopSource;
                stopSource = new CancellationTokenSource();
            }
            stopped.Cancel();
            lock (uriForView)
            {
                uriForView.Clear();
            }
        }

        void CheckConfiguration()
        {
            if (configuration == null)
                throw new InvalidOperationException("ImageLoader must be init with configuration before using");
        }

        void Start(string uri, ImageView imageView, DisplayImageOptions options, IImageLoadingListener listener, IImageLoadingProgressListener progressListener)
        {
            if (string.IsNullOrEmpty(uri))
            {
                if (imageView != null)
                {
                    lock (uriForView)
                    {
                        uriForView.Remove(imageView);
                    }
                }
                if (listener != null)
                    listener.OnLoadingStarted(uri, imageView);
                if (imageView != null && options.imageResForEmptyUri != 0)
                    imageView.SetImageResource(options.imageResForEmptyUri);
                if (listener != null)
                    listener.OnLoadingComplete(uri, imageView, null);
                return;
            }

            if (imageView != null)
            {
                lock (uriForView)
                {
                    uriForView[imageView] = uri;
                }
            }
            if (listener != null)
                listener.OnLoadingStarted(uri, imageView);

            Bitmap cached = options.cacheInMemory ? configuration.memoryCache.Get(uri) : null;
            if (cached != null)
            {
                if (imageView != null)
                    imageView.SetImageBitmap(cached);
                if (listener != null)
                    listener.OnLoadingComplete(uri, imageView, cached);
                return;
            }

            if (imageView != null && options.imageResOnLoading != 0)
                imageView.SetImageResource(options.imageResOnLoading);
            CancellationToken token;
            lock (instanceLock)
            {
                token = stopSource.Token;
            }
            Android.App.Application app = Android.App.Host.Application;
            Android.App.Host.UiContext.OperationStarted();
            queue.Add(() => Run(uri, imageView, options, listener, progressListener, token, app));
        }

        void Work()
        {
            foreach (Action task in queue.GetConsumingEnumerable())
            {
                try
                {
                    task();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("ImageLoader: " + e);
                }
            }
        }

        /// <summary>
        /// One load on a worker thread; the outcome goes to the view and listener on the UI
        /// thread, and then the load stops counting as pending work (it does not count while it
        /// waits for Resume).
        /// </summary>
        void Run(string uri, ImageView imageView, DisplayImageOptions options, IImageLoadingListener listener, IImageLoadingProgressListener progressListener, CancellationToken token, Android.App.Application app)
        {
            Bitmap bitmap;
            try
            {
                if (!notPaused.IsSet)
                {
                    Completed(app);
                    try
                    {
                        notPaused.Wait(token);
                    }
                    finally
                    {
                        if (app == Android.App.Host.Application)
                            Android.App.Host.UiContext.OperationStarted();
                    }
                }
                if (IsViewReused(imageView, uri))
                    throw new OperationCanceledException();
                bitmap = LoadBitmap(uri, imageView, options, progressListener, token);
            }
            catch (Exception e)
            {
                if (e is OperationCanceledException || token.IsCancellationRequested)
                {
                    Deliver(app, () =>
                    {
                        if (listener != null)
                            listener.OnLoadingCancelled(uri, imageView);
                    });
                    return;
                }
                LoadFailedException failed = e as LoadFailedException;
                FailReason reason = failed != null ? failed.Reason : new FailReason(FailReason.FailType.Unknown, e as Java.Lang.Throwable ?? new Java.Lang.Throwable(e.Message, e));
                Deliver(app, () =>
                {
                    if (IsViewReused(imageView, uri))
                    {
                        if (listener != null)
                            listener.OnLoadingCancelled(uri, imageView);
                        return;
                    }
                    Forget(imageView, uri);
                    if (imageView != null && options.imageResOnFail != 0)
                        imageView.SetImageResource(options.imageResOnFail);
                    if (listener != null)
                        listener.OnLoadingFailed(uri, imageView, reason);
                });
                return;
            }

            Deliver(app, () =>
            {
                if (token.IsCancellationRequested || IsViewReused(imageView, uri))
                {
                    if (listener != null)
                        listener.OnLoadingCancelled(uri, imageView);
                    return;
                }
                Forget(imageView, uri);
                if (imageView != null)
                    imageView.SetImageBitmap(bitmap);
                if (listener != null)
                    listener.OnLoadingComplete(uri, imageView, bitmap);
            });
        }

        /// <summary>
        /// Runs the outcome of a load on the UI thread; the load stops counting as pending work
        /// after it.
        /// </summary>
        void Deliver(Android.App.Application app, Action outcome)
        {
            uiHandler.Post(() =>
            {
                try
                {
                    outcome();
                }
                finally
                {
                    Completed(app);
                }
            });
        }

        /// <summary>
        /// Ends a load's pending work, unless the host has loaded the app afresh since (which
        /// cleared the count).
        /// </summary>
        static void Completed(Android.App.Application app)
        {
            if (app == Android.App.Host.Application)
                Android.App.Host.UiContext.OperationCompleted();
        }

        bool IsViewReused(View view, string uri)
        {
            if (view == null)
                return false;
            lock (uriForView)
            {
                string current;
                return !uriForView.TryGetValue(view, out current) || current != uri;
            }
        }

        void Forget(View view, string uri)
        {
            if (view == null)
                return;
            lock (uriForView)
            {
                string current;
                if (uriForView.TryGetValue(view, out current) && current == uri)
                    uriForView.Remove(view);
            }
        }

        /// <summary>
        /// From the memory cache, else from the disk cache, else downloaded, saved to the disk
        /// cache and read back from it (or decoded straight from the download when the disk cache
        /// gives nothing back). One URI is loaded by one thread at a time.
        /// </summary>
        Bitmap LoadBitmap(string uri, View view, DisplayImageOptions options, IImageLoadingProgressListener progressListener, CancellationToken token)
        {
            object uriLock;
            lock (uriLocks)
            {
                if (!uriLocks.TryGetValue(uri, out uriLock))
                {
                    uriLock = new object();
                    uriLocks[uri] = uriLock;
                }
            }
            lock (uriLock)
            {
                Bitmap bitmap = options.cacheInMemory ? configuration.memoryCache.Get(uri) : null;
                if (bitmap != null)
                    return bitmap;

                IDiskCache diskCache = configuration.diskCache;
                if (diskCache != null)
                    bitmap = DecodeFile(diskCache.Get(uri));
                if (bitmap == null)
                {
                    byte[] bytes = Download(uri);
                    token.ThrowIfCancellationRequested();
                    if (options.cacheOnDisk && diskCache != null)
                    {
                        using (MemoryStream stream = new MemoryStream(bytes))
                        {
                            diskCache.Save(uri, stream, new CopyListener(this, uri, view, progressListener, token));
                        }
                        bitmap = DecodeFile(diskCache.Get(uri));
                    }
                    if (bitmap == null && bytes.Length > 0)
                        bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }
                if (bitmap == null)
                    throw new LoadFailedException(new FailReason(FailReason.FailType.DecodingError, null));
                bitmap.Source = uri;
                if (options.cacheInMemory)
                    configuration.memoryCache.Put(uri, bitmap);
                return bitmap;
            }
        }

        static Bitmap DecodeFile(Java.IO.File file)
        {
            if (file == null || !file.Exists() || file.Length() == 0)
                return null;
            byte[] bytes = System.IO.File.ReadAllBytes(file.AbsolutePath);
            return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The image's bytes: http(s) through a new HttpClient, file:// from the file system. A
        /// missing image fails with Java.IO.FileNotFoundException, any other error with
        /// Java.IO.IOException.
        /// </summary>
        static byte[] Download(string uri)
        {
            try
            {
                if (uri.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || uri.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromSeconds(25);
                        using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
                        {
                            if (response.StatusCode == HttpStatusCode.NotFound)
                                throw new Java.IO.FileNotFoundException(uri);
                            if (!response.IsSuccessStatusCode)
                                throw new Java.IO.IOException("HTTP " + (int)response.StatusCode + " for " + uri);
                            return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        }
                    }
                }
                if (uri.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = uri.Substring("file://".Length);
                    if (!System.IO.File.Exists(path))
                        throw new Java.IO.FileNotFoundException(path);
                    return System.IO.File.ReadAllBytes(path);
                }
                throw new Java.IO.IOException("UIL doesn't support scheme(protocol) by default [" + uri + "]");
            }
            catch (Java.Lang.Throwable e)
            {
                throw new LoadFailedException(new FailReason(FailReason.FailType.IoError, e));
            }
            catch (Exception e)
            {
                throw new LoadFailedException(new FailReason(FailReason.FailType.IoError, new Java.IO.IOException(e.Message)));
            }
        }

        /// <summary>
        /// Passes the disk cache's copy progress to the progress listener on the UI thread; stops
        /// the copy when the load is cancelled.
        /// </summary>
        sealed class CopyListener : IoUtils.ICopyListener
        {
            readonly ImageLoader loader;
            readonly string uri;
            readonly View view;
            readonly IImageLoadingProgressListener progressListener;
            readonly CancellationToken token;

            public CopyListener(ImageLoader loader, string uri, View view, IImageLoadingProgressListener progressListener, CancellationToken token)
            {
                this.loader = loader;
                this.uri = uri;
                this.view = view;
                this.progressListener = progressListener;
                this.token = token;
            }

            public bool OnBytesCopied(int current, int total)
            {
                if (progressListener != null)
                    loader.uiHandler.Post(() => progressListener.OnProgressUpdate(uri, view, current, total));
                return !token.IsCancellationRequested;
            }
        }

        sealed class LoadFailedException : Exception
        {
            public LoadFailedException(FailReason reason) : base("Image load failed")
            {
                Reason = reason;
            }

            public FailReason Reason { get; private set; }
        }
    }
}
