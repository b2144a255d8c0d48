/*
 * Static string helpers: a loose e-mail address check, a date-time format for filters, filename
 * sanitising, replacement of umlauts, ß, non-breaking spaces and newlines, a format call that
 * swallows errors, and prefix or '*'-substring matching. The combined cleaning variants replace
 * newlines first and then call EntferneUmlaute and EntferneSonderzeichen, and each cleaning step
 * logs its input and output. Most methods run inside a tracer scope from LogManager.
 */
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services;
using System.Collections.Generic;
using System;

namespace com.mivenia.framework.common
{
    public static class StringManipulation
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(StringManipulation));

        /// <summary>
        /// <para>Prüft, ob es sich bei einer Adresse um eine Email-Adresse handelt.</para>
        /// </summary>
        /// <param name="address">zu pruefende Email-Adresse</param>
        /// <returns>Email-Adresse ist gueltig / ungueltig</returns>
        public static bool CheckEmailAddress(string address)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Null or empty input falls through to false without any warning being logged.
                if (!string.IsNullOrEmpty(address))
                {
                    if (address.Contains("@"))
                    {
                        string[] atParts = address.Split('@');
                        if (atParts[0].Length > 0 && atParts[1].Length > 0)
                        {
                            string secondPart = atParts[1];
                            if (secondPart.Contains("."))
                            {
                                string[] dotParts = secondPart.Split('.');
                                if (dotParts[0].Length > 1 && dotParts[1].Length > 1)
                                {
                                    if (dotParts[1].Length <= 4)
                                        return true;

                                    Logger.Warn("Emailaddress check failed: top level domain length needs to be <=3");
                                }
                                else
                                    Logger.Warn("Emailaddress check failed: domain is wrong");
                            }
                            else
                                Logger.Warn("Emailaddress check failed: address does not conatain '.'");
                        }
                        else
                            Logger.Warn("Emailaddress check failed: '@' at wrong position");
                    }
                    else
                        Logger.Warn("Emailaddress check failed: address does not contain '@'");
                }
                return false;
            }
        }

        /// <summary>
        /// Formatiert einen Parameter vom Typ DateTime in einen String, der in Filter von Management Studio verwendet werden kann.
        /// </summary>
        public static string ToFilterDateTimeString(DateTime dt)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The culture's short date is followed by Hour and Minute as plain integers
                // without padding, so 9:05 in the morning yields "9:5" after the date.
                return dt.ToShortDateString() + " " + dt.Hour + ":" + dt.Minute;
            }
        }

        /// <summary>
        /// Spaces, quotes, newlines, path separators, dots, hyphens and the other listed
        /// punctuation all become '_'. Null input throws on the first Replace.
        /// </summary>
        public static string UmwandlungFuerDateisystem(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                string result = filename.Replace(' ', '_');
                result = result.Replace('!', '_');
                result = result.Replace(':', '_');
                result = result.Replace('\\', '_');
                result = result.Replace('/', '_');
                result = result.Replace('?', '_');
                result = result.Replace('~', '_');
                result = result.Replace('+', '_');
                result = result.Replace('>', '_');
                result = result.Replace('<', '_');
                result = result.Replace('|', '_');
                result = result.Replace('.', '_');
                result = result.Replace('-', '_');
                result = result.Replace("\"", "_");
                result = result.Replace("\r", "_");
                result = result.Replace("\n", "_");
                result = result.Replace('´', '_');
                result = result.Replace('`', '_');
                result = result.Replace('\'', '_');
                // This collapses underscore pairs in a single non-overlapping pass: "a b" with two
                // spaces becomes "a_b", but three underscores in a row become two.
                result = result.Replace("__", "_");
                Logger.InfoFormat("Filename {0} was converted to {1}", filename, result);
                return result;
            }
        }

        public static string EntferneUmlauteUndSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string result = "";
                // Null input yields an empty string, which is still logged.
                if (msg != null)
                {
                    // Only the exact platform newline sequence is replaced, by the two characters
                    // backslash and n, so multi-line text stays on one line. Other line-break
                    // characters pass through unchanged.
                    result = msg.Replace(Environment.NewLine, @"\n");
                    result = EntferneUmlaute(result);
                    result = EntferneSonderzeichen(result);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, result);
                return result;
            }
        }

        public static string EntferneSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string result = "";
                if (msg != null)
                {
                    result = msg.Replace(Environment.NewLine, @"\n");
                    result = EntferneSonderzeichen(result);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, result);
                return result;
            }
        }

        /// <summary>
        /// Removes non-breaking spaces (U+00A0) and writes the six umlaut letters as two letters
        /// each, so "Öl für" becomes "Oel fuer". ß is left to EntferneSonderzeichen, and null gives
        /// an empty string.
        /// </summary>
        public static string EntferneUmlaute(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string result = "";
                if (msg != null)
                {
                    result = msg.Replace("\u00A0", "");
                    result = result.Replace("\u00A0", "");
                    result = result.Replace("ä", "ae");
                    result = result.Replace("Ä", "Ae");
                    result = result.Replace("ö", "oe");
                    result = result.Replace("Ö", "Oe");
                    result = result.Replace("Ü", "Ue");
                    result = result.Replace("ü", "ue");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, result);
                return result;
            }
        }

        /// <summary>
        /// Removes non-breaking spaces and replaces ß with "ss", so "Straße" becomes "Strasse".
        /// Null gives an empty string.
        /// </summary>
        public static string EntferneSonderzeichen(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string result = "";
                if (msg != null)
                {
                    result = msg.Replace("\u00A0", "");
                    result = result.Replace("\u00A0", "");
                    result = result.Replace("ß", "ss");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, result);
                return result;
            }
        }

        /// <summary>
        /// Formats the format string to C# format string without triggering errors if parameters are empty or wrong
        /// </summary>
        /// <param name="format">format string in C#</param>
        /// <param name="parameters">parameters order as given into string.format()</param>
        /// <returns>formatted string or empty if error</returns>
        public static string FormatStringSafe(this string format, params object[] parameters)
        {
            // A null or empty format gives an empty string. Any exception from string.Format, for
            // example "{1}" with only one parameter or a null parameter array, is logged at Info
            // level and also yields an empty string rather than a partial result.
            if (string.IsNullOrEmpty(format))
                return string.Empty;
            string output = string.Empty;
            try
            {
                output = string.Format(format, parameters);
            }
            catch (Exception ex)
            {
                Logger.Info("Stringmanipulation: " + ex);
            }
            return output;
        }

        /// <summary>
        /// Proves According to specified criterea
        /// </summary>
        /// <param name="criteria">Wenn dieses mit einem * beginnt, wird auf Zeichenfolgenteil geprüft,
        /// ansonsten auf ein Anfang der Zeichenfolge</param>
        public static bool Matches(IEnumerable<string> ckeck, string criteria)
        {
            // Empty criteria match everything, even an empty sequence. Otherwise the method
            // returns true at the first non-empty element that matches, and null elements are
            // skipped.
            if (string.IsNullOrEmpty(criteria))
                return true;
            foreach (string str in ckeck)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // Without a leading '*', an element must start with criteria, ignoring case.
                    // With '*', the rest of criteria may occur anywhere, so "XAbY" matches "*ab"
                    // but not "ab". A lone '*' leaves an empty search text, which IndexOf finds at
                    // position 0 in every non-empty element.
                    if (!criteria.StartsWith("*"))
                    {
                        if (str.StartsWith(criteria, StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                    else
                    {
                        string tmp = criteria.Substring(1);
                        if (str.IndexOf(tmp, StringComparison.OrdinalIgnoreCase) >= 0)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Proves According to specified criterea
        /// </summary>
        /// <param name="criteria">Wenn dieses mit einem * beginnt, wird auf Zeichenfolgenteil geprüft,
        /// ansonsten auf ein Anfang der Zeichenfolge</param>
        public static bool Matches(this string checkVal, string criteria)
        {
            // Unlike the sequence overload, empty criteria give false here. checkVal must not be
            // null, because StartsWith or IndexOf is called on it directly.
            if (string.IsNullOrEmpty(criteria))
                return false;
            if (!criteria.StartsWith("*"))
            {
                if (checkVal.StartsWith(criteria, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            else
            {
                string tmp = criteria.Substring(1);
                if (checkVal.IndexOf(tmp, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

    }
}
