/*
 * Keeps the image loader's disk cache encrypted with Facebook Conceal. Both Save overloads gather
 * the image bytes in memory, encrypt them with a Crypto built from a shared-preferences key chain
 * and an entity made from MainApplication.Password, and write the ciphertext to the file that
 * GetFile maps the URL to. Get decrypts that file into a sibling whose path ends in preFix and
 * returns that plaintext path. Every call builds a fresh Crypto, and when Conceal reports itself
 * unavailable no image data is encrypted, decrypted or written.
 */
using Com.Facebook.Android.Crypto.Keychain;
using Com.Facebook.Crypto;
using Com.Nostra13.Universalimageloader.Cache.Disc;
using Com.Nostra13.Universalimageloader.Cache.Disc.Impl;
using Com.Nostra13.Universalimageloader.Cache.Disc.Naming;
using Com.Nostra13.Universalimageloader.Utils;
using System;
using System.IO;

namespace AndroidTestApp.Utils
{
    public class CustomDiskCache : BaseDiskCache
    {
        Android.Content.Context context;

        /// <summary>
        /// Suffix that turns a cache file path into the path of its decrypted copy, so a cache file
        /// at .../abc is decrypted to .../abc$.
        /// </summary>
        public static String preFix = "$";

        public CustomDiskCache(Android.Content.Context _context, Java.IO.File file, IFileNameGenerator fileNameGenerator)
            : base(file, null, fileNameGenerator)
        {
            context = _context;
        }

        /// <summary>
        /// Builds a new key chain and Crypto on every call and returns null when IsAvailable is
        /// false, so each caller checks for null before encrypting or decrypting.
        /// </summary>
        private Crypto CreateCrypto()
        {
            var keyChain = new SharedPrefsBackedKeyChain(context, CryptoConfig.Key256);
            var fcrypto = AndroidConceal.Get().CreateDefaultCrypto(keyChain);

            if (!fcrypto.IsAvailable)
            {
                return null;
            }
            else
            {
                return fcrypto;
            }
        }

        public override Java.IO.File Get(String imageUrl)
        {
            Java.IO.File file = GetFile(imageUrl);
            // This path is returned whether or not decryption runs, so when the cache file is
            // missing, Conceal is unavailable or decryption throws, the caller gets a path that
            // may not exist or may still hold an older decrypted copy.
            Java.IO.File decryptedFile = new Java.IO.File(file.AbsolutePath + preFix);

            if (file.Exists())
            {
                long start = Java.Lang.JavaSystem.NanoTime();
                var crypto = CreateCrypto();

                if (crypto != null)
                {
                    try
                    {
                        byte[] inputStream = System.IO.File.ReadAllBytes(file.AbsolutePath);
                        byte[] outputStream = crypto.Decrypt(inputStream, Entity.Create(MainApplication.Password));
                        using (FileStream stream = System.IO.File.Open(decryptedFile.AbsolutePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                        {
                            stream.Write(outputStream, 0, outputStream.Length);
                        }
                    }
                    catch (Exception es)
                    {
                        string msg = es.StackTrace;
                    }
                }
            }

            return decryptedFile;
        }

        public override bool Remove(String imageUrl)
        {
            // A URL ending in actualImage targets the encrypted file: the marker is stripped
            // before mapping, so "photoactualImage" deletes the cache file for "photo", and any
            // other URL deletes only the suffixed decrypted copy.
            if (imageUrl.EndsWith("actualImage"))
            {
                Java.IO.File file = GetFile(imageUrl.Replace("actualImage", ""));
                return new Java.IO.File(file.AbsolutePath).Delete();
            }

            return new Java.IO.File(GetFile(imageUrl).AbsolutePath + preFix).Delete();
        }

        public override bool Save(String imageUrl, Android.Graphics.Bitmap bitmap)
        {
            Java.IO.File file = GetFile(imageUrl);
            // Ciphertext goes to a .tmp sibling first and replaces the cache file only through
            // RenameTo, and every failure path deletes the temp file.
            Java.IO.File tmpFile = new Java.IO.File(file.AbsolutePath + ".tmp");
            bool savedSuccessfully = false;

            try
            {
                using (FileStream outputStream = System.IO.File.Open(tmpFile.AbsolutePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    try
                    {
                        var crypto = CreateCrypto();
                        if (crypto == null)
                        {
                            IoUtils.CloseSilently(null);
                            IoUtils.CloseSilently(null);
                            tmpFile.Delete();
                            return savedSuccessfully;
                        }

                        using (var memory_stream = new MemoryStream())
                        {
                            // Compress uses the base cache's CompressFormat and CompressQuality,
                            // and its result becomes the return value; the bytes are encrypted and
                            // written even when it reports false, and then the temp file is
                            // deleted.
                            savedSuccessfully = bitmap.Compress(CompressFormat, CompressQuality, memory_stream);
                            byte[] inputData = memory_stream.ToArray();
                            byte[] outputData = crypto.Encrypt(inputData, Entity.Create(MainApplication.Password));
                            outputStream.Write(outputData, 0, outputData.Length);

                            if (savedSuccessfully && !tmpFile.RenameTo(file))
                            {
                                savedSuccessfully = false;
                            }
                            if (!savedSuccessfully)
                            {
                                tmpFile.Delete();
                            }
                        }

                    }
                    catch (Exception)
                    {
                        tmpFile.Delete();
                        bitmap.Recycle();
                        return savedSuccessfully;
                    }

                    bitmap.Recycle();
                    return savedSuccessfully;
                }
            }
            catch (Exception )
            {
                tmpFile.Delete();
                bitmap.Recycle();
                return savedSuccessfully;
            }

        }

        /// <summary>
        /// Unlike the bitmap overload, this one writes straight to the cache file with no temp
        /// file, buffers the whole source in memory before encrypting it, and returns CopyStream's
        /// result, which stays false if an exception is swallowed first.
        /// </summary>
        public override bool Save(String imageUrl, Stream inputStream, IoUtils.ICopyListener copyListener)
        {
            bool save = false;
            Java.IO.File file = GetFile(imageUrl);

            try
            {
                long start = Java.Lang.JavaSystem.NanoTime();

                var crypto = CreateCrypto();
                if (crypto != null)
                {
                    using (Stream outputStream = System.IO.File.Open(file.AbsolutePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (MemoryStream memory_stream = new MemoryStream())
                        {
                            save = IoUtils.CopyStream(inputStream, memory_stream, copyListener);
                            byte[] inputData = memory_stream.ToArray();
                            byte[] outputData = crypto.Encrypt(inputData, Entity.Create(MainApplication.Password));
                            outputStream.Write(outputData, 0, outputData.Length);

                            long finish = Java.Lang.JavaSystem.NanoTime();
                        }
                    }

                    // The image is marked as stored only after the ciphertext is written and the
                    // file is closed, and only when Conceal was available.
                    MainApplication.dataService.UpdateImageState(imageUrl, true);
                }
            }
            catch (Exception )
            {

            }

            return save;
        }
    }

    class LoadImage
    {
        public LoadImage()
        {
        }
    }
}
