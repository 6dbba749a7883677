// Stand-in for Mono.Android's Android.Text: text-change events, IEditable, input types and
// spannable text (spans recorded only).
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        NumberVariationPassword = 16,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288
    }

    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }

    /// <summary>
    /// Editable text, as a text watcher sees it after a change.
    /// </summary>
    public interface IEditable : ICharSequence
    {
        /// <summary>
        /// Only Clear is declared here; Android's IEditable also has Append, Insert, Delete,
        /// Replace and more.
        /// </summary>
        void Clear();
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; private set; }
    }

    /// <summary>
    /// Text with styling spans (the spans are kept, not rendered).
    /// </summary>
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly System.Text.StringBuilder text;
        readonly List<Java.Lang.Object> spans = new List<Java.Lang.Object>();

        public SpannableStringBuilder()
        {
            text = new System.Text.StringBuilder();
        }

        public SpannableStringBuilder(string text)
        {
            this.text = new System.Text.StringBuilder(text ?? "");
        }

        public SpannableStringBuilder(ICharSequence text) : this(text == null ? null : text.ToString())
        {
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Only the span object is kept and start, end and flags are ignored, so out-of-range
            // positions raise nothing here, where Android throws an IndexOutOfBoundsException.
            spans.Add(what);
        }

        public SpannableStringBuilder Append(string value)
        {
            text.Append(value);
            return this;
        }

        public SpannableStringBuilder Append(ICharSequence value)
        {
            text.Append(value == null ? "null" : value.ToString());
            return this;
        }

        public void Clear()
        {
            text.Clear();
        }

        public int Length()
        {
            return text.Length;
        }

        public char CharAt(int index)
        {
            return text[index];
        }

        public override string ToString()
        {
            return text.ToString();
        }

        public IEnumerator<char> GetEnumerator()
        {
            return text.ToString().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The text of an edit box as an IEditable (what AfterTextChanged hands over).
    /// </summary>
    internal sealed class EditableText : Java.Lang.Object, IEditable
    {
        readonly Android.Widget.TextView view;

        public EditableText(Android.Widget.TextView view)
        {
            this.view = view;
        }

        public void Clear()
        {
            view.Text = "";
        }

        public int Length()
        {
            return view.Text.Length;
        }

        public char CharAt(int index)
        {
            return view.Text[index];
        }

        public override string ToString()
        {
            return view.Text;
        }

        public IEnumerator<char> GetEnumerator()
        {
            return view.Text.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        /// <summary>
        /// The color is dropped, while Android's span keeps it and reports it back as
        /// ForegroundColor.
        /// </summary>
        public ForegroundColorSpan(Android.Graphics.Color color)
        {
        }
    }
}
