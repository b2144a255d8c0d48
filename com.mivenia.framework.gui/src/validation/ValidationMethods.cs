/*
 * Static validation checks used by the rule classes. Each check takes the raw property value,
 * decides success and returns a ValidationMethodResult. Its parameters become format arguments
 * after the property name, so {1}, {2} and so on in a rule's message template refer to them.
 * RangeValidation reads display labels through a resource manager that is fetched once from the
 * application's root services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;


namespace com.mivenia.framework.gui.validation
{
    public static class ValidationMethods
    {
        /// <summary>
        /// Resolved when the class is initialized, not on each call.
        /// </summary>
        public static IResourceManager ResourceManager = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();

        public static ValidationMethodResult DirectoryExistenceValidation(object pathVal)
        {
            // Directory.Exists returns false for null or an invalid path, so those values fail.
            // The null argument gives no parameters, which leaves only the property name for the
            // message.
            return new ValidationMethodResult(Directory.Exists((string)pathVal), null);
        }

        public static ValidationMethodResult MandatoryValidation(object value)
        {
            // Fails on null, DBNull, whitespace-only strings, DateTime.MinValue, NaN doubles and
            // Int32.MinValue, which all stand for empty here. Every other value passes, including
            // 0 and false.
            return new ValidationMethodResult( !(value == null || value == DBNull.Value ||
                                                 //empty string
                                                 (value is string && ((string)value).Trim().Length <= 0) ||
                                                 //empty timestamp
                                                 (value is DateTime && (DateTime)value == DateTime.MinValue) ||
                                                 //NaN float
                                                 (value is double && Double.IsNaN((Double)value)) ||
                                                 //NaN int
                                                 (value is int && (int)value == Int32.MinValue)
                                             ), null
                                             );
        }
        public static ValidationMethodResult StringLengthValidation(object value, int maxLength)
        {
            // Success compares the trimmed length, while the reported length is untrimmed.
            // Example: "ab  " with maxLength 2 passes. The parameters are maxLength, the length
            // and the value.
            return new ValidationMethodResult(!(value is string && ((string)value).Trim().Length > maxLength),
                                              maxLength, (value != null) ? ((string)value).Length : 0, value);
        }

        public static ValidationMethodResult StringCaseValidation( object value, bool needsUpcase, string messageTemplate )
        {
            string valStr = value as string;
            // Only the first character is checked, and empty or non-string values pass. A first
            // character that has no case, such as a digit, fails either requirement. A failure
            // carries its own template, formatted with the string and needsUpcase and without the
            // property name.
            if( !String.IsNullOrEmpty( valStr ) && ( needsUpcase && !Char.IsUpper( valStr[0] ) || !needsUpcase && !Char.IsLower( valStr[0] ) ) ) {
                return new ValidationMethodResult( messageTemplate, new[] {valStr, (object) needsUpcase});
            }
            return ValidationMethodResult.Ok;
        }

        public static ValidationMethodResult RangeValidation(object value, object rangeBegin, object rangeEnd, bool allowBoundaries)
        {
            // if no value is given (null) -> success or original min / max value of int would fail validation
            if (value == null)
                return ValidationMethodResult.Ok;

            // Both labels start as the "undefiniert" label and keep it when the value is not
            // comparable. A missing bound gets the "unbegrenzt" label instead.
            bool success = true;
            string rangeBeginMessage = ResourceManager.GetLabel("undefiniert");
            string rangeEndMessage = ResourceManager.GetLabel("undefiniert");
            IComparable begin = rangeBegin as IComparable;
            IComparable end = rangeEnd as IComparable;
            IComparable compareVal = value as IComparable;
            // A non-null value that is not IComparable fails. When both bounds are null, any
            // comparable value passes.
            if (compareVal == null)
                success = false;
            else if (begin != null || end != null)
            {
                Type compareType = compareVal.GetType();
                if (begin != null)
                {
                    Type beginType = begin.GetType();
                    // A bound whose type differs from the value's type is converted with its
                    // TypeConverter when possible, and the message then shows the converted bound.
                    // When conversion is not possible and the value is a decimal, the bound's text
                    // is parsed as a decimal instead.
                    if (beginType != compareType)
                    {
                        rangeBeginMessage = begin.ToString();
                        TypeConverter tc = TypeDescriptor.GetConverter(beginType);
                        if (tc.CanConvertTo(compareType))
                        {
                            begin = (IComparable)tc.ConvertTo(begin, compareType);
                            if (begin != null)
                                rangeBeginMessage = begin.ToString();
                        }
                        else
                        {
                            try
                            {
                                // Fallback for a decimal value: a non-decimal bound is parsed as
                                // decimal. If parsing fails the bound becomes null and that side is
                                // left unchecked.
                                if ((!(begin is decimal)) &&
                                    value is decimal)
                                    begin = Decimal.Parse(begin.ToString());
                            }
                            catch (Exception)
                            {
                                begin = null;
                            }
                        }
                    }
                    else rangeBeginMessage = begin.ToString();
                }
                else rangeBeginMessage = ResourceManager.GetLabel("unbegrenzt");
                if (end != null)
                {
                    rangeEndMessage = end.ToString();
                    Type endType = end.GetType();
                    if (endType != compareType)
                    {
                        TypeConverter tc = TypeDescriptor.GetConverter(endType);
                        if (tc.CanConvertTo(compareType))
                        {
                            end = (IComparable)tc.ConvertTo(end, compareType);
                            if (end != null)
                                rangeEndMessage = end.ToString();
                        }
                        else
                        {
                            try
                            {
                                if ((!(end is decimal)) &&
                                    value is decimal)
                                    end = Decimal.Parse(end.ToString());
                            }
                            catch (Exception)
                            {
                                end = null;
                            }
                        }
                    }
                    else rangeEndMessage = end.ToString();
                }
                else rangeEndMessage = ResourceManager.GetLabel("unbegrenzt");
                // With allowBoundaries, a value equal to a bound passes; without it, the bound
                // itself fails. Example: for the range 1 to 10, the value 10 passes only with
                // allowBoundaries, and 11 fails either way.
                if (allowBoundaries)
                {
                    if ((begin != null && begin.CompareTo(compareVal) > 0) ||
                        (end != null && end.CompareTo(compareVal) < 0))
                        success = false;
                }
                else if ((begin != null && begin.CompareTo(compareVal) >= 0) ||
                         (end != null && end.CompareTo(compareVal) <= 0))
                    success = false;
            }
            // The two labels become {1} and {2} in the message, after the property name as {0}.
            return new ValidationMethodResult(success, rangeBeginMessage, rangeEndMessage);
        }

        public static ValidationMethodResult ValueCompareValidation(double begin, double end, bool allowEquality)
        {
            bool success;
            // Passes when begin is below end, or equal to it with allowEquality. Example: begin 5
            // and end 5 pass only with allowEquality. Both numbers are returned as message
            // parameters.
            success = allowEquality
                          ? begin <= end
                          : begin < end;

            return new ValidationMethodResult(success, begin, end);
        }

        public static ValidationMethodResult ListNotEmptyValidation( object value )
        {
            // Fails for null and for any non-enumerable value. An enumerable passes as soon as its
            // first MoveNext succeeds, so at most one element is read, and a non-empty string
            // therefore passes.
            bool success = false;
            IEnumerable enumerablePrp = value as IEnumerable;

            if( enumerablePrp != null ) {
                IEnumerator enumerator = enumerablePrp.GetEnumerator();
                
                if(enumerator.MoveNext()) {
                    success = true;
                }
            }
            return new ValidationMethodResult(success);
        }

        public static ValidationMethodResult ListItemsUniqueValidation(object value)
        {
            // The collection stays null for a null or non-enumerable value, which leaves
            // duplicates empty and returns Ok.
            IList<object> collection = null;
            IEnumerable enumerablePrp = value as IEnumerable;

            if (enumerablePrp != null)
            {
                collection = new List<object>();
                IEnumerator enumerator = enumerablePrp.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    collection.Add(enumerator.Current);
                }
            }

            List<object> duplicates = new List<object>();

            if (collection != null)
            {
                // Every ordered pair of distinct positions is compared, so an item is added once
                // for each other item equal to it. Example: [1, 2, 1] adds 1 twice, and three
                // equal items add that item six times.
                for (int i = 0; i < collection.Count; i++)
                {
                    for (int j = 0; j < collection.Count; j++)
                    {
                        if (j != i)
                        {
                            if (Equals(collection[i], collection[j]))
                            {
                                duplicates.Add(collection[i]);
                            }
                        }
                    }
                }
            }
            ValidationMethodResult result;

            if (duplicates.Count > 0)
            {
                // Joins the duplicates with ", " into one parameter, {1} in the message. For [1,
                // 2, 1] that gives "1, 1".
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < duplicates.Count; i++)
                {
                    if (i < duplicates.Count - 1)
                    {
                        sb.Append(duplicates[i] + ", ");
                    }
                    else
                    {
                        sb.Append(duplicates[i]);
                    }
                }
                result = new ValidationMethodResult(false, sb.ToString());
            }
            else
            {
                result = ValidationMethodResult.Ok;
            }
            return result;
        }
    }
}
