// Stand-in for Mono.Android's Java.Lang.Object: the managed peer base of every Java type. Here no
// JVM exists, so the handle is a plain number and GetObject finds nothing to wrap.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every Java-backed type. Holds a handle only so that generated bindings compile and
    /// run; the handle never refers to a Java object.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        IntPtr handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return GetType(); }
        }

        /// <summary>
        /// Wraps a Java handle; with no JVM there is never an object behind it.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return null;
        }

        public T JavaCast<T>() where T : class
        {
            return this as T;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(Object[] value)
        {
            return value == null ? null : new JavaArray(value);
        }

        public static implicit operator Object(int value)
        {
            return new Integer(value);
        }

        public static implicit operator Object(bool value)
        {
            return new Boolean(value);
        }

        public static explicit operator string(Object value)
        {
            return value == null ? null : value.ToString();
        }

        public static explicit operator int(Object value)
        {
            return ((Integer)value).IntValue();
        }

        public static explicit operator bool(Object value)
        {
            return ((Boolean)value).BooleanValue();
        }

        public static explicit operator Object[](Object value)
        {
            return value == null ? null : ((JavaArray)value).Items;
        }
    }

    /// <summary>
    /// An array boxed as one Java object (what Mono.Android converts an Object[] into).
    /// </summary>
    public class JavaArray : Object
    {
        public JavaArray(Object[] items)
        {
            Items = items;
        }

        public Object[] Items { get; private set; }
    }

    /// <summary>
    /// Stand-in for java.lang.Number.
    /// </summary>
    public abstract class Number : Object
    {
        public abstract double DoubleValue();

        public int IntValue()
        {
            return (int)DoubleValue();
        }
    }

    /// <summary>
    /// Stand-in for java.lang.Double.
    /// </summary>
    public sealed class Double : Number
    {
        readonly double value;

        public Double(double value)
        {
            this.value = value;
        }

        public override double DoubleValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Stand-in for java.lang.Integer.
    /// </summary>
    public sealed class Integer : Number
    {
        readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public override double DoubleValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public override bool Equals(object obj)
        {
            Integer other = obj as Integer;
            return other != null && other.value == value;
        }

        public override int GetHashCode()
        {
            return value;
        }
    }

    /// <summary>
    /// Stand-in for java.lang.Boolean.
    /// </summary>
    public sealed class Boolean : Object
    {
        readonly bool value;

        public Boolean(bool value)
        {
            this.value = value;
        }

        public bool BooleanValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value ? "true" : "false";
        }
    }
}
