using Newtonsoft.Json;
using System;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    /// <summary>
    /// Since CanConvert always returns false, the serializer only uses this converter when it is
    /// attached explicitly.
    /// </summary>
    public class RESUManConverter : JsonConverter
    {
        /// <summary>
        /// Serializes the value with the supplied serializer.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }

        /// <summary>
        /// Ignores the reader and the existing value and always returns a new empty object.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType,
                                         object existingValue, JsonSerializer serializer)
        {
            object o = new object();
            return o;
        }

        /// <summary>
        /// Determines which data types this converter applies to.
        /// It applies to none.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public override bool CanConvert(Type objectType)
        {
            return false;
        }
    }
}
