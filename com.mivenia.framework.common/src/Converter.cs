/*
 * Converts values to and from types through TypeDescriptor converters, using one shared culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.framework.common
{
	public static class Converter
	{
		#region Fields

		/// <summary>
		/// Captured once from the current culture when the class is initialized. Later culture
		/// changes on a thread are not seen unless SetCulture is called, and the value is shared by
		/// all threads.
		/// </summary>
		public static CultureInfo MyCultureInfo = CultureInfo.CurrentCulture;

		#endregion

		#region meths

		public static void SetCulture(CultureInfo cultureInfo)
		{
			MyCultureInfo = cultureInfo;
		}

		public static string ConvertToString<T>(object obj)
		{
			Assert.AssertNotNull(obj, "obj");
			// Uses the converter of T, while ConvertTo below uses the converter of the object's
			// own type.
			return TypeDescriptor.GetConverter(typeof (T)).ConvertToString(null, MyCultureInfo, obj);
		}

		public static T ConvertFrom<T>(this object obj)
		{
			Assert.AssertNotNull(obj, "obj");
			// An extension method on any object; the cast throws InvalidCastException if the
			// converter returns another type.
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(null, MyCultureInfo, obj);
		}

		public static T ConvertTo<T>(object obj)
		{
			Assert.AssertNotNull(obj, "obj");
			return (T)TypeDescriptor.GetConverter(obj).ConvertTo(null, MyCultureInfo, obj, typeof(T));
		}

		#endregion
	}
}
