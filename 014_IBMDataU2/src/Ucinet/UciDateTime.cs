/*
 * Converts day counts and seconds of the day to and from DateTime and TimeSpan values.
 * DateToInternal counts days with Gregorian leap rules, and a base shift makes internal day 0 fall
 * on 31 Dec 1967 and day 1 on 1 Jan 1968. InternalToDateTime estimates the year, corrects it with
 * DateToInternal and LeapYear, then finds the month from cumulative day counts.
 */
using System;

namespace IBM.Data.U2.Ucinet {
  /// <summary>
  /// Converts between internal day/time numbers and dates and times.
  /// </summary>
  class UciDateTime : UniRoot {
    /// <summary>
    /// Equals DateToInternal(1967, 12, 31): 717955 + 491 - 19 + 4 + 31 + 334.
    /// </summary>
    static readonly int m_U_BASE_DATE = 718796;

    /// <summary>
    /// Days before each month, indexed 1 to 13; index 13 is the year total, so a day of the year
    /// that reaches it leaves the loop and is rejected.
    /// </summary>
    static readonly int[] m_Dmsize1 =
        { 0, 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334, 365 };

    static readonly int[] m_Dmsize =
     { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

    static public System.DateTime InternalToDateTime(int pInternalValue) {
      DateTime ret;
      int y   = 0;
      int m   = 0;
      int d   = 0;
      int nt  = pInternalValue + m_U_BASE_DATE;
      int Try = (nt / 365);
      int yt  = Try - 1;
      int cen = yt / 100;

      // Subtracts the leap days counted before the year, in whole years, from the rough nt/365
      // estimate; the check below fixes any remaining one-year error.
      y = Try - (((yt >> 2) - cen + (cen >> 2))  / 365);

      int ytc = DateToInternal(y, 1, 1);

      if (ytc > nt) {
        y--;
        ytc -= 365 + LeapYear(y);
      }
      else {
        if ((ytc + 365 + LeapYear(y)) < nt)
          throw new UciException("Bad internal date");
      }

      int doy = nt - ytc;

      if (LeapYear(y) == 1) {
        m = 2;
        // From March on, doy drops by one to skip 29 Feb; a day that stops the loop at m == 3 is
        // in February, and d++ restores the lost day, so doy 59 gives 29 Feb.
        while (m < 14) {
          if (m == 3)
            doy--;
          if (doy < m_Dmsize1[m]) {
            m--;
            d = doy - m_Dmsize1[m] + 1;
            break;
          }
          m++;
        }

        if (m == 2) {
          d++;
        }
      }
      else {
        m = 2;

        while (m < 14) {
          if (doy < m_Dmsize1[m]) {
            m--;
            d = doy - m_Dmsize1[m] + 1;
            break;
          }
          m++;
        }
      }

      if (m >= 14) {
        throw new UciException("Bad internal date.");
      }
      ret = new System.DateTime(y, m, d);

      return ret;
    }

    static public System.TimeSpan InternalToTimeSpan(int pInternalValue) {
      int pHour   = pInternalValue / 3600;
      int pMinute = (pInternalValue % 3600) / 60;
      int pSecond = (pInternalValue % 3600) % 60;
      System.TimeSpan time = new System.TimeSpan(pHour, pMinute, pSecond);
      return time;
    }

    static public int TimeSpanToInternal(int pHour, int pMinute, int pSecond) {
      return (pHour * 3600 + pMinute * 60 + pSecond);
    }

    static public int DateTimeToInternal(int pYear, int pMmonth, int pDay) {
      return DateToInternal(pYear, pMmonth, pDay) - m_U_BASE_DATE;
    }

    static private int DateToInternal(int pYear, int pMmonth, int pDay) {
      int yearResult = 0;
      int yc         = 0;
      int yt         = pYear - 1;
      yc = yt / 100;

      yearResult = (pYear * 365) + (yt >> 2) - yc + (yc >> 2) + pDay;
      yearResult += m_Dmsize1[pMmonth];

      if (UciDateTime.LeapYear(pYear) == 1 && pMmonth > 2)
        yearResult++;

      return yearResult;
    }

    static private int LeapYear(int pYear) {
      int isLeapYear;

      if ((pYear % 4 != 0) || (pYear % 100 == 0 && pYear % 400 != 0))
        isLeapYear = 0;
      else
        isLeapYear = 1;

      return isLeapYear;
    }
  }
}
