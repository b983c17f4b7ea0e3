/*
 * Converts between DateTime and the compact text form yyyyMMddTHH:mm:ss, which is the form of
 * XML-RPC date values. Parsing falls back to the current local time when the text does not match.
 */
using System;
using System.Text.RegularExpressions;

namespace WordPressNet
{
    /// <summary>
    /// Converter methods
    /// </summary>
    static class Support
    {
        public static string DateTimeToIso8601(DateTime date)
        {
            // The month, day and time parts are zero-padded to two digits. The year is written
            // unpadded, so only four-digit years give the fixed-width form.
            return String.Format("{0}{1}{2}T{3}:{4}:{5}",
              date.Year,
              date.Month.ToString("D2"),
              date.Day.ToString("D2"),
              date.Hour.ToString("D2"),
              date.Minute.ToString("D2"),
              date.Second.ToString("D2"));
        }

        public static DateTime DateTimeFromIso8601(string date)
        {
            // The pattern is not anchored, so it matches the first such run of digits anywhere in
            // the text and ignores any timezone suffix. The int.Parse calls cannot fail on these
            // digit-only groups, but the DateTime constructor throws when a field is out of range,
            // for example month 13.
            var regex = new Regex(@"(?<year>[\d]{4})(?<month>[\d]{2})(?<day>[\d]{2})T(?<hour>[\d]{2}):(?<minute>[\d]{2}):(?<second>[\d]{2})");
            if (regex.IsMatch(date))
            {
                var m = regex.Match(date);
                return new DateTime(
                  int.Parse(m.Groups["year"].Value),
                  int.Parse(m.Groups["month"].Value),
                  int.Parse(m.Groups["day"].Value),
                  int.Parse(m.Groups["hour"].Value),
                  int.Parse(m.Groups["minute"].Value),
                  int.Parse(m.Groups["second"].Value));
            }
            // Text that does not match yields the current local time rather than an error, so
            // callers cannot tell a bad date from a real one.
            return DateTime.Now;
        }
    }
}
