using System;
using Microsoft.Phone.Controls;

namespace IxnoTro.WindowsPhone
{
    public static class Converters
    {
        /// <summary>
        /// Gets the calculated age.
        /// </summary>
        /// <param name="adtDateOfBirth">The adt date of birth.</param>
        /// <returns></returns>
        public static string GetCalculatedAge(DateTime adtDateOfBirth)
        {
            // Borrowing days uses the length of the previous month. Born on the 20th and today
            // the 5th, after a 30-day month, gives 15 days.
            var dtmTodaysDate = DateTime.Now;
            int intCalAge = 0;
            int intCalMonth = 0;
            int intCalDay = 0;

            intCalDay = dtmTodaysDate.Day - adtDateOfBirth.Day;
            intCalMonth = dtmTodaysDate.Month - adtDateOfBirth.Month;
            intCalAge = dtmTodaysDate.Year - adtDateOfBirth.Year;
            if (intCalDay < 0)
            {
                var dtmPreviousMonth = dtmTodaysDate.AddMonths(-1);
                intCalDay += DateTime.DaysInMonth(dtmPreviousMonth.Year, dtmPreviousMonth.Month);
                intCalMonth--;
            }
            if (intCalMonth < 0)
            {
                intCalMonth += 12;
                intCalAge--;
            }

            return string.Format("{0} Years, {1} Months, {2} Days ", intCalAge, intCalMonth, intCalDay);
        }

        /// <summary>
        /// Converts a nullable int into a non nullable zero or other value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static int SafeInt32(string value)
        {
            int i;
            // Null, empty, non-numeric or overflowing input gives 0.
            return !int.TryParse(value, out i) ? 0 : i;
        }

        /// <summary>
        /// Safes the boolean.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool SafeBoolean(string value)
        {
            bool b;
            // Only "true" or "false", in any case and with surrounding spaces, parse; anything
            // else gives false.
            return !Boolean.TryParse(value, out b) ? false : b;
        }

        /// <summary>
        /// Safes the date only.
        /// </summary>
        /// <param name="dateIn">The date in.</param>
        /// <returns></returns>
        public static DateTime SafeDateOnly(DateTime dateIn)
        {
            // Goes through the short date string in the current culture, so parsing it back relies
            // on that same culture.
            return (Convert.ToDateTime(dateIn.ToShortDateString()));
        }

        /// <summary>
        /// Creates the date time.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static DateTime CreateDateTime(DateTime date, DateTime time)
        {
            // Seconds are always set to zero, and the Kind of both inputs is dropped.
            return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
        }
    }
}
