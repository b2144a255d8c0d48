/*
 * Reads and writes string values under subkeys of HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER. Every
 * single-value read goes through ReadString, which yields an empty string or null when nothing
 * usable is found. The typed overloads turn both into the caller's default and otherwise convert
 * the text with Converter. Writes turn ints and bools into text and go through WriteString, which
 * only opens existing subkeys, so HKCUCreateKey must make a new section first. The numbered-value
 * helpers treat a family of values named prefix1, prefix2 and so on as one list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    public class RegistryAccessor
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RegistryAccessor));

        public static string HKLMReadString(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.HKLMReadString(section, key, "");
            }
        }

        /// <summary>
        /// A value that is absent, unreadable or stored as an empty string all return the default,
        /// so an empty string cannot be told apart from a missing value.
        /// </summary>
        public static string HKLMReadString(string section, string key, string defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retVal = RegistryAccessor.ReadString(Registry.LocalMachine, section, key);

                if (string.IsNullOrEmpty(retVal))
                {
                    return defaultvalue;
                }

                return retVal;
            }
        }

        public static int HKLMReadInt(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.HKLMReadInt(section, key, 0);
            }
        }

        public static int HKLMReadInt(string section, string key, int defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retVal = RegistryAccessor.ReadString(Registry.LocalMachine, section, key);

                if (string.IsNullOrEmpty(retVal))
                {
                    return defaultvalue;
                }

                // The conversion sits outside ReadString's try block, so whatever Converter does
                // with non-numeric text reaches the caller unchanged.
                return Converter.ConvertFrom<int>(retVal);
            }
        }

        public static bool HKLMReadBool(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.HKLMReadBool(section, key, false);
            }
        }

        public static bool HKLMReadBool(string section, string key, bool defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retVal = RegistryAccessor.ReadString(Registry.LocalMachine, section, key);

                if (string.IsNullOrEmpty(retVal))
                {
                    return defaultvalue;
                }

                return Converter.ConvertFrom<bool>(retVal);
            }
        }

        public static int HKCUReadInt(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.HKCUReadInt(section, key, 0);
            }
        }

        public static int HKCUReadInt(string section, string key, int defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retVal = RegistryAccessor.ReadString(Registry.CurrentUser, section, key);

                if (string.IsNullOrEmpty(retVal))
                {
                    return defaultvalue;
                }

                return Converter.ConvertFrom<int>(retVal);
            }
        }

        public static bool HKCUReadBool(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.HKCUReadBool(section, key, false);
            }
        }

        public static bool HKCUReadBool(string section, string key, bool defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retVal = RegistryAccessor.ReadString(Registry.CurrentUser, section, key);

                if (string.IsNullOrEmpty(retVal))
                {
                    return defaultvalue;
                }

                return Converter.ConvertFrom<bool>(retVal);
            }
        }

        public static string HKCUReadString(string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            { 
                return RegistryAccessor.HKCUReadString(section, key, "");
            }
        }

        public static string HKCUReadString(string section, string key, string defaultvalue)
        {
            using (LogManager.GetTracer(Logger))
            {
                string retVal = RegistryAccessor.ReadString(Registry.CurrentUser, section, key);

                if (string.IsNullOrEmpty(retVal))
                {
                    return defaultvalue;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Runs as a deferred iterator: the key is opened only when enumeration starts and is
        /// closed when it finishes or the enumerator is disposed, and the tracer spans the same
        /// time. A missing section yields an empty sequence. Each value is cast to string, so a
        /// non-string value throws during enumeration, and nothing here catches it.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> HKCUReadValues(string section)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(section, false))
                {
                    if (masterKey != null)
                    {
                        foreach (string subKeyName in masterKey.GetValueNames())
                        {
                            yield return new KeyValuePair<string, string>(subKeyName, (string)masterKey.GetValue(subKeyName));
                        }
                    }
                }
            }
        }

        public static IEnumerable<string> HKCUReadNumberedValues(string section, string prefix)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.HKCUReadNumberedValues(section, prefix, 0);
            }
        }

        /// <summary>
        /// Returns a list that is filled at once. With a positive maxCount it reads prefix plus
        /// maxCount down to prefix plus 1 and skips gaps. For prefix File, maxCount 3, and only
        /// File1 and File3 set, the result is File3's value, then File1's. Otherwise it counts
        /// upward from 1 and stops at the first gap, so File1, File2 and File4 give only File1 and
        /// File2. A missing section gives an empty list.
        /// </summary>
        public static IEnumerable<string> HKCUReadNumberedValues(string section, string prefix, int maxCount)
        {
            using (LogManager.GetTracer(Logger))
            {
                List<string> returnValue = new List<string>();

                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(section, false))
                {
                    if (masterKey != null)
                    {
                        if (maxCount > 0)
                        {
                            for (int i = maxCount; i > 0; i--)
                            {
                                string val = (string)masterKey.GetValue(prefix + i);
                                if (val != null)
                                {
                                    returnValue.Add(val);
                                }
                            }
                        }
                        else
                        {
                            int i = 0;
                            while (true)
                            {
                                i++;
                                string val = (string)masterKey.GetValue(prefix + i);
                                if (val == null)
                                    break;
                                {
                                    returnValue.Add(val);
                                }
                            }
                        }
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Values are stored as strings so that the typed HKLM readers can convert them back.
        /// </summary>
        public static bool HKLMWrite(string section, string key, bool value)
        {
            using (LogManager.GetTracer(Logger))
            {
                string val = Converter.ConvertToString<string>(value);
                return WriteString(Registry.LocalMachine, section, key, val);
            }
        }

        public static bool HKLMWrite(string section, string key, int value)
        {
            using (LogManager.GetTracer(Logger))
            {
                string val = Converter.ConvertToString<string>(value);
                return WriteString(Registry.LocalMachine, section, key, val);
            }
        }

        public static bool HKLMWrite(string section, string key, string value)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WriteString(Registry.LocalMachine, section, key, value);
            }
        }

        public static bool HKCUWrite(string section, string key, bool value)
        {
            using (LogManager.GetTracer(Logger))
            {
                string val = Converter.ConvertToString<bool>(value);
                return RegistryAccessor.WriteString(Registry.CurrentUser, section, key, val);
            }
        }

        public static bool HKCUWrite(string section, string key, int value)
        {
            using (LogManager.GetTracer(Logger))
            {
                string val = Converter.ConvertToString<string>(value);
                return RegistryAccessor.WriteString(Registry.CurrentUser, section, key, val);
            }
        }

        public static bool HKCUWrite(string section, string key, string value)
        {
            using (LogManager.GetTracer(Logger))
            {
                return RegistryAccessor.WriteString(Registry.CurrentUser, section, key, value);
            }
        }

        /// <summary>
        /// CreateSubKey creates the whole path if it is missing or opens it if it exists.
        /// WriteString fails on a section that does not exist, so a new section needs this call
        /// first.
        /// </summary>
        public static void HKCUCreateKey(string section)
        {
            using (LogManager.GetTracer(Logger))
            {
                Registry.CurrentUser.CreateSubKey(section);
            }
        }

        /// <summary>
        /// Deletes prefix1 through prefix plus maxCount, ignoring numbers that have no value. A
        /// missing section does nothing. Errors from opening the key for writing are not caught
        /// here.
        /// </summary>
        public static void HKCUDeleteNumberedValues(string section, string prefix, int maxCount)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(section, true))
                {
                    if (masterKey != null)
                    {
                        for (int i = 1; i <= maxCount; i++)
                        {
                            masterKey.DeleteValue(prefix + i, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the section exists but the value does not, and an empty string when
        /// the section is missing or any exception occurs. That includes the cast failing on a
        /// value that is not a string, such as a DWORD, which is logged and reported as an empty
        /// string.
        /// </summary>
        private static string ReadString(RegistryKey machineOrUser, string section, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    using (RegistryKey masterKey = machineOrUser.OpenSubKey(section, false))
                    {
                        if (masterKey != null)
                        {
                            return (string)masterKey.GetValue(key);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Failed to read registry key " + key + " from " + section + ": " + e.Message);
                }

                return "";
            }
        }

        /// <summary>
        /// Returns true only after SetValue succeeds. It returns false, with a log entry, when the
        /// section does not exist or any exception is raised, such as when the process lacks write
        /// access to HKEY_LOCAL_MACHINE.
        /// </summary>
        private static bool WriteString(RegistryKey machineOrUser, string section, string key, string value)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    using (RegistryKey masterKey = machineOrUser.OpenSubKey(section, true))
                    {
                        if (masterKey != null)
                        {
                            masterKey.SetValue(key, value);
                            return true;
                        }

                        Logger.Error("Failed to write registry key " + key + " from " + section + ": masterKey = null");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Failed to write registry key " + key + " from " + section + ": " + e.Message);
                    return false;
                }
            }
        }
    }
}
