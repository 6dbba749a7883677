/*
 * Date picker dialog that reads a starting date from a TextView holding day-month-year text and
 * writes the picked date back in the same form. If a ReceivedParchuran is supplied, the picked
 * date is also stored on it and saved through the data service. The fields keep months 1-based and
 * convert them to and from the picker's 0-based months.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidTestApp.SharedData.Models;

namespace AndroidTestApp.Fragments
{
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// The 1-based day, month and year used to seed the picker.
        /// </summary>
        int day;
        int month;
        int year;

        TextView control;
        ReceivedParchuran receive;

        public DatePickerFragment()
        {
            // Used when the system recreates the dialog; it starts the picker at today.
            day = DateTime.Now.Day;
            month = DateTime.Now.Month;
            year = DateTime.Now.Year;
        }

        public DatePickerFragment(TextView date)
        {
            // The literal "Date" is the placeholder text and means no date is set yet, so the
            // picker starts at today.
            if (date.Text != "Date")
            {
                // The text is split on '-' into day, month and year. A part that is not a number
                // leaves its field at 0.
                int.TryParse(date.Text.Split('-')[0], out day);
                int.TryParse(date.Text.Split('-')[1], out month);
                int.TryParse(date.Text.Split('-')[2], out year);
            }
            else
            {
                day = DateTime.Now.Day;
                month = DateTime.Now.Month;
                year = DateTime.Now.Year;
            }
            control = date;
        }

        public DatePickerFragment(TextView date, ReceivedParchuran receive)
        {
            // Parses the text the same way as the single-argument constructor.
            if (date.Text != "Date")
            {
                int.TryParse(date.Text.Split('-')[0], out day);
                int.TryParse(date.Text.Split('-')[1], out month);
                int.TryParse(date.Text.Split('-')[2], out year);
            }
            else
            {
                day = DateTime.Now.Day;
                month = DateTime.Now.Month;
                year = DateTime.Now.Year;
            }
            control = date;
            this.receive = receive;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
            // The month is converted to the picker's 0-based form, so a stored month of 3 is
            // passed as 2.
            DatePickerDialog dialog = new DatePickerDialog(Activity, Resource.Style.DatePickerTheme, this, year, month - 1, day);
            return dialog;
        }

        /// <summary>
        /// Receives a 0-based month and adds 1, so picking the third month writes 3. The text has
        /// no zero padding and matches the form the constructors parse.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            if (control != null)
                control.Text =  $"{dayOfMonth}-{month + 1}-{year}";
            if (receive != null)
            {
                receive.ReceivedDate = $"{dayOfMonth}-{month + 1}-{year}";
                // The record is saved right away, on every pick.
                MainApplication.dataService.SaveReceivedParchuran(receive);
            }
        }
    }
}
