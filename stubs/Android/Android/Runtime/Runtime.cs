// Stand-in for Mono.Android's Android.Runtime: the JNI bridge types that generated bindings
// call. There is no JVM here: lookups return IntPtr.Zero and calls return nothing.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// A managed object that has (or could have) a Java peer.
    /// </summary>
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 16
    }

    /// <summary>
    /// Names the Java type or member a managed one binds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; private set; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// One JNI call argument.
    /// </summary>
    public struct JValue
    {
        readonly IntPtr value;

        public JValue(IntPtr value)
        {
            this.value = value;
        }

        public JValue(IJavaObject value)
        {
            this.value = value == null ? IntPtr.Zero : value.Handle;
        }

        public JValue(int value)
        {
            this.value = new IntPtr(value);
        }

        public JValue(long value)
        {
            this.value = new IntPtr(value);
        }

        public JValue(bool value)
        {
            this.value = new IntPtr(value ? 1 : 0);
        }
    }

    /// <summary>
    /// The JNI entry points the bindings use; with no JVM every lookup yields IntPtr.Zero.
    /// </summary>
    public static class JNIEnv
    {
        public static IntPtr FindClass(string classname)
        {
            return IntPtr.Zero;
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            return cachedJniClassHandle;
        }

        public static IntPtr GetFieldID(IntPtr kls, string name, string signature)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID)
        {
            return IntPtr.Zero;
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val)
        {
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : value.Handle;
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
        }

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod)
        {
            return IntPtr.Zero;
        }

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return IntPtr.Zero;
        }

        public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod)
        {
            return IntPtr.Zero;
        }

        public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
        {
            return IntPtr.Zero;
        }

        public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters)
        {
            return IntPtr.Zero;
        }

        public static unsafe IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
        {
            return IntPtr.Zero;
        }

        public static unsafe void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters)
        {
        }

        public static unsafe void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
        {
        }
    }

    /// <summary>
    /// Wraps callbacks for Java; the delegate is returned as it is.
    /// </summary>
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    /// <summary>
    /// The Java package to managed type mapping; nothing is ever looked up from Java here.
    /// </summary>
    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            if (mappings == null)
                return null;
            foreach (string mapping in mappings)
            {
                int colon = mapping.IndexOf(':');
                if (colon > 0 && mapping.Substring(0, colon) == javaType)
                    return mapping.Substring(colon + 1);
            }
            return null;
        }
    }

    /// <summary>
    /// Called by the generated Resource class to copy library resource ids; library ids are
    /// assigned by the designer itself here, so there is nothing to do.
    /// </summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    /// <summary>
    /// Extensions on Java objects; ToArray unboxes a Java array into its items.
    /// </summary>
    public static class JavaObjectExtensions
    {
        public static T[] ToArray<T>(this Java.Lang.Object value) where T : class
        {
            return value == null ? null : System.Array.ConvertAll(((Java.Lang.JavaArray)value).Items, item => item as T);
        }
    }
}
