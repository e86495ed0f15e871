/*
 * Name–value list that finds entries by exact, case-sensitive name and stores typed and list
 * values as strings. Add never checks for an existing name, so duplicates are possible and lookups
 * see only the first match. SetValue updates that first match or appends a new entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class ParameterList : List<Parameter>
    {
        public static ParameterList Create(string name, string value)
        {
            var parameterList = new ParameterList();
            parameterList.Add(name, value);
            return parameterList;
        }

        public void Add(string name, string value)
        {
            Add(new Parameter(name, value));
        }

        public string GetValue(string name)
        {
            return Find(p => p.Name == name)?.Value;
        }

        /// <summary>
        /// A missing or empty value gives default(T). Otherwise the string is converted with
        /// invariant culture, so "3.5" reads as 3.5 whatever the device's locale.
        /// </summary>
        public T GetValue<T>(string name)
        {
            var value = GetValue(name);
            if (string.IsNullOrEmpty(value))
                return default(T);

            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetValue(string name, string value)
        {
            var parameter = Find(p => p.Name == name);
            if (parameter == null)
            {
                Add(name, value);
            }
            else
            {
                parameter.Value = value;
            }
        }

        public List<string> GetListValue(string name)
        {
            var value = GetValue(name);
            return value == null ? null : JsonSerializer.Deserialize<List<string>>(value);
        }

        /// <summary>
        /// Lists are stored as a JSON array string. Passing null removes every entry with that name
        /// instead of storing null.
        /// </summary>
        public void SetListValue(string name, List<string> values)
        {
            if (values == null)
            {
                RemoveAll(p => p.Name == name);
                return;
            }

            SetValue(name, JsonSerializer.Serialize(values));
        }
    }
}
