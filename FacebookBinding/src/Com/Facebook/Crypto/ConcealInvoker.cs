/*
 * Concrete subclass of the abstract Conceal used to wrap existing Java objects by handle; its
 * ThresholdType is its own type, so calls dispatch virtually.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Crypto {
	[global::Android.Runtime.Register ("com/facebook/crypto/Conceal", DoNotGenerateAcw=true)]
	internal class ConcealInvoker : Conceal {
		public ConcealInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConcealInvoker); }
		}
	}
}
