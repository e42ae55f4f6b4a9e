/*
 * Pairs a runtime Type with an untyped value, such as one read from JSON, and turns lists of these
 * pairs into argument arrays for reflection calls. PopulateParameters then fits such an array to a
 * method's parameter list.
 */
namespace Retail.Util
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class TypeValue
    {
        public Type Type { get; set; }
        public object Value { get; set; }

        public TypeValue(Type type, object value)
        {
            Type = type;
            Value = value;
        }

        /// <summary>
        /// Produces one result per input, in the same order. A null Type gives a null argument, and
        /// enum and non-enum types are both converted through GetValue.
        /// </summary>
        public static object[] TypeValuesToObjectArray(TypeValue[] typesWithValues)
        {
            List<object> valueImages = new List<object>();
            foreach (TypeValue typeWithValue in typesWithValues)
            {
                if (typeWithValue.Type == null) valueImages.Add(null);
                else if (typeWithValue.Type.IsEnum)
                    valueImages.Add(GetValue(typeWithValue));
                else
                    valueImages.Add(GetValue(typeWithValue));
            }
            return valueImages.ToArray();
        }
        /// <summary>
        /// JObject values are read as JSON into item.Type. Other values go through
        /// Convert.ChangeType, so a long 5 becomes an int. If that throws, the value's text is
        /// parsed as JSON instead, so a long 1 for an enum type, which ChangeType rejects, becomes
        /// the member with value 1.
        /// </summary>
        private static object GetValue(TypeValue item)
        {
            try
            {
                if (item.Value == null) return null;
                if (item.Value.GetType() == typeof(JObject))
                {
                    return JsonConvert.DeserializeObject(item.Value.ToString(), item.Type, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None });
                }
                else
                {
                    return Convert.ChangeType(item.Value, item.Type);
                }
            }
            catch
            {
                return JsonConvert.DeserializeObject(item.Value?.ToString(), item.Type, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None });
            }
        }

        /// <summary>
        /// Fills parameters by position: surplus candidates are dropped and missing ones become
        /// Type.Missing. A three-parameter method given one candidate gets [c0, Missing, Missing].
        /// </summary>
        public static object[] PopulateParameters(MethodInfo mInfo, object[] candidateMethodParameters)
        {
            List<object> args = new List<object>();
            int candidateMethodParameterIndex = 0;
            foreach (var parameter in mInfo.GetParameters())
            {
                if (candidateMethodParameterIndex < candidateMethodParameters.Length)
                {
                    args.Add(candidateMethodParameters[candidateMethodParameterIndex]);
                    candidateMethodParameterIndex++;
                }
                else
                {
                    args.Add(Type.Missing);
                }
            }
            return args.ToArray();
        }
    }
}
