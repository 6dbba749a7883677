// Stand-in for Mono.Android's Android.Widget.TextView, EditText, Button and the compound
// buttons (CheckBox, RadioButton, Switch, ToggleButton) with RadioGroup: they keep their text,
// hint, error, checked state and raise the text and checked events when those change.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        List<ITextWatcher> watchers;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<BeforeTextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// The text shown. Setting it tells the text watchers and raises BeforeTextChanged,
        /// TextChanged and AfterTextChanged, as on Android.
        /// </summary>
        public virtual string Text
        {
            get { return text; }
            set { ChangeText(value ?? ""); }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return new Java.Lang.String(text); }
            set { ChangeText(value == null ? "" : value.ToString()); }
        }

        void ChangeText(string value)
        {
            string old = text;
            Java.Lang.String oldSequence = new Java.Lang.String(old);
            if (watchers != null)
            {
                foreach (ITextWatcher watcher in watchers.ToArray())
                    watcher.BeforeTextChanged(oldSequence, 0, old.Length, value.Length);
            }
            if (BeforeTextChanged != null)
                BeforeTextChanged(this, new BeforeTextChangedEventArgs(oldSequence, 0, old.Length, value.Length));
            text = value;
            Java.Lang.String sequence = new Java.Lang.String(value);
            if (watchers != null)
            {
                foreach (ITextWatcher watcher in watchers.ToArray())
                    watcher.OnTextChanged(sequence, 0, old.Length, value.Length);
            }
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs(sequence, 0, old.Length, value.Length));
            OnTextChanged(sequence, 0, old.Length, value.Length);
            EditableText editable = new EditableText(this);
            if (watchers != null)
            {
                foreach (ITextWatcher watcher in watchers.ToArray())
                    watcher.AfterTextChanged(editable);
            }
            if (AfterTextChanged != null)
                AfterTextChanged(this, new AfterTextChangedEventArgs(editable));
        }

        internal override bool TypeText(string value)
        {
            Text = value;
            return true;
        }

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        public void SetText(string value, BufferType type)
        {
            Text = value;
        }

        public void SetText(Java.Lang.ICharSequence value, BufferType type)
        {
            TextFormatted = value;
        }

        public void SetText(int resid)
        {
            Text = Context.GetString(resid);
        }

        public void Append(string value)
        {
            Text = text + value;
        }

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            if (watchers == null)
                watchers = new List<ITextWatcher>();
            watchers.Add(watcher);
        }

        public void RemoveTextChangedListener(ITextWatcher watcher)
        {
            if (watchers != null)
                watchers.Remove(watcher);
        }

        public virtual string Hint { get; set; }

        public Java.Lang.ICharSequence HintFormatted
        {
            get { return Hint == null ? null : new Java.Lang.String(Hint); }
            set { Hint = value == null ? null : value.ToString(); }
        }

        public void SetHint(int resid)
        {
            Hint = Context.GetString(resid);
        }

        /// <summary>The error shown beside the text (EditText), or null.</summary>
        public string Error { get; set; }

        public void SetError(string error, Drawable icon)
        {
            Error = error;
        }

        public InputTypes InputType { get; set; }

        /// <summary>The android:inputType of the layout, as written.</summary>
        internal string InputTypeName { get; set; }

        public bool IsPassword
        {
            get
            {
                InputTypes variation = InputType & (InputTypes)0xff0;
                return variation == InputTypes.TextVariationPassword || variation == InputTypes.NumberVariationPassword
                    || (InputTypeName != null && InputTypeName.Contains("Password") && !InputTypeName.Contains("visiblePassword"));
            }
        }

        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; set; }
        public float TextSize { get; set; }
        public Color CurrentTextColor { get; private set; }
        public int MaxLines { get; private set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        public void SetTextColor(Android.Content.Res.ColorStateList colors)
        {
            CurrentTextColor = new Color(colors.DefaultColor);
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = size;
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = Typeface.Create(tf, style);
        }

        public void SetTypeface(Typeface tf)
        {
            Typeface = tf;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

        public void SetLines(int lines)
        {
            MaxLines = lines;
        }

        public void SetSingleLine(bool singleLine)
        {
            MaxLines = singleLine ? 1 : 0;
        }

        public void SetHorizontallyScrolling(bool whether)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetTextAppearance(Context context, int resId)
        {
        }

        public void SetTextIsSelectable(bool selectable)
        {
        }

        public void SetSelection(int index)
        {
        }

        public void SetSelection(int start, int stop)
        {
        }

        /// <summary>
        /// The IME action key (Enter on the soft keyboard): EditorAction handlers first.
        /// </summary>
        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
        {
            if (EditorAction != null)
                EditorAction(this, new EditorActionEventArgs(true, actionCode, null));
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; private set; }
            public KeyEvent Event { get; private set; }
        }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        UnderlineText = 8,
        StrikeThruText = 16
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Focusable = true;
        }

        protected EditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SelectAll()
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }

        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Checked { get; set; }
    }

    /// <summary>
    /// A two-state button; a click toggles it.
    /// </summary>
    public abstract class CompoundButton : Button
    {
        bool isChecked;
        IOnCheckedChangeListener listener;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Setting a different value raises CheckedChange and tells the listener.
        /// </summary>
        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (listener != null)
                    listener.OnCheckedChanged(this, value);
                if (CheckedChange != null)
                    CheckedChange(this, new CheckedChangeEventArgs(value));
                RadioGroup group = Parent as RadioGroup;
                if (group != null && value)
                    group.ChildChecked(this);
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            this.listener = listener;
        }

        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }

        public void SetButtonDrawable(int resId)
        {
        }

        public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// A radio button is only checked by a click, never unchecked.
        /// </summary>
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context)
        {
        }

        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Holds radio buttons of which at most one is checked.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        int checkedId = -1;
        IOnCheckedChangeListener listener;

        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId
        {
            get { return checkedId; }
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            this.listener = listener;
        }

        public void Check(int id)
        {
            RadioButton button = FindViewById(id) as RadioButton;
            if (button != null)
                button.Checked = true;
            else
                SetChecked(id);
        }

        public void ClearCheck()
        {
            foreach (RadioButton button in Buttons())
                button.Checked = false;
            SetChecked(-1);
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams parameters)
        {
            base.AddView(child, index, parameters);
            RadioButton button = child as RadioButton;
            if (button != null && button.Checked)
                ChildChecked(button);
        }

        internal void ChildChecked(CompoundButton button)
        {
            foreach (RadioButton other in Buttons())
            {
                if (other != button && other.Checked)
                    other.Checked = false;
            }
            SetChecked(button.Id);
        }

        void SetChecked(int id)
        {
            if (checkedId == id)
                return;
            checkedId = id;
            if (listener != null)
                listener.OnCheckedChanged(this, id);
            if (CheckedChange != null)
                CheckedChange(this, new CheckedChangeEventArgs(id));
        }

        IEnumerable<RadioButton> Buttons()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                RadioButton button = GetChildAt(i) as RadioButton;
                if (button != null)
                    yield return button;
            }
        }

        public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; private set; }
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject
    {
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance
        {
            get { return new LinkMovementMethod(); }
        }
    }

    public class PasswordTransformationMethod : Java.Lang.Object
    {
        public static PasswordTransformationMethod Instance
        {
            get { return new PasswordTransformationMethod(); }
        }
    }
}
