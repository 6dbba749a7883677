// Stand-in for Conceal's com.facebook.android.crypto.keychain.AndroidConceal: the entry point that
// makes Crypto objects. It derives from FacebookBinding's Conceal but makes no JNI call: its
// factories return the managed AES-GCM Crypto of the Android stand-in.
using System;
using Android.Runtime;
using Com.Facebook.Crypto.Keychain;

namespace Com.Facebook.Android.Crypto.Keychain
{
    /// <summary>
    /// One instance per process; each Crypto it makes takes its keys from the given key chain.
    /// </summary>
    public class AndroidConceal : global::Com.Facebook.Crypto.Conceal
    {
        static readonly object instanceLock = new object();
        static AndroidConceal instance;

        AndroidConceal() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
        }

        public static AndroidConceal Get()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new AndroidConceal();
                return instance;
            }
        }

        public override global::Com.Facebook.Crypto.Crypto CreateCrypto128Bits(IKeyChain keyChain)
        {
            return CreateCrypto(keyChain, global::Com.Facebook.Crypto.CryptoConfig.Key128);
        }

        public override global::Com.Facebook.Crypto.Crypto CreateCrypto256Bits(IKeyChain keyChain)
        {
            return CreateCrypto(keyChain, global::Com.Facebook.Crypto.CryptoConfig.Key256);
        }

        /// <summary>
        /// The default is the 256-bit configuration.
        /// </summary>
        public override global::Com.Facebook.Crypto.Crypto CreateDefaultCrypto(IKeyChain keyChain)
        {
            return CreateCrypto256Bits(keyChain);
        }

        static global::Com.Facebook.Crypto.Crypto CreateCrypto(IKeyChain keyChain, global::Com.Facebook.Crypto.CryptoConfig config)
        {
            return new global::Com.Facebook.Crypto.Crypto(keyChain.GetCipherKey, keyChain.GetNewIV, config);
        }
    }
}
