/*
 * Couples three DateTimeUnit wheels into a year/month/day picker. Awake gives each unit the shared
 * curves, subscribes to its change event and then calls Init. SetDate, and any change on the year
 * or month wheel, keeps the day wheel's allowed range equal to the length of the chosen month. The
 * year, month and day fields mirror the wheels and are updated from their change events.
 */
using System;



using UnityEngine;



namespace Framework

{
    public class DateTimePicker : MonoBehaviour

    {

        public DateTimeUnit unitYear;



        public DateTimeUnit unitMonth;



        public DateTimeUnit unitDay;



        public AnimationCurve scaleCurve;



        public AnimationCurve colorCurve;



        public int year;



        public int month;



        public int day;



        /// <summary>
        /// Returns the picker already on this transform's object, adding one only when none is
        /// there.
        /// </summary>
        public static DateTimePicker Get(Transform transform)

        {

            DateTimePicker dtp = transform.GetComponent<DateTimePicker>();

            if (dtp == null)

            {

                dtp = transform.gameObject.AddComponent<DateTimePicker>();

            }

            return dtp;

        }



        /// <summary>
        /// The curves are assigned before Init because Init colours every grid through the colour
        /// curve.
        /// </summary>
        void Awake()

        {

            unitYear.scaleCurve = scaleCurve;

            unitYear.colorCurve = colorCurve;

            unitYear.eventValueChenged += OnYearChanged;



            unitMonth.scaleCurve = scaleCurve;

            unitMonth.colorCurve = colorCurve;

            unitMonth.eventValueChenged += OnMonthChanged;



            unitDay.scaleCurve = scaleCurve;

            unitDay.colorCurve = colorCurve;

            unitDay.eventValueChenged += OnDayChanged;



            unitYear.Init();

            unitMonth.Init();

            unitDay.Init();



        }



        public void SetDate(int year, int month, int day)

        {

            this.year = year;

            this.month = month;

            this.day = day;



            // DateTime.DaysInMonth throws ArgumentOutOfRangeException for a month outside 1..12 or
            // a year outside 1..9999. The limit is set before the day is reset because the reset
            // moves an out-of-range day back into range. SetDate(2023, 2, 31) gives a range of
            // 1..28, the day wheel settles on 28, and its change event then writes 28 back to day.
            int days = DateTime.DaysInMonth(year, month);

            unitYear.ResetCurrentValue(year);

            unitMonth.ResetCurrentValue(month);

            unitDay.SetLimitRange(1, days);

            unitDay.ResetCurrentValue(day);

        }



        private void OnYearChanged(int year)

        {

            this.year = year;

            // Only February depends on the year: going from 2024 to 2023 with day 29 shrinks the
            // range to 1..28, and the day wheel moves back to 28.
            int days = DateTime.DaysInMonth(year, month);

            unitDay.SetLimitRange(1, days);

            unitDay.ResetCurrentValue(day);

        }



        private void OnMonthChanged(int month)

        {

            this.month = month;

            // Uses the stored year. With day 31 and the month set to 4, the range becomes 1..30
            // and the day wheel settles on 30.
            int days = DateTime.DaysInMonth(year, month);

            unitDay.SetLimitRange(1, days);

            unitDay.ResetCurrentValue(day);

        }



        private void OnDayChanged(int day)

        {

            this.day = day;

        }

    }

}
