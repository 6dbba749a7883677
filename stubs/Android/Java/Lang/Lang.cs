// Stand-in for Mono.Android's java.lang helpers the app uses: Runnable, Throwable/Exception,
// JavaSystem and Class (reflection over the managed type).
using System;

namespace Java.Lang
{
    /// <summary>
    /// Stand-in for java.lang.Runnable.
    /// </summary>
    public interface IRunnable : Android.Runtime.IJavaObject, IDisposable
    {
        void Run();
    }

    /// <summary>
    /// A Runnable over a .NET delegate.
    /// </summary>
    public class Runnable : Object, IRunnable
    {
        readonly Action action;

        public Runnable(Action action)
        {
            this.action = action;
        }

        public void Run()
        {
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// Stand-in for java.lang.Throwable: a .NET exception, as in Mono.Android.
    /// </summary>
    public class Throwable : System.Exception, Android.Runtime.IJavaObject
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(string message, System.Exception inner) : base(message, inner)
        {
        }

        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        public void Dispose()
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Stand-in for java.lang.System.
    /// </summary>
    public static class JavaSystem
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static long NanoTime()
        {
            return (long)(clock.ElapsedTicks * (1000000000.0 / System.Diagnostics.Stopwatch.Frequency));
        }

        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Ends the app: every activity is closed (the process itself stays, it is the device's).
        /// </summary>
        public static void Exit(int status)
        {
            Android.App.Host.Exit();
        }
    }

    /// <summary>
    /// Stand-in for java.lang.Class over a managed type.
    /// </summary>
    public sealed class Class : Object
    {
        readonly Type type;

        Class(Type type)
        {
            this.type = type;
        }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        public string Name
        {
            get { return type.FullName; }
        }

        /// <summary>
        /// Finds a static or instance field or property of the type by name (Java's static
        /// fields are properties in the bindings); throws NoSuchFieldException when there is none.
        /// </summary>
        public Reflect.Field GetDeclaredField(string name)
        {
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase;
            System.Reflection.MemberInfo member = (System.Reflection.MemberInfo)type.GetField(name, flags) ?? type.GetProperty(name, flags);
            if (member == null)
                throw new NoSuchFieldException(name);
            return new Reflect.Field(member);
        }
    }

    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang.Reflect
{
    /// <summary>
    /// Stand-in for java.lang.reflect.Field over a managed field or property.
    /// </summary>
    public sealed class Field : Java.Lang.Object
    {
        readonly System.Reflection.MemberInfo member;

        internal Field(System.Reflection.MemberInfo member)
        {
            this.member = member;
        }

        public bool Accessible { get; set; }

        public void Set(Java.Lang.Object obj, Java.Lang.Object value)
        {
            System.Reflection.FieldInfo field = member as System.Reflection.FieldInfo;
            if (field != null)
            {
                if (!field.IsInitOnly && !field.IsLiteral)
                    field.SetValue(obj, value);
                return;
            }
            System.Reflection.PropertyInfo property = (System.Reflection.PropertyInfo)member;
            if (property.CanWrite)
                property.SetValue(obj, value);
        }
    }
}

namespace Java.Lang
{
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException()
        {
        }

        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang
{
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException(string message) : base(message)
        {
        }
    }
}
