// Stand-in for the Android Support Design library: TextInputLayout (its EditText, hint and
// error) and FloatingActionButton.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class TextInputLayout : LinearLayout
    {
        string error;

        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>The edit box inside the layout.</summary>
        public EditText EditText
        {
            get { return Android.App.Host.AllViews(this).OfType<EditText>().FirstOrDefault(); }
        }

        /// <summary>Setting an error turns the error on, as on Android.</summary>
        public string Error
        {
            get { return ErrorEnabled ? error : null; }
            set
            {
                error = value;
                if (!string.IsNullOrEmpty(value))
                    ErrorEnabled = true;
            }
        }

        public bool ErrorEnabled { get; set; }

        /// <summary>
        /// Only stored here; Android's TextInputLayout also takes the hint from the EditText added
        /// to it and clears it there, which this stub does not do.
        /// </summary>
        public string Hint { get; set; }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void Show()
        {
            Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = ViewStates.Gone;
        }

        public int Size { get; set; }
    }
}
