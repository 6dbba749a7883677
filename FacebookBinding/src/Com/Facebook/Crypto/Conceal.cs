/*
 * Exposes a Java class to .NET through JNI. Two properties read and write the Java object's
 * nativeLibrary and secureRandom fields, a protected constructor creates the Java peer, and four
 * virtual methods forward to Java methods that return Crypto or PasswordBasedKeyDerivation
 * objects. Each JNI field and method ID is looked up on first use and cached in a static field,
 * and every lookup resolves the Java class through class_ref. Calls go through CallObjectMethod
 * when the runtime type equals ThresholdType, and otherwise non-virtually against ThresholdClass.
 * Calls from Java into managed overrides arrive through the static n_ methods, whose delegates are
 * supplied by the Get...Handler methods named in the Register attributes.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Crypto {
	[global::Android.Runtime.Register("com/facebook/crypto/Conceal", DoNotGenerateAcw=true)]
	public abstract class Conceal : global::Java.Lang.Object {


		/// <summary>
		/// Cached JNI field ID shared by the getter and setter; IntPtr.Zero means it has not been
		/// looked up yet.
		/// </summary>
		static IntPtr nativeLibrary_jfieldId;

		[global::Android.Runtime.Register ("nativeLibrary")]
		public global::Com.Facebook.Crypto.Util.INativeCryptoLibrary NativeLibrary {
			get {
				// The signature names the Java class NativeCryptoLibrary while the property
				// exposes the managed interface; the string must match the Java field's declared
				// type exactly or the lookup fails.
				if (nativeLibrary_jfieldId == IntPtr.Zero)
					nativeLibrary_jfieldId = JNIEnv.GetFieldID (class_ref, "nativeLibrary", "Lcom/facebook/crypto/util/NativeCryptoLibrary;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, nativeLibrary_jfieldId);
				// TransferLocalRef hands the local reference returned by GetObjectField to the
				// wrapper, so no separate DeleteLocalRef is needed here.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Util.INativeCryptoLibrary> (__ret, JniHandleOwnership.TransferLocalRef);
			} 
			set {
				if (nativeLibrary_jfieldId == IntPtr.Zero)
					nativeLibrary_jfieldId = JNIEnv.GetFieldID (class_ref, "nativeLibrary", "Lcom/facebook/crypto/util/NativeCryptoLibrary;");
				// ToLocalJniHandle makes a local reference for the value; the finally block
				// deletes it after SetField, because the Java field itself keeps the object
				// reachable.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, nativeLibrary_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			} 
		}


		/// <summary>
		/// Cached field ID for secureRandom, filled lazily by whichever accessor runs first.
		/// </summary>
		static IntPtr secureRandom_jfieldId;

		[global::Android.Runtime.Register ("secureRandom")]
		public global::Java.Security.SecureRandom SecureRandom {
			get {
				if (secureRandom_jfieldId == IntPtr.Zero)
					secureRandom_jfieldId = JNIEnv.GetFieldID (class_ref, "secureRandom", "Ljava/security/SecureRandom;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, secureRandom_jfieldId);
				// Same ownership handoff as the nativeLibrary getter: the wrapper takes over the
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Security.SecureRandom> (__ret, JniHandleOwnership.TransferLocalRef);
			} 
			set {
				if (secureRandom_jfieldId == IntPtr.Zero)
					secureRandom_jfieldId = JNIEnv.GetFieldID (class_ref, "secureRandom", "Ljava/security/SecureRandom;");
				// The temporary local reference is released in finally even if SetField throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, secureRandom_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			} 
		}

		/// <summary>
		/// Holds the resolved Java class handle; zero until class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass fills java_class_handle through the ref argument when it is zero, so
				// later reads reuse the cached handle instead of searching again.
				return JNIEnv.FindClass ("com/facebook/crypto/Conceal", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the methods below whether a call may dispatch
		/// virtually or must target this Java class directly.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			// ConcealInvoker overrides this with its own type, so invoker instances also take the
			// virtual dispatch path.
			get { return typeof (Conceal); }
		}

		/// <summary>
		/// Wraps an already existing Java object; transfer says whether this wrapper takes
		/// ownership of the reference.
		/// </summary>
		protected Conceal (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Constructor method ID, used only on the path where the runtime type is exactly Conceal.
		/// </summary>
		static IntPtr id_ctor_Lcom_facebook_crypto_util_NativeCryptoLibrary_Ljava_security_SecureRandom_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.crypto']/class[@name='Conceal']/constructor[@name='Conceal' and count(parameter)=2 and parameter[1][@type='com.facebook.crypto.util.NativeCryptoLibrary'] and parameter[2][@type='java.security.SecureRandom']]"
		[Register (".ctor", "(Lcom/facebook/crypto/util/NativeCryptoLibrary;Ljava/security/SecureRandom;)V", "")]
		protected unsafe Conceal (global::Com.Facebook.Crypto.Util.INativeCryptoLibrary p0, global::Java.Security.SecureRandom p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached to this instance, so
			// returning here avoids creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The two JValues carry the handles of p0 and p1 and live on the stack only for
				// the duration of this constructor.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// For a managed subclass, the Java type is derived from GetType() and the
				// constructor is found by signature; SetHandle binds this wrapper to the allocated
				// object between StartCreateInstance and FinishCreateInstance, before the Java
				// constructor runs.
				if (GetType () != typeof (Conceal)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/facebook/crypto/util/NativeCryptoLibrary;Ljava/security/SecureRandom;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/facebook/crypto/util/NativeCryptoLibrary;Ljava/security/SecureRandom;)V", __args);
					return;
				}

				// Path for the exact Conceal type, using the cached constructor ID against
				// class_ref.
				if (id_ctor_Lcom_facebook_crypto_util_NativeCryptoLibrary_Ljava_security_SecureRandom_ == IntPtr.Zero)
					id_ctor_Lcom_facebook_crypto_util_NativeCryptoLibrary_Ljava_security_SecureRandom_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/facebook/crypto/util/NativeCryptoLibrary;Ljava/security/SecureRandom;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_facebook_crypto_util_NativeCryptoLibrary_Ljava_security_SecureRandom_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_facebook_crypto_util_NativeCryptoLibrary_Ljava_security_SecureRandom_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for Java-to-managed calls of createCrypto128Bits.
		/// </summary>
		static Delegate cb_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CreateCrypto128Bits names this method; the runtime calls it to
		/// get the native implementation when a managed subclass overrides the method. Keeping the
		/// delegate in a static field lets the same instance be reused and stay alive.
		/// </summary>
		static Delegate GetCreateCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_Handler ()
		{
			if (cb_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_ == null)
				cb_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_);
			return cb_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_;
		}

		/// <summary>
		/// Java supplies the env, this and argument references, so they are wrapped with
		/// DoNotTransfer. The virtual managed method is invoked, and a new local reference to its
		/// result is returned to Java.
		/// </summary>
		static IntPtr n_CreateCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Facebook.Crypto.Conceal __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Conceal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.Crypto.Keychain.IKeyChain p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Keychain.IKeyChain> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateCrypto128Bits (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the virtual call path, cached after the first lookup.
		/// </summary>
		static IntPtr id_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.crypto']/class[@name='Conceal']/method[@name='createCrypto128Bits' and count(parameter)=1 and parameter[1][@type='com.facebook.crypto.keychain.KeyChain'] and count(exception)=0]"
		[Register ("createCrypto128Bits", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;", "GetCreateCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_Handler")]
		public virtual unsafe global::Com.Facebook.Crypto.Crypto CreateCrypto128Bits (global::Com.Facebook.Crypto.Keychain.IKeyChain p0)
		{
			if (id_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_ == IntPtr.Zero)
				id_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_ = JNIEnv.GetMethodID (class_ref, "createCrypto128Bits", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				global::Com.Facebook.Crypto.Crypto __ret;
				// When the runtime type is exactly ThresholdType, a normal virtual call is made.
				// Otherwise the call is non-virtual against ThresholdClass, so a managed override
				// that calls base reaches the Java implementation instead of re-entering itself
				// through the Java-side override. The ID for the non-virtual call is looked up on
				// every call and is not cached.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Crypto> (JNIEnv.CallObjectMethod (Handle, id_createCrypto128Bits_Lcom_facebook_crypto_keychain_KeyChain_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Crypto> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createCrypto128Bits", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls of createCrypto256Bits.
		/// </summary>
		static Delegate cb_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute of CreateCrypto256Bits; it follows the same
		/// one-time delegate creation as the 128-bit variant.
		/// </summary>
		static Delegate GetCreateCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_Handler ()
		{
			if (cb_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_ == null)
				cb_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_);
			return cb_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_;
		}

		/// <summary>
		/// Marshals the Java call into the managed virtual CreateCrypto256Bits and hands the result
		/// back as a new local reference.
		/// </summary>
		static IntPtr n_CreateCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Facebook.Crypto.Conceal __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Conceal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.Crypto.Keychain.IKeyChain p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Keychain.IKeyChain> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateCrypto256Bits (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.crypto']/class[@name='Conceal']/method[@name='createCrypto256Bits' and count(parameter)=1 and parameter[1][@type='com.facebook.crypto.keychain.KeyChain'] and count(exception)=0]"
		[Register ("createCrypto256Bits", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;", "GetCreateCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_Handler")]
		public virtual unsafe global::Com.Facebook.Crypto.Crypto CreateCrypto256Bits (global::Com.Facebook.Crypto.Keychain.IKeyChain p0)
		{
			// Lazily cached ID; the method signature is identical to the 128-bit variant except
			// for the Java method name.
			if (id_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_ == IntPtr.Zero)
				id_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_ = JNIEnv.GetMethodID (class_ref, "createCrypto256Bits", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				global::Com.Facebook.Crypto.Crypto __ret;
				// The same virtual or non-virtual dispatch choice as CreateCrypto128Bits.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Crypto> (JNIEnv.CallObjectMethod (Handle, id_createCrypto256Bits_Lcom_facebook_crypto_keychain_KeyChain_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Crypto> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createCrypto256Bits", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls of createDefaultCrypto.
		/// </summary>
		static Delegate cb_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute of CreateDefaultCrypto.
		/// </summary>
		static Delegate GetCreateDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_Handler ()
		{
			if (cb_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_ == null)
				cb_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_);
			return cb_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_;
		}

		/// <summary>
		/// Bridges a Java call into the managed override and returns the result as a local
		/// reference.
		/// </summary>
		static IntPtr n_CreateDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Facebook.Crypto.Conceal __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Conceal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.Crypto.Keychain.IKeyChain p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Keychain.IKeyChain> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDefaultCrypto (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.crypto']/class[@name='Conceal']/method[@name='createDefaultCrypto' and count(parameter)=1 and parameter[1][@type='com.facebook.crypto.keychain.KeyChain'] and count(exception)=0]"
		[Register ("createDefaultCrypto", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;", "GetCreateDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_Handler")]
		public virtual unsafe global::Com.Facebook.Crypto.Crypto CreateDefaultCrypto (global::Com.Facebook.Crypto.Keychain.IKeyChain p0)
		{
			// Cached ID for the direct virtual call path.
			if (id_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_ == IntPtr.Zero)
				id_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_ = JNIEnv.GetMethodID (class_ref, "createDefaultCrypto", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				global::Com.Facebook.Crypto.Crypto __ret;
				// Virtual dispatch for the exact type, otherwise a non-virtual call against
				// ThresholdClass.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Crypto> (JNIEnv.CallObjectMethod (Handle, id_createDefaultCrypto_Lcom_facebook_crypto_keychain_KeyChain_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Crypto> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createDefaultCrypto", "(Lcom/facebook/crypto/keychain/KeyChain;)Lcom/facebook/crypto/Crypto;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls of createPasswordBasedKeyDerivation.
		/// </summary>
		static Delegate cb_createPasswordBasedKeyDerivation;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type takes only env and this because the Java method has no parameters.
		/// </summary>
		static Delegate GetCreatePasswordBasedKeyDerivationHandler ()
		{
			if (cb_createPasswordBasedKeyDerivation == null)
				cb_createPasswordBasedKeyDerivation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreatePasswordBasedKeyDerivation);
			return cb_createPasswordBasedKeyDerivation;
		}

		/// <summary>
		/// No argument conversion is needed; only the target object is wrapped before the managed
		/// method runs.
		/// </summary>
		static IntPtr n_CreatePasswordBasedKeyDerivation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Facebook.Crypto.Conceal __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Conceal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreatePasswordBasedKeyDerivation ());
		}
#pragma warning restore 0169

		static IntPtr id_createPasswordBasedKeyDerivation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.crypto']/class[@name='Conceal']/method[@name='createPasswordBasedKeyDerivation' and count(parameter)=0 and count(exception)=0]"
		[Register ("createPasswordBasedKeyDerivation", "()Lcom/facebook/crypto/keygen/PasswordBasedKeyDerivation;", "GetCreatePasswordBasedKeyDerivationHandler")]
		public virtual global::Com.Facebook.Crypto.Keygen.PasswordBasedKeyDerivation CreatePasswordBasedKeyDerivation ()
		{
			// Method ID for the parameterless Java method, looked up once.
			if (id_createPasswordBasedKeyDerivation == IntPtr.Zero)
				id_createPasswordBasedKeyDerivation = JNIEnv.GetMethodID (class_ref, "createPasswordBasedKeyDerivation", "()Lcom/facebook/crypto/keygen/PasswordBasedKeyDerivation;");
			try {
				// There is no argument array, so the calls use the overloads without JValue
				// arguments. The dispatch choice matches the other methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Keygen.PasswordBasedKeyDerivation> (JNIEnv.CallObjectMethod (Handle, id_createPasswordBasedKeyDerivation), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Crypto.Keygen.PasswordBasedKeyDerivation> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createPasswordBasedKeyDerivation", "()Lcom/facebook/crypto/keygen/PasswordBasedKeyDerivation;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
