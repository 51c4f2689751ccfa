/*
 * A Newtonsoft JsonConverter that hands writing back to the serializer, returns a bare new object
 * on read, and declines every type in CanConvert.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace ZENVEFEN.Zenrolix.ModuloMantenimiento.Commons
{
    public class RESUManConverter : JsonConverter
    {

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Delegates to the given serializer's normal serialization of the value.
            serializer.Serialize(writer, value);
        }

        //Hay que implementarlo pero no lo usamos
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object deserialized = new object();
            return deserialized;
        }

        public override bool CanConvert(Type objectType)
        {
            // Returning false keeps the serializer from picking this converter out of its
            // converters list for any type.
            return false;
        }
    }
}
