/*
 * Converts values to and from text for primitives, strings, enums and a fixed set of Unity
 * structs. Primitives and strings go through Convert and enums through their numeric value. The
 * Unity structs use two tables, built once in the static constructor, that write components joined
 * by ';' in a fixed order and read them back in that same order. Unknown types and malformed text
 * end in an Exception whose message names the type, or the text and the type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Telletia.Common {
  /// <summary>
  /// Converts values to and from strings. Unity vector-like types are stored as ';'-separated components.
  /// </summary>
  public static class StringSerializer {
    /// <summary>
    /// Both tables are keyed by exact type, so a type round-trips only if it appears in both.
    /// </summary>
    private static Dictionary<Type, Func<object, string>> typeToString;
    private static Dictionary<Type, Func<string, object>> stringToType;


    static StringSerializer() {
      typeToString = new Dictionary<Type, Func<object, string>>();
      // Example: Vector2(1, 2.5) becomes "1;2.5". Float formatting here and float.Parse below both
      // follow the current culture, so writing and reading must run under the same culture.
      typeToString.Add(typeof(Vector2), (value) => {
        var vector = (Vector2)value;
        return vector.x + ";" + vector.y;
      });
      typeToString.Add(typeof(Vector3), (value) => {
        var vector = (Vector3)value;
        return vector.x + ";" + vector.y + ";" + vector.z;
      });
      typeToString.Add(typeof(Vector4), (value) => {
        var vector = (Vector4)value;
        return vector.x + ";" + vector.y + ";" + vector.z + ";" + vector.w;
      });
      typeToString.Add(typeof(Color), (value) => {
        var color = (Color)value;
        return color.r + ";" + color.g + ";" + color.b + ";" + color.a;
      });
      typeToString.Add(typeof(Rect), (value) => {
        var rect = (Rect)value;
        return rect.x + ";" + rect.y + ";" + rect.width + ";" + rect.height;
      });
      typeToString.Add(typeof(Matrix4x4), (value) => {
        var m = (Matrix4x4)value;
        // Written row by row, all four entries of row 0 before row 1, for 16 values in total.
        return m.m00 + ";" + m.m01 + ";" + m.m02 + ";" + m.m03 + ";"
             + m.m10 + ";" + m.m11 + ";" + m.m12 + ";" + m.m13 + ";"
             + m.m20 + ";" + m.m21 + ";" + m.m22 + ";" + m.m23 + ";"
             + m.m30 + ";" + m.m31 + ";" + m.m32 + ";" + m.m33;
      });
      typeToString.Add(typeof(Quaternion), (value) => {
        var quaternion = (Quaternion)value;
        return quaternion.x + ";" + quaternion.y + ";" + quaternion.z + ";" + quaternion.w;
      });

      stringToType = new Dictionary<Type, Func<string, object>>();
      stringToType.Add(typeof(Vector2), (value) => {
        // Only the first two pieces are read, so extra components are ignored; too few pieces
        // throw, and the caller wraps that exception.
        var parts = value.Split(';');
        return new Vector2(float.Parse(parts[0]), float.Parse(parts[1]));
      });
      stringToType.Add(typeof(Vector3), (value) => {
        var parts = value.Split(';');
        return new Vector3(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]));
      });
      stringToType.Add(typeof(Vector4), (value) => {
        var parts = value.Split(';');
        return new Vector4(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]));
      });
      stringToType.Add(typeof(Color), (value) => {
        var parts = value.Split(';');
        return new Color(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]));
      });
      stringToType.Add(typeof(Rect), (value) => {
        var parts = value.Split(';');
        return new Rect(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]));
      });
      stringToType.Add(typeof(Matrix4x4), (value) => {
        var parts = value.Split(';');
        return new Matrix4x4 {
          m00 = float.Parse(parts[0]), m01 = float.Parse(parts[1]), m02 = float.Parse(parts[2]), m03 = float.Parse(parts[3]),
          m10 = float.Parse(parts[4]), m11 = float.Parse(parts[5]), m12 = float.Parse(parts[6]), m13 = float.Parse(parts[7]),
          m20 = float.Parse(parts[8]), m21 = float.Parse(parts[9]), m22 = float.Parse(parts[10]), m23 = float.Parse(parts[11]),
          m30 = float.Parse(parts[12]), m31 = float.Parse(parts[13]), m32 = float.Parse(parts[14]), m33 = float.Parse(parts[15])
        };
      });
      stringToType.Add(typeof(Quaternion), (value) => {
        var parts = value.Split(';');
        return new Quaternion(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]));
      });
    }


    /// <summary>
    /// Converts a value to its string representation. Enums are written as their numeric value.
    /// </summary>
    public static string ToString<T>(T value) {
      Type type = typeof(T);
      // The typeof(Enum) check covers T declared as the Enum base type. Example: a member whose
      // value is 3 is written as "3".
      if (type.IsEnum || type == typeof(Enum)) {
        return Convert.ToUInt32(value).ToString();
      }

      // The switch uses the type code of the runtime value, but the table lookup below is keyed by
      // the static type T.
      switch (Convert.GetTypeCode(value)) {
        case TypeCode.Boolean:
        case TypeCode.Char:
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
        case TypeCode.Single:
        case TypeCode.Double:
        case TypeCode.Decimal:
        case TypeCode.String:
          return Convert.ToString(value);
        default:
          try {
            // A type with no entry throws KeyNotFoundException, which is replaced by a message
            // that names the type.
            return typeToString[type](value);
          } catch (Exception) {
            throw new Exception("StringConverter does not know how to convert type " + type + " to string");
          }
      }
    }


    /// <summary>
    /// Converts a string to a value of type T. An empty string gives the default value.
    /// </summary>
    public static T FromString<T>(string value) {
      Type type = typeof(T);
      // Null or empty text gives default(T): 0 for numbers and null for strings and other
      // reference types.
      if (string.IsNullOrEmpty(value)) {
        return default(T);
      }

      TypeCode typeCode = Type.GetTypeCode(type);
      switch (typeCode) {
        case TypeCode.Boolean:
        case TypeCode.Char:
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
        case TypeCode.Single:
        case TypeCode.Double:
        case TypeCode.Decimal:
        case TypeCode.String:
          // ChangeType parses the text as that primitive, for example "42" into an Int32, and the
          // cast then unboxes it to T.
          return (T)Convert.ChangeType(value, typeCode);
        default:
          try {
            // Parse errors inside the table entries, such as a non-numeric component, are wrapped
            // here as well.
            return (T)stringToType[type](value);
          } catch (Exception) {
            throw new Exception("Failed converting string \"" + value + "\" to type " + type);
          }
      }
    }


    /// <summary>
    /// Converts a string to a value of the given type. An empty string gives the default value.
    /// </summary>
    public static object FromString(string value, Type type) {
      // Empty text gives the type's default, for example a zero Vector3 or 0.
      if (string.IsNullOrEmpty(value)) {
        return GetDefaultValue(type);
      }

      // Enums are read as the unsigned number that ToString<T> writes; Enum.ToObject accepts any
      // such number, even one with no named member, while text such as "-1" fails the parse and
      // throws.
      if (type.IsEnum) {
        uint enumValue;
        if (!uint.TryParse(value, out enumValue)) {
          throw new Exception("Failed converting string \"" + value + "\" to type " + type);
        }
        return Enum.ToObject(type, enumValue);
      }

      TypeCode typeCode = Type.GetTypeCode(type);
      switch (typeCode) {
        case TypeCode.Boolean:
        case TypeCode.Char:
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
        case TypeCode.Single:
        case TypeCode.Double:
        case TypeCode.Decimal:
        case TypeCode.String:
          // Returns the parsed primitive boxed as object.
          return Convert.ChangeType(value, typeCode);
        default:
          try {
            return stringToType[type](value);
          } catch (Exception) {
            throw new Exception("Failed converting string \"" + value + "\" to type " + type);
          }
      }
    }


    /// <summary>
    /// Runtime counterpart of default(T): Activator.CreateInstance gives a zeroed value type, and
    /// reference types get null.
    /// </summary>
    static object GetDefaultValue(Type type) {
      if (type.IsValueType) {
        return Activator.CreateInstance(type);
      }
      return null;
    }
  }
}
