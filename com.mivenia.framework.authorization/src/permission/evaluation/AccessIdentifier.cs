using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.evaluation
{
	/// <summary>
	/// Class representing the set of Access modes a
	/// protection has applies onto a resource in order to protect it.
	/// Protections apply or deny the access onto a resource using a number
	/// of access modes. Examples for the Source Code Control (SCC) system could be
	/// "checkin" or "checkout".
	/// Object of this class are constant.
	/// </summary>
	public class AccessIdentifier
	{
		#region Fields

		private static readonly ILog Logger = LogManager.GetLogger(typeof(AccessIdentifier));
		
		private readonly string[] _accessModes;

		#endregion

		#region Properties

		private IEnumerable<string> AccessModes
		{
			get
			{
				return _accessModes;
			}
		}
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// Create a new instance of the AccessIdentifier class.
		/// </summary>
		/// <param name="accessModes">the string values of the identifier.</param>
		public AccessIdentifier(params string[] accessModes)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(accessModes, "accessModes");
				Assert.AssertTrue(accessModes.Length != 0, "specify at least one access mode");

				// Used only to detect duplicates; the original array is the one stored. Comparison
				// is ordinal and case-sensitive, so "Read" and "read" are both accepted.
				List<string> modes = new List<string>();
				
				// check for duplicates
				foreach (string mode in accessModes)
				{
					if (!modes.Contains(mode))
					{
						modes.Add(mode);
					}
					else
					{
						Assert.AssertTrue(false, "accessModes must not contain duplicates!");
					}
				}
				
				// The caller's array is stored without copying, so later changes by the caller
				// show through here. AuthorizationService lower-cases its array before
				// constructing this object.
				_accessModes = accessModes;
			}
		}

		#endregion

		#region Public

		/// <summary>
		/// Check wether this instance contains all modes of the passed other instance.
		/// </summary>
		/// <param name="other">
		/// the instance to check for membership
		/// </param>
		/// <returns>
		/// True if all modes of the other instance are contained by this one, false if not.
		/// </returns>
		public bool ContainsAll(AccessIdentifier other)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Superset test. For example, {read, write} contains all of {read}, but {read}
				// does not contain all of {read, write}.
				Assert.AssertNotNull(other, "other");

				foreach (string mode in other.AccessModes)
				{
					if (!IsIncludedMode(mode))
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Checks wether this instance contains at least one item the passed other instance contains.
		/// </summary>
		/// <param name="other">other identifier to check</param>
		/// <returns>
		/// True if at least one item of other is contained in this one, false if there is no common member.
		/// </returns>
		public bool ContainsAtLeastOne(AccessIdentifier other)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(other, "other");

				foreach (string mode in other.AccessModes)
				{
					if (IsIncludedMode(mode))
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Checks wether this AccessMode instance contains the passed mode.
		/// </summary>
		/// <param name="mode">the mode to lookup</param>
		/// <returns>true if included, false otherwise</returns>
		private bool IsIncludedMode(IEquatable<string> mode)
		{
			foreach (string aMode in AccessModes)
			{
				if (mode.Equals(aMode))
					return true;
			}

			return false;
		}

		#endregion

		#region Overriden Methods

		/// <summary>
		/// Build a user friendly string representation of the instance.
		/// </summary>
		/// <returns>
		/// user friendly string representation of the instance.
		/// </returns>
		public override string ToString()
		{
			using (LogManager.GetTracer(Logger))
			{
				StringBuilder builder = new StringBuilder("\"");
				builder.Append(ToDbString());
				builder.Append("\"");
				
				return builder.ToString();
			}
		}

		public string ToDbString()
		{
			using (LogManager.GetTracer(Logger))
			{
				return String.Join(", ", _accessModes);
			}
		}
		
		/// <summary>
		/// Provide a hash code for this instance.
		/// </summary>
		/// <returns>
		/// hash code of the instance.
		/// </returns>
		public override int GetHashCode()
		{
			using (LogManager.GetTracer(Logger))
			{
				// XOR makes the hash independent of mode order, matching Equals, which ignores
				// order.
				int hashCode = 17;

				foreach (string mode in _accessModes)
				{
					hashCode ^= mode.GetHashCode();
				}

				return hashCode;
			}
		}

		/// <summary>
		/// Check whether the instance equals the other instance.
		/// </summary>
		/// <param name="other">other instance</param>
		/// <returns>
		/// True if this instance "equals" the other instance, false if not.
		/// </returns>
		public override bool Equals(object other)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Equal when both sets have the same length and every mode of the other is in this
				// one. Because duplicates are rejected at construction, this amounts to set
				// equality.
				if (!(other is AccessIdentifier otherInstance))
					return false;

				if (_accessModes.Length != otherInstance._accessModes.Length)
					return false;

				foreach (string mode in otherInstance.AccessModes)
				{
					if (!IsIncludedMode(mode))
						return false;
				}

				return true;
			}
		}

		#endregion
		
	}
}
