/*
 * Argument and state checks that throw on failure and do nothing on success. Argument checks throw
 * ArgumentNullException, ArgumentException or ArgumentOutOfRangeException carrying the given
 * argument name. The expression and equality checks throw InvalidOperationException. No method
 * returns a value, so callers use them as guard statements at the start of a method.
 */
using System;
using System.IO;
using Math = System.Math;

namespace com.mivenia.framework.common
{
	public static class Assert
	{
		/// <summary>
		/// Asserts that the input argument is not null, throwing ArgumentNullException if it is not
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertNotNull(object argument, string argumentName)
		{
			if (argument == null)
			{
				string message = string.Format("Argument '{0}' must not be null", argumentName);

				throw new ArgumentNullException(argumentName, message);
			}
		}

		/// <summary>
		/// Asserts that the input argument is null, throwing ArgumentNullException if it is not
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertNull (object argument, string argumentName)
		{
			// A non-null argument is reported with ArgumentNullException, the same type
			// AssertNotNull uses.
			if (argument != null)
			{
				string message = string.Format ("Argument '{0}' must be null", argumentName);

				throw new ArgumentNullException(argumentName, message);
			}
		}

		/// <summary>
		/// Asserts that the input argument is not emtpy, throwing ArgumentException if it is
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertNotEmpty(string argument, string argumentName)
		{
			// Null is not checked here: a null argument fails on Length with
			// NullReferenceException. AssertNotNullOrEmpty covers both null and empty.
			if (argument.Length == 0)
			{
				string message = String.Format("String argument '{0}' must not be empty", argumentName);

				throw new ArgumentException(message, argumentName);
			}
		}

		/// <summary>
		/// Asserts that the input argument is not null nor emtpy, throwing ArgumentException if it is
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertNotNullOrEmpty(string argument, string argumentName)
		{
			if (string.IsNullOrEmpty(argument))
			{
				string message = String.Format("String argument '{0}' must not be empty nor null", argumentName);

				throw new ArgumentException(message, argumentName);
			}
		}

		/// <summary>
		/// Asserts that the input argument lies between lower and upper, throwing ArgumentOutOfRangeException if it does not
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		/// <param name="lower"></param>
		/// <param name="upper"></param>
		public static void AssertInsideRange(int argument, string argumentName, int lower, int upper)
		{
			// Both bounds are inclusive: with lower 1 and upper 10, the values 1 and 10 pass,
			// while 0 and 11 throw.
			if (argument < lower || argument > upper)
			{
				string message = String.Format("Must be between {0} and {1}", lower, upper);
				throw new ArgumentOutOfRangeException(argumentName, argument, message);
			}
		}

		/// <summary>
		/// Asserts that the input argument lies between lower and upper, throwing ArgumentOutOfRangeException if it does not
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertInsideRange(double argument, string argumentName, double lower, double upper)
		{
			// Both bounds are inclusive. A NaN argument compares false on both sides, so it
			// passes.
			if (argument < lower || argument > upper)
			{
				string message = String.Format("Must be between {0} and {1}", lower, upper);
				throw new ArgumentOutOfRangeException(argumentName, argument, message);
			}
		}

		/// <summary>
		/// Asserts that the input argument is not negative, throwing ArgumentOutOfRangeException if it is
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertNotNegative(int argument, string argumentName)
		{
			// Zero passes despite the wording of the message; only values below zero throw.
			if (argument < 0)
			{
				string message = String.Format("{0} must be larger than 0", argumentName);

				throw new ArgumentOutOfRangeException(argumentName, argument, message);
			}
		}

		/// <summary>
		/// Asserts that the input argument is not negative, throwing ArgumentOutOfRangeException if it is
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentName"></param>
		public static void AssertNotNegative(double argument, string argumentName)
		{
			// Zero, negative zero and NaN pass, because each comparison with 0 is false.
			if (argument < 0)
			{
				string message = String.Format("{0} must be larger than 0", argumentName);

				throw new ArgumentOutOfRangeException(argumentName, argument, message);
			}
		}

		/// <summary>
		/// Asserts that the input argument is a defined value of the enum type, throwing ArgumentException if it is not
		/// </summary>
		/// <param name="argument"></param>
		/// <param name="argumentType"></param>
		public static void AssertValidEnum(object argument, Type argumentType)
		{
			// Enum.IsDefined throws on its own when argument is null or is neither the enum's type
			// nor its underlying type. It returns false for combined flag values that have no name
			// of their own.
			if (!Enum.IsDefined(argumentType, argument))
			{
				throw new ArgumentException (argumentType.Name);
			}
		}

		/// <summary>
		/// Asserts that the input argument is an existing file, throwing ArgumentException if it is not
		/// </summary>
		/// <param name="fileName"></param>
		public static void AssertFileExists(string fileName)
		{
			// File.Exists returns false for directories and for null, empty or inaccessible paths,
			// so all of these throw.
			if (!File.Exists(fileName))
			{
				string message = String.Format("The file with the name '{0}' does not exist", fileName);

				throw new ArgumentException(message);
			}
		}

		/// <summary>
		/// expressionAsString only feeds the message; the check uses expression alone.
		/// </summary>
		public static void AssertTrue(bool expression, string expressionAsString)
		{
			if (!expression)
			{
				throw new InvalidOperationException(string.Format("The expression '{0}' is false but needs to be true", expressionAsString));
			}
		}

		public static void AssertFalse(bool expression, string expressionAsString)
		{
			if (expression)
			{
				throw new InvalidOperationException(string.Format("The expression '{0}' is true but needs to be false", expressionAsString));
			}
		}

		public static void AreEqual(double expected, double found)
		{
			// The tolerance of 1e-30 is smaller than typical rounding errors, so the check is
			// close to exact: 0.1 + 0.2 against 0.3 differs by about 5.6e-17 and throws. A NaN on
			// either side passes, because the comparison with NaN is false.
			if (Math.Abs(expected - found) > 1e-30)
			{
				throw new InvalidOperationException(string.Format("The expected '{0}' but found '{1}'", expected, found));
			}
		}

		public static void AreEqual(int expected, int found)
		{
			if (expected != found)
			{
				throw new InvalidOperationException(string.Format("The expected '{0}' but found '{1}'", expected, found));
			}
		}

		public static void AreEqual(long expected, long found)
		{
			if (expected != found)
			{
				throw new InvalidOperationException(string.Format("The expected '{0}' but found '{1}'", expected, found));
			}
		}
	}
}
