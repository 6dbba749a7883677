// Stand-in for Mono.Android's Android.Widget.TextView, EditText, Button and the compound
// buttons (CheckBox, RadioButton, Switch) with RadioGroup: they keep their text, hint, error and
// checked state and raise the text and checked events when those change.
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
    /// <summary>
    /// Imitates Android's text widgets. Setting Text stores the new string and then raises
    /// TextChanged, OnTextChanged and AfterTextChanged in that order. A compound button toggles on
    /// click and raises CheckedChange only on a real change. A checked child of a RadioGroup makes
    /// the group uncheck its other radio buttons and report the new id.
    /// </summary>
    public class TextView : View
    {
        string text = "";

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
        /// <summary>
        /// The text shown. Setting it raises TextChanged and AfterTextChanged, as on Android.
        /// </summary>
        public virtual string Text
        {
            get { return text; }
            set { ChangeText(value ?? ""); }
        }

        void ChangeText(string value)
        {
            string old = text;
            text = value;
            // No BeforeTextChanged is raised here, unlike Android, which tells text watchers
            // before the text changes.
            Java.Lang.String sequence = new Java.Lang.String(value);
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs(sequence, 0, old.Length, value.Length));
            OnTextChanged(sequence, 0, old.Length, value.Length);
            EditableText editable = new EditableText(this);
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

        public void SetText(int resid)
        {
            Text = Context.GetString(resid);
        }

        public void Append(string value)
        {
            Text = text + value;
        }

        public virtual string Hint { get; set; }

        /// <summary>The error shown beside the text (EditText), or null.</summary>
        public string Error { get; set; }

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
        /// <summary>
        /// SetTextColor, SetMaxLines and SetHorizontallyScrolling ignore their arguments here and
        /// change nothing, unlike Android.
        /// </summary>
        public void SetTextColor(Color color)
        {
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
        }

        public void SetHorizontallyScrolling(bool whether)
        {
        }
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

    /// <summary>
    /// A two-state button; a click toggles it.
    /// </summary>
    public abstract class CompoundButton : Button
    {
        bool isChecked;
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
        /// Setting a different value raises CheckedChange.
        /// </summary>
        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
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

        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // Always returns true here, whereas Android's CompoundButton returns whether a click
            // listener handled the click.
            return true;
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
    }

    /// <summary>
    /// Holds radio buttons of which at most one is checked.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        int checkedId = -1;
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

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
            // When a child without an id is added, Android's RadioGroup gives it a generated id;
            // this stub does not, so such a button reports whatever Id it already has.
            SetChecked(button.Id);
        }

        void SetChecked(int id)
        {
            if (checkedId == id)
                return;
            checkedId = id;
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

