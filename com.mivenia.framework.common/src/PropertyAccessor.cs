/*
 * Reads and writes a property reached through a dot-separated path such as "Address.City". Given
 * only a path, descriptors are looked up from each object's runtime type on every access. Given a
 * type, they are resolved once in the constructor, and the first segment may also name a public
 * static property declared on that type, which enables the parameterless GetValue and SetValue.
 * Getters walk the path segment by segment and return null at the first null link. Setters walk to
 * the owning object, then set the last segment on it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
	public sealed class PropertyAccessor
	{
		/// <summary>
		/// True when built with a type; decides whether descriptors come from the cached array or
		/// from a fresh TypeDescriptor lookup.
		/// </summary>
		private readonly bool _staticInfo;
		private readonly PropertyDescriptor[] _propertyDescriptorArray;
		/// <summary>
		/// The public static property named by the first segment, or null when the type has none;
		/// used where no descriptor exists for that segment.
		/// </summary>
		private readonly PropertyInfo _propertyInfo;
		private static readonly ILog Logger = LogManager.GetLogger(typeof(PropertyAccessor));

		public PropertyAccessor(string propertyPath)
			: this(null, propertyPath, false)
		{
		}

		public PropertyAccessor(Type type, string propertyPath)
			: this(type, propertyPath, true)
		{
		}

		private PropertyAccessor(Type type, string propertyPath, bool staticInfo)
		{
			using (LogManager.GetTracer (Logger))
			{
				if (propertyPath == null)
					throw new ArgumentNullException("propertyPath");

				if (propertyPath.Length == 0)
					throw new ArgumentException("Length must be > 0", "propertyPath");

				if (staticInfo && type == null)
					throw new ArgumentNullException("type");

				this.Type = type;
				this.PropertyPath = propertyPath;
				this._staticInfo = staticInfo;
				// For example, "Address.City" becomes ["Address", "City"].
				this.PropertyPathList = PropertyPath.Split('.');

				// Without a type nothing is resolved ahead of time; every access looks the names
				// up again.
				if (!_staticInfo) return;

				_propertyDescriptorArray = new PropertyDescriptor[PropertyPathList.Length];

				var currentType = type;
				_propertyInfo = currentType.GetProperty(PropertyPathList[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);

				// Use .NET framework TypeDescriptor-class to find properties and store them in an array
				for (var i = 0; i < PropertyPathList.Length; i++)
				{
					// Each segment is resolved on the type produced by the previous one: Address
					// on the given type, then City on the type of Address.
					_propertyDescriptorArray[i] = GetPropertyDescriptor(currentType, PropertyPathList[i]);

					if (_propertyDescriptorArray[i] != null)
					{
						currentType = _propertyDescriptorArray[i].PropertyType;
					}
					else if (_propertyInfo != null)
					{
						// With no descriptor, the static property's type becomes the next type;
						// this is how a static first segment continues the walk.
						currentType = _propertyInfo.PropertyType;
					}
					else
					{
						// An unresolvable path fails here, at construction, rather than on first
						// access.
						throw new InvalidOperationException("Access of non existing Property: Type: '" + this.Type + "'. PropertyPath: '" + this.PropertyPath + "'");
					}
				}
			}
		}

		public Type Type { get; private set; }

		public string PropertyPath { get; private set; }

		private string[] PropertyPathList { get; set; }

		private int PropertyCount => PropertyPathList.Length;

		public object GetValue(object obj)
		{
			using (LogManager.GetTracer (Logger))
			{
				// Walking all segments yields the final property value.
				return GetValue(obj, PropertyPathList.Length);
			}
		}

		public object GetValue()
		{
			using (LogManager.GetTracer (Logger))
			{
				if (!_staticInfo)
				{
					throw new InvalidOperationException("Access without object needs static PropertyAccessor. Type: '" + this.Type + "'. PropertyPath: '" + this.PropertyPath + "'");
				}

				// A static walk that starts from the static property's value and returns null on
				// any null link.
				return GetValue(PropertyPathList.Length);
			}
		}

		public void SetValue(object obj, object val)
		{
			using (LogManager.GetTracer (Logger))
			{
				CheckObject(obj);
				// Index Length - 1 stops at the object that owns the last property: for
				// "Address.City" that is obj.Address, and for a one-segment path it is obj itself.
				object preLastObj = GetValue(obj, PropertyPathList.Length - 1);

				if (preLastObj == null)
				{
					throw new InvalidOperationException("Got null for the preLast value. Object: '" + obj + "'. PropertyPath: '" + this.PropertyPath + "'");
				}

				// Index Length - 1 selects the last segment's descriptor (City in the example),
				// which is then set on the owning object.
				PropertyDescriptor preLastDescriptor = GetPropertyDescriptor(preLastObj, PropertyPathList.Length - 1);

				preLastDescriptor.SetValue(preLastObj, val);
			}
		}

		public void SetValue(object val)
		{
			using (LogManager.GetTracer (Logger))
			{
				if (!this._staticInfo)
				{
					throw new InvalidOperationException("Access without object needs static PropertyAccessor. Type: '" + this.Type + "'. PropertyPath: '" + this.PropertyPath + "'");
				}
				if (PropertyPathList.Length == 1)
				{
					// A one-segment static path is the static property itself, so it is set
					// directly with no target object.
					this._propertyInfo.SetValue(null, val, null);
					return;
				}
				object preLastObj = GetValue(PropertyPathList.Length - 1);
				if (preLastObj == null)
				{
					throw new InvalidOperationException("Got null for the preLast value. Type: '" + this.Type + "'. PropertyPath: '" + this.PropertyPath + "'");
				}
				PropertyDescriptor preLastDescriptor = GetPropertyDescriptor(preLastObj, PropertyPathList.Length - 1);
				// Without a descriptor for the last segment, the value goes to the static
				// property.
				if (preLastDescriptor == null)
				{
					this._propertyInfo.SetValue(null, val, null);
				}
				else
				{
					preLastDescriptor.SetValue(preLastObj, val);
				}
			}
		}

		private object GetValue(object obj, int index)
		{
			using (LogManager.GetTracer (Logger))
			{
				CheckObject(obj);

				// index may equal Length, which walks the full path, but may not exceed it; an
				// index of 0 returns obj unchanged.
				if (index < 0 || index > PropertyPathList.Length)
				{
					throw new IndexOutOfRangeException("index must be between 0 and PropertyCount (currently " + PropertyCount + ")!");
				}

				object currentObj = obj;

				for (var i = 0; i < index; i++)
				{
					var currentDescriptor = this.GetPropertyDescriptor(currentObj, i);

					// Only the first segment falls back to the static property, which is read
					// without a target; a null descriptor at a later segment fails with
					// NullReferenceException.
					if ((i == 0) && (currentDescriptor == null))
					{
						currentObj = this._propertyInfo.GetValue(null, null);
					}
					else
					{
						currentObj = currentDescriptor.GetValue(currentObj);
					}

					// A null link ends the walk with null instead of throwing, so callers cannot
					// tell a null value from a null intermediate object.
					if (currentObj == null)
					{
						return null;
					}
				}
				return currentObj;
			}
		}

		private object GetValue(int index)
		{
			using (LogManager.GetTracer (Logger))
			{
				if (index < 0 || index > PropertyPathList.Length)
				{
					throw new IndexOutOfRangeException("index must be between 0 and PropertyCount (currently " + PropertyCount + ")!");
				}

				// Both public callers check static mode first, so _propertyInfo here holds the
				// first segment; index 0 and index 1 both return its value.
				object currentObj = this._propertyInfo.GetValue(null, null);

				// as the static property start is already stored in propertyInfo start with second level.
				for (var i = 1; i < index; i++)
				{
					// The cached descriptor is used whatever the runtime type of currentObj;
					// currentObj only supplies the owner.
					currentObj = this.GetPropertyDescriptor(currentObj, i).GetValue(currentObj);

					if (currentObj == null)
					{
						return null;
					}
				}
				return currentObj;
			}
		}

		private static PropertyDescriptor GetPropertyDescriptor(Type type, string propertyName)
		{
			using (LogManager.GetTracer (Logger))
			{
				// Looks the name up among the type's TypeDescriptor properties; an unknown name
				// gives null rather than an exception.
				return TypeDescriptor.GetProperties(type)[propertyName];
			}
		}

		private PropertyDescriptor GetPropertyDescriptor(object obj, int index)
		{
			using (LogManager.GetTracer (Logger))
			{
				return GetPropertyDescriptor(obj.GetType(), index);
			}
		}

		private PropertyDescriptor GetPropertyDescriptor(Type type, int index)
		{
			using (LogManager.GetTracer (Logger))
			{
				// Static mode reads the array filled in the constructor; otherwise the name is
				// looked up on the given type on every call.
				return _staticInfo ? _propertyDescriptorArray[index] : GetPropertyDescriptor(type, PropertyPathList[index]);
			}
		}

		private void CheckObject(object obj)
		{
			using (LogManager.GetTracer (Logger))
			{
				if (obj == null)
				{
					throw new ArgumentNullException("obj");
				}

				// IsInstanceOfType accepts derived types, so subclass instances pass; only an
				// accessor bound to a type makes this check.
				if (_staticInfo && !this.Type.IsInstanceOfType(obj))
				{
					throw new ArgumentException("Wrong type: exptected '" + this.Type + "', but got '" + obj.GetType() + "'!", "obj");
				}
			}
		}
	}
}
