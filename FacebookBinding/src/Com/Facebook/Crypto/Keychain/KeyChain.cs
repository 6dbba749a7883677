/*
 * Binds a Java key-chain interface for .NET through Android.Runtime registration, so each member
 * maps to a Java method by name and JNI signature.
 */
using Android.Runtime;

namespace Com.Facebook.Crypto.Keychain
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.crypto.keychain']/interface[@name='KeyChain']"
	[global::Android.Runtime.Register ("com/facebook/crypto/keychain/KeyChain", "", "Com.Facebook.Crypto.Keychain.IKeyChainInvoker")]
	public interface IKeyChain : global::Android.Runtime.IJavaObject, global::System.IDisposable {

		/// <summary>
		/// The ()V signature means no arguments and no return value; the connector names a handler
		/// on IKeyChainInvoker in the FacebookBinding assembly.
		/// </summary>
		[global::Android.Runtime.Register ("destroyKeys", "()V", "GetDestroyKeysHandler:Com.Facebook.Crypto.Keychain.IKeyChainInvoker, FacebookBinding")]
		void DestroyKeys ();

		/// <summary>
		/// The ()[B signature means no arguments and a Java byte array result, which reaches
		/// callers as a managed byte[].
		/// </summary>
		[global::Android.Runtime.Register ("getCipherKey", "()[B", "GetGetCipherKeyHandler:Com.Facebook.Crypto.Keychain.IKeyChainInvoker, FacebookBinding")]
		byte[] GetCipherKey ();

		[global::Android.Runtime.Register ("getMacKey", "()[B", "GetGetMacKeyHandler:Com.Facebook.Crypto.Keychain.IKeyChainInvoker, FacebookBinding")]
		byte[] GetMacKey ();

		[global::Android.Runtime.Register ("getNewIV", "()[B", "GetGetNewIVHandler:Com.Facebook.Crypto.Keychain.IKeyChainInvoker, FacebookBinding")]
		byte[] GetNewIV ();
	}
}
