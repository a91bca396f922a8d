/*
 * Round-trips objects through JSON text using DataContractJsonSerializer, with the stream bytes
 * encoded and decoded as UTF-8.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace AccessDataConverter.Core
{
    public static class JsonExtension
    {
        public static string SerializeToJson<T>(this T obj)
        {
            // The serializer is built for the static type T, not for the runtime type of obj.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T DeserializeFromJson<T>(this string jsonString)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
