// Stand-in for the Java side of Facebook Conceal (com.facebook.crypto): Crypto, CryptoConfig,
// Entity and keygen.PasswordBasedKeyDerivation, which the FacebookBinding (003) names. Crypto does
// real AES-GCM with .NET's System.Security.Cryptography.AesGcm. Its key chain (IKeyChain) is
// defined in FacebookBinding, which builds on this assembly, so Crypto takes the key chain's
// GetCipherKey and GetNewIV as delegates; the Android half (stubs/Conceal) hands them over.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Com.Facebook.Crypto
{
    /// <summary>
    /// Key, IV and tag lengths (bytes) of one cipher configuration.
    /// </summary>
    public sealed class CryptoConfig : Java.Lang.Object
    {
        static readonly CryptoConfig key128 = new CryptoConfig(1, 16, 12, 16);
        static readonly CryptoConfig key256 = new CryptoConfig(2, 32, 12, 16);

        CryptoConfig(byte cipherId, int keyLength, int ivLength, int tagLength)
        {
            CipherId = cipherId;
            KeyLength = keyLength;
            IvLength = ivLength;
            TagLength = tagLength;
        }

        public static CryptoConfig Key128
        {
            get { return key128; }
        }

        public static CryptoConfig Key256
        {
            get { return key256; }
        }

        public byte CipherId { get; private set; }

        public int KeyLength { get; private set; }

        public int IvLength { get; private set; }

        public int TagLength { get; private set; }
    }

    /// <summary>
    /// Names what is encrypted; its bytes are authenticated with the data, so decrypting under
    /// another entity fails.
    /// </summary>
    public sealed class Entity : Java.Lang.Object
    {
        Entity(byte[] bytes)
        {
            Bytes = bytes;
        }

        public static Entity Create(string name)
        {
            return new Entity(Encoding.UTF8.GetBytes(name));
        }

        public byte[] Bytes { get; private set; }
    }

    /// <summary>
    /// Encrypts and decrypts byte arrays with AES-GCM. The output is a version byte, the
    /// configuration's cipher id, the IV, the cipher text and the tag; the two header bytes and
    /// the entity's bytes are the associated data.
    /// </summary>
    public class Crypto : Java.Lang.Object
    {
        const byte Version = 1;

        readonly Func<byte[]> cipherKey;
        readonly Func<byte[]> newIV;
        readonly CryptoConfig config;

        public Crypto(Func<byte[]> cipherKey, Func<byte[]> newIV, CryptoConfig config)
        {
            this.cipherKey = cipherKey;
            this.newIV = newIV;
            this.config = config;
        }

        public bool IsAvailable
        {
            get { return AesGcm.IsSupported; }
        }

        public byte[] Encrypt(byte[] plainText, Entity entity)
        {
            byte[] key = cipherKey();
            byte[] iv = newIV();
            if (key.Length != config.KeyLength || iv.Length != config.IvLength)
                throw new Java.IO.IOException("Key chain does not match the crypto configuration");
            byte[] header = new byte[] { Version, config.CipherId };
            byte[] output = new byte[header.Length + iv.Length + plainText.Length + config.TagLength];
            Buffer.BlockCopy(header, 0, output, 0, header.Length);
            Buffer.BlockCopy(iv, 0, output, header.Length, iv.Length);
            byte[] cipherText = new byte[plainText.Length];
            byte[] tag = new byte[config.TagLength];
            using (AesGcm aes = new AesGcm(key, config.TagLength))
            {
                aes.Encrypt(iv, plainText, cipherText, tag, AssociatedData(header, entity));
            }
            Buffer.BlockCopy(cipherText, 0, output, header.Length + iv.Length, cipherText.Length);
            Buffer.BlockCopy(tag, 0, output, output.Length - tag.Length, tag.Length);
            return output;
        }

        /// <summary>
        /// Reverses Encrypt; throws Java.IO.IOException when the data was not encrypted under this
        /// key and entity or has been altered.
        /// </summary>
        public byte[] Decrypt(byte[] cipherText, Entity entity)
        {
            int headerLength = 2;
            if (cipherText.Length < headerLength + config.IvLength + config.TagLength)
                throw new Java.IO.IOException("Cipher text too short");
            if (cipherText[0] != Version)
                throw new Java.IO.IOException("Unexpected crypto version " + cipherText[0]);
            if (cipherText[1] != config.CipherId)
                throw new Java.IO.IOException("Unexpected cipher ID " + cipherText[1]);
            byte[] header = new byte[] { cipherText[0], cipherText[1] };
            byte[] iv = new byte[config.IvLength];
            Buffer.BlockCopy(cipherText, headerLength, iv, 0, iv.Length);
            int dataLength = cipherText.Length - headerLength - iv.Length - config.TagLength;
            byte[] data = new byte[dataLength];
            Buffer.BlockCopy(cipherText, headerLength + iv.Length, data, 0, dataLength);
            byte[] tag = new byte[config.TagLength];
            Buffer.BlockCopy(cipherText, cipherText.Length - tag.Length, tag, 0, tag.Length);
            byte[] plainText = new byte[dataLength];
            try
            {
                using (AesGcm aes = new AesGcm(cipherKey(), config.TagLength))
                {
                    aes.Decrypt(iv, data, tag, plainText, AssociatedData(header, entity));
                }
            }
            catch (CryptographicException e)
            {
                throw new Java.IO.IOException("Decryption failed: " + e.Message);
            }
            return plainText;
        }

        static byte[] AssociatedData(byte[] header, Entity entity)
        {
            byte[] data = new byte[header.Length + entity.Bytes.Length];
            Buffer.BlockCopy(header, 0, data, 0, header.Length);
            Buffer.BlockCopy(entity.Bytes, 0, data, header.Length, entity.Bytes.Length);
            return data;
        }
    }
}

namespace Com.Facebook.Crypto.Keygen
{
    /// <summary>
    /// Conceal's password-based key derivation: the binding names it as a return type; nothing in
    /// the app derives a key with it.
    /// </summary>
    public class PasswordBasedKeyDerivation : Java.Lang.Object
    {
    }
}
