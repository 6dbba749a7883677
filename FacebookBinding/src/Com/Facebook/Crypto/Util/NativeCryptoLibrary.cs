/*
 * Binds a one-method Java interface for .NET, dispatched through INativeCryptoLibraryInvoker.
 */
using Android.Runtime;

namespace Com.Facebook.Crypto.Util
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.crypto.util']/interface[@name='NativeCryptoLibrary']"
	[global::Android.Runtime.Register ("com/facebook/crypto/util/NativeCryptoLibrary", "", "Com.Facebook.Crypto.Util.INativeCryptoLibraryInvoker")]
	public interface INativeCryptoLibrary : global::Android.Runtime.IJavaObject, global::System.IDisposable {

		/// <summary>
		/// The ()V signature means no arguments and no return value, so callers get no result back.
		/// </summary>
		[global::Android.Runtime.Register ("ensureCryptoLoaded", "()V", "GetEnsureCryptoLoadedHandler:Com.Facebook.Crypto.Util.INativeCryptoLibraryInvoker, FacebookBinding")]
		void EnsureCryptoLoaded ();
	}
}
