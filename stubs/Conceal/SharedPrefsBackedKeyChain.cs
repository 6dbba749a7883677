// Stand-in for Conceal's com.facebook.android.crypto.keychain.SharedPrefsBackedKeyChain: a key
// chain (FacebookBinding's IKeyChain) that keeps its random keys, Base64-encoded, in the context's
// shared preferences, so every instance over the same context finds the same keys.
using System;
using System.Security.Cryptography;
using Android.Content;
using Com.Facebook.Crypto.Keychain;

namespace Com.Facebook.Android.Crypto.Keychain
{
    public class SharedPrefsBackedKeyChain : Java.Lang.Object, IKeyChain
    {
        const string PrefsName = "crypto";
        const string CipherKeyPref = "cipher_key";
        const string MacKeyPref = "mac_key";
        const int MacKeyLength = 64;

        static readonly object prefsLock = new object();

        readonly ISharedPreferences prefs;
        readonly global::Com.Facebook.Crypto.CryptoConfig config;

        public SharedPrefsBackedKeyChain(Context context, global::Com.Facebook.Crypto.CryptoConfig config)
        {
            prefs = context.GetSharedPreferences(PrefsName, FileCreationMode.Private);
            this.config = config;
        }

        public byte[] GetCipherKey()
        {
            return GetOrCreateKey(CipherKeyPref, config.KeyLength);
        }

        public byte[] GetMacKey()
        {
            return GetOrCreateKey(MacKeyPref, MacKeyLength);
        }

        /// <summary>
        /// A fresh random IV for each encryption.
        /// </summary>
        public byte[] GetNewIV()
        {
            return RandomNumberGenerator.GetBytes(config.IvLength);
        }

        public void DestroyKeys()
        {
            lock (prefsLock)
            {
                prefs.Edit().Remove(CipherKeyPref).Remove(MacKeyPref).Commit();
            }
        }

        /// <summary>
        /// The stored key, or a new random one, stored now, when there is none.
        /// </summary>
        byte[] GetOrCreateKey(string pref, int length)
        {
            lock (prefsLock)
            {
                string stored = prefs.GetString(pref, null);
                if (stored != null)
                    return Convert.FromBase64String(stored);
                byte[] created = RandomNumberGenerator.GetBytes(length);
                prefs.Edit().PutString(pref, Convert.ToBase64String(created)).Commit();
                return created;
            }
        }
    }
}
