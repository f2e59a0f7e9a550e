/*
 * Splits a string such as "$12.50" into its non-digit, non-dot characters as currency and the
 * parsed number; val is 0 if parsing fails.
 */
using System;
using UnityEngine;

namespace Stuff
{
    public class String
    {
        public static void ParseValueAndCurrency(string s, out string currency, out double val)
		{
			currency = System.Text.RegularExpressions.Regex.Replace( s,"[0-9.]", string.Empty);
			double.TryParse( System.Text.RegularExpressions.Regex.Replace( s,"[^0-9.]", string.Empty), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val );
		}
    }
}
