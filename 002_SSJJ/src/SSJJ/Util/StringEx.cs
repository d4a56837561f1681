/*
 * Turns table and server text into typed values through one recursive GetValue that branches on
 * the target type. Strings pass through, and scalars are parsed. A list or array splits on the
 * first separator and converts each piece with the remaining ones, so each nesting level uses up
 * one separator. Errors thrown by the number and enum parsers are not caught and reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SSJJ.Util
{
    /// <summary>
    /// Turns the text of data tables and server strings into values. Numbers are read with the
    /// invariant culture; an empty string gives the type's default. Lists and dictionaries are split
    /// on the separators given (default '|' between items and ':' between key and value);
    /// a Vector3 is "x,y,z".
    /// </summary>
    public static class StringEx
    {
        /// <summary>
        /// Used when no separators are passed.
        /// </summary>
        private static readonly char[] DefaultSeparators = { '|', ':' };

        public static T GetValue<T>(this string value, params char[] separators)
        {
            return (T)GetValue(value, typeof(T), separators);
        }

        public static object GetValue(this string value, Type type, params char[] separators)
        {
            if (separators == null || separators.Length == 0)
                separators = DefaultSeparators;
            // A string comes back exactly as given, even null or untrimmed; only the other types
            // are trimmed.
            if (type == typeof(string))
                return value;
            // Null or empty text gives 0 or false for value types and null for classes such as
            // List.
            if (string.IsNullOrEmpty(value))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            value = value.Trim();

            if (type == typeof(bool))
            {
                int number;
                // A number is tried first, and any non-zero number counts as true ("2" gives
                // true). Otherwise bool.Parse takes "true" or "false" in any case.
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    return number != 0;
                return bool.Parse(value);
            }
            if (type.IsEnum)
            {
                int number;
                // A numeric value is accepted even if no member has it; otherwise the text must be
                // a member name, matched ignoring case.
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    return Enum.ToObject(type, number);
                return Enum.Parse(type, value, true);
            }
            if (type == typeof(Vector3))
            {
                // Missing parts read as 0, so "1,2" gives (1,2,0), and any parts past the third
                // are ignored.
                var parts = value.Split(',');
                return new Vector3(ParseFloat(parts, 0), ParseFloat(parts, 1), ParseFloat(parts, 2));
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elementType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                var rest = Rest(separators);
                // With the defaults, "1:2|3" read as List<List<int>> gives [[1,2],[3]]. Empty
                // items from a doubled or trailing '|' are skipped.
                foreach (var item in value.Split(separators[0]))
                {
                    if (item.Length == 0)
                        continue;
                    list.Add(GetValue(item, elementType, rest));
                }
                return list;
            }
            if (type.IsArray)
            {
                var elementType = type.GetElementType();
                // Unlike lists, arrays keep empty items as default elements, so "1||3" read as
                // int[] gives [1,0,3].
                var items = value.Split(separators[0]);
                var array = Array.CreateInstance(elementType, items.Length);
                var rest = Rest(separators);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(GetValue(items[i], elementType, rest), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var args = type.GetGenericArguments();
                var dict = (IDictionary)Activator.CreateInstance(type);
                char pairSeparator = separators.Length > 1 ? separators[1] : ':';
                foreach (var item in value.Split(separators[0]))
                {
                    if (item.Length == 0)
                        continue;
                    // Only the first pair separator splits, so "a:b:c" gives key "a" and value
                    // "b:c". An item with no separator maps to the value type's default, and a
                    // repeated key keeps its last value.
                    int at = item.IndexOf(pairSeparator);
                    string key = at < 0 ? item : item.Substring(0, at);
                    string val = at < 0 ? "" : item.Substring(at + 1);
                    // Keys and values are parsed with the default separators, not the remaining
                    // ones.
                    dict[GetValue(key, args[0])] = GetValue(val, args[1]);
                }
                return dict;
            }
            // Types such as int, float and double are read here with the invariant culture, so
            // "1.5" reads the same on any machine locale.
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            throw new NotSupportedException("StringEx.GetValue: " + type);
        }

        /// <summary>True when the text holds only ASCII letters and digits.</summary>
        public static bool EnglishAndNumberOnly(string value)
        {
            // An empty string matches, and null gives false.
            return value != null && Regex.IsMatch(value, "^[A-Za-z0-9]*$");
        }

        private static float ParseFloat(string[] parts, int index)
        {
            // A part past the end reads as 0, while a part that is present but not a number
            // throws.
            return index < parts.Length ? float.Parse(parts[index].Trim(), CultureInfo.InvariantCulture) : 0f;
        }

        private static char[] Rest(char[] separators)
        {
            // With one separator or none this returns an empty array, which GetValue replaces with
            // the defaults, so a third nesting level starts again at '|'.
            if (separators.Length <= 1)
                return new char[0];
            var rest = new char[separators.Length - 1];
            Array.Copy(separators, 1, rest, 0, rest.Length);
            return rest;
        }
    }
}
