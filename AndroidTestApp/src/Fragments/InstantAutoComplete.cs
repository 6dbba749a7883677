/*
 * An AutoCompleteTextView that can show its suggestion list before anything is typed, and opens
 * that list whenever it gains focus or is attached to a window while focused. Once
 * setShowAlways(true) is called, EnoughToFilter always reports true. That makes the dropdown check
 * pass on focus and attach without any typed characters.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace AndroidTestApp.Fragments
{

    public class InstantAutoComplete : AutoCompleteTextView
    {
        private bool showAlways;

        public InstantAutoComplete(Context context) : base(context)
        {
        }

        public InstantAutoComplete(Context arg0, IAttributeSet arg1) : base(arg0, arg1)
        {
        }

        public InstantAutoComplete(Context arg0, IAttributeSet arg1, int arg2) : base(arg0, arg1, arg2)
        {
        }

        public void setShowAlways(bool showAlways)
        {
            this.showAlways = showAlways;
        }

        public override bool EnoughToFilter()
        {
            // With showAlways false this falls back to the base threshold check on the number of
            // typed characters.
            return showAlways || base.EnoughToFilter();
        }

        protected override void OnFocusChanged(bool focused, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            // Any exception from the base handler or from opening the dropdown is swallowed here,
            // so focus changes never throw.
            try
            {
                base.OnFocusChanged(focused, direction, previouslyFocusedRect);
                showDropDownIfFocused();
            }
            catch (Exception)
            {

            }
        }

        private void showDropDownIfFocused()
        {
            try
            {
                // All three conditions must hold: enough text or showAlways, current focus, and a
                // visible window.
                if (EnoughToFilter() && IsFocused
                    && WindowVisibility == ViewStates.Visible)
                {
                    ShowDropDown();
                }
            }
            catch (Exception)
            {

            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Covers a view that already holds focus when it is attached, where OnFocusChanged
            // would not fire again.
            showDropDownIfFocused();
        }
    }
}
