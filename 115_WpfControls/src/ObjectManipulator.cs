/*
 * Reflection helpers that set, compare and copy public instance properties by name using string
 * values. SetPropertyValue and IsPropertyEqual share one shape: a dotted name is split at its
 * first dot and resolved one level deeper by recursion. In both, the string is then converted
 * according to the property's type: string, enum, nullable, or anything Convert.ChangeType
 * handles. CopyProperties is an extension method that copies matching properties between two
 * objects.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace WpfControls {
	public static class ObjectManipulator {

		public static bool SetPropertyValue(object target, string propertyName, string value) {
			// Any null argument yields false before reflection starts.
			if (value == null || target == null || propertyName == null) {
				return false;
			}

			int dotIndex = propertyName.IndexOf(".");
			// For example, "Address.City" reads Address, matched case-insensitively, and recurses
			// with "City" on its value; a null value ends in false through the check above. If the
			// first segment is not found, the whole dotted name is looked up, no property matches
			// it, and the result is false.
			if (dotIndex > 0) {
				var entityName = propertyName.Substring(0, dotIndex);
				PropertyInfo propertyEntity = target.GetType().GetProperty(entityName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.IgnoreCase);
				if (propertyEntity != null) {
					var targetValue = propertyEntity.GetValue(target);
					var targetPropertyname = propertyName.Substring(dotIndex + 1);
					return SetPropertyValue(targetValue, targetPropertyname, value);
				}
			}

			PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.IgnoreCase);
			if (propertyInfo != null) {
				var type = propertyInfo.PropertyType;

				// Strings are stored trimmed. Enums are parsed ignoring case and throw on unknown
				// names.
				if (type.Name.ToLower() == "string") {
					propertyInfo.SetValue(target, value.Trim());
					return true;
				} else if (type.IsEnum) {
					propertyInfo.SetValue(target, Enum.Parse(type, value, true));
					return true;
				} else if (Nullable.GetUnderlyingType(type) != null) {
					// "null" in any case clears a nullable property, and other text goes through
					// the nullable type's TypeDescriptor converter.
					if (value.ToLower() == "null") {
						propertyInfo.SetValue(target, null);
					} else {
						propertyInfo.SetValue(target, TypeDescriptor.GetConverter(type).ConvertFrom(value));
					}

					return true;
				} else {
					// Other types use Convert.ChangeType with the current culture, and conversion
					// errors are not caught here.
					propertyInfo.SetValue(target, Convert.ChangeType(value, type));
					return true;
				}
			}

			return false;
		}

		public static bool IsPropertyEqual(object target, string propertyName, string value) {
			int dotIndex = propertyName.IndexOf(".");
			if (dotIndex > 0) {
				var entityName = propertyName.Substring(0, dotIndex);
				PropertyInfo propertyEntity = target.GetType().GetProperty(entityName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.IgnoreCase);
				if (propertyEntity != null) {
					var targetValue = propertyEntity.GetValue(target);
					var targetPropertyname = propertyName.Substring(dotIndex + 1);
					// A null intermediate value cannot hold the property, so the comparison is
					// false.
					if (targetValue == null) {
						return false;
					}
					return IsPropertyEqual(targetValue, targetPropertyname, value);
				}
			}

			PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.IgnoreCase);
			if (propertyInfo != null) {
				try {
					var type = propertyInfo.PropertyType;

					if (type.Name.ToLower() == "string") {
						var actualValue = propertyInfo.GetValue(target);
						if (actualValue == null) {
							return value.ToLower() == "null";
						}
						// The comparison ignores case and trims only the expected value, so actual
						// "Abc" matches " abc ". A null actual value matches only "null".
						return actualValue.ToString().ToLower() == value.Trim().ToLower();
					} else if (type.IsEnum) {
						var enumValue = Enum.Parse(type, value, true);
						var actual = propertyInfo.GetValue(target);
						return enumValue.Equals(actual);
					} else if (Nullable.GetUnderlyingType(type) != null) {
						if (value.ToLower() == "null") {
							var actual = propertyInfo.GetValue(target);
							return (actual == null);
						} else {
							var convertedValue = TypeDescriptor.GetConverter(type).ConvertFrom(value);
							var actual = propertyInfo.GetValue(target);
							return convertedValue.Equals(actual);
						}
					}

					var targetValue = Convert.ChangeType(value, type);
					var targetActual = propertyInfo.GetValue(target);
					return targetValue.Equals(targetActual);
				} catch (Exception) {
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Copies each readable source property to the same-named destination property when that
		/// property has a public, non-static setter and a type the source value can be assigned to.
		/// Values are assigned as-is, so reference-type properties end up shared.
		/// </summary>
		public static void CopyProperties(this object source, object destination) {
			if (source == null || destination == null)
				throw new Exception("Source or/and Destination Objects are null");
			Type destinationType = destination.GetType();
			Type sourceType = source.GetType();
			var propsSource = sourceType.GetProperties();
			foreach (var item in propsSource) {
				if (!item.CanRead) {
					continue;
				}
				var prop = destinationType.GetProperty(item.Name);
				if (prop == null) {
					continue;
				}
				if (!prop.CanWrite) {
					continue;
				}
				if (prop.GetSetMethod(true) != null && prop.GetSetMethod(true).IsPrivate) {
					continue;
				}
				if (prop.GetSetMethod() == null || (prop.GetSetMethod().Attributes & MethodAttributes.Static) != 0) {
					continue;
				}
				if (!prop.PropertyType.IsAssignableFrom(item.PropertyType)) {
					continue;
				}
				prop.SetValue(destination, item.GetValue(source, null), null);
			}
		}
	}
}
