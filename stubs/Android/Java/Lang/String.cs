// Stand-in for Mono.Android's Java.Lang.String and ICharSequence: text as a Java object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Java.Lang
{
    /// <summary>
    /// Stand-in for java.lang.CharSequence; ToString gives the text.
    /// </summary>
    public interface ICharSequence : IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
        string ToString();
    }

    /// <summary>
    /// A .NET string held as a Java object.
    /// </summary>
    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public int Length()
        {
            return value.Length;
        }

        public char CharAt(int index)
        {
            return value[index];
        }

        public override string ToString()
        {
            return value;
        }

        public override bool Equals(object obj)
        {
            String other = obj as String;
            return other != null && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public IEnumerator<char> GetEnumerator()
        {
            return value.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return value.GetEnumerator();
        }

        public static implicit operator String(string value)
        {
            return value == null ? null : new String(value);
        }
    }
}
