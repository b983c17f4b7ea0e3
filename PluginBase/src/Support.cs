using System;
using System.Text;

namespace PluginBase
{
    /// <summary>
    /// Contains Support Methods useful for Development
    /// </summary>
    public static class Support
    {
        /// <summary>
        /// this Method removes all tags (words surrounded by "&lt;" and "&gt;") from a string, and deletes all leading blanks and linebreaks
        /// </summary>
        /// <param name="textToStrip"></param>
        /// <returns></returns>
        public static string StripTags(string textToStrip)
        {
            // A null input throws from StringBuilder before the try block, so it is not caught.
            var retString = new StringBuilder(textToStrip);


            try
            {
                while (retString.ToString().Contains("<") || retString.ToString().Contains(">"))
                {
                    var start = retString.ToString().IndexOf("<");
                    var end = retString.ToString().IndexOf(">");
                    // Stops when a > precedes the next <, e.g. "a>b<c>" stops at once and keeps
                    // all of it; an unclosed < also ends the loop.
                    if (start < 0 || end < start)
                        break;

                    // Removes the < through the > inclusive: for "x<b>y", start 1, end 3, removes
                    // 3 characters giving "xy".
                    retString.Remove(start, (end - start) + 1);
                }
                // Only leading spaces and line breaks are trimmed; tabs and trailing whitespace
                // stay.
                return retString.ToString().TrimStart('\n', '\r', ' ');
            }
            catch(Exception)
            {
                return retString.ToString().TrimStart('\n', '\r', ' ');
            }

        }
       }
    }
