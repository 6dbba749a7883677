namespace AndroidTestApp.SharedData.Service
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Xml.Linq;

    /// <summary>
    /// Data serializer.
    /// </summary>
    public class DataSerializer
    {
        /// <summary>
        /// The serialize.
        /// </summary>
        /// <returns>
        /// The serialize.
        /// </returns>
        /// <param name='obj'>
        /// Object to serialize.
        /// </param>
        /// <typeparam name='T'>
        /// The 1st type parameter.
        /// </typeparam>
        public static string Serialize<T>(T obj)
        {
            // Any exception is swallowed and returns null. A null obj also lands here, because
            // obj.GetType() throws.
            try
            {
                var serializerSettings = new JsonSerializerSettings();
                serializerSettings.NullValueHandling = NullValueHandling.Ignore;
                serializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                // Output follows DataContractJsonSerializer's rules, not Json.NET's. For example,
                // a DateTime is written in the "\/Date(ms)\/" form.
                var serializer = new DataContractJsonSerializer(obj.GetType());
                MemoryStream memoryStream = new MemoryStream();
                serializer.WriteObject(memoryStream, obj);
                // Rewinds the stream after writing. Without this, ReadToEnd would start at the end
                // and return an empty string.
                memoryStream.Position = 0;
                StreamReader sr = new StreamReader(memoryStream);
                String str = sr.ReadToEnd();
                memoryStream.Dispose();
                sr.Dispose();
                return str;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// The de serialize.
        /// </summary>
        /// <returns>
        /// The de serialize.
        /// </returns>
        /// <param name='Json'>
        /// Serialized json data.
        /// </param>
        /// <param name='type'>
        /// Type of the object to convert to.
        /// </param>
        public static object DeSerialize(string Json, Type type)
        {
            // Extra JSON properties are ignored instead of failing. JSON nulls are skipped, so
            // those members keep whatever the type initializes them to.
            try
            {
                var serializerSettings = new JsonSerializerSettings();
                serializerSettings.NullValueHandling = NullValueHandling.Ignore;
                serializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                return JsonConvert.DeserializeObject(Json, type, serializerSettings);
            }
            catch (Exception ex)
            {
                // Malformed JSON or a type mismatch returns null instead of throwing.
                return null;
            }
        }
        /// <summary>
        /// The async de serialize.
        /// </summary>
        /// <returns>
        /// The async de serialize.
        /// </returns>
        /// <param name='Json'>
        /// Serialized json data.
        /// </param>
        /// <param name='type'>
        /// Type of the object to convert to.
        /// </param>
        public static async Task<object> AsyncDeSerialize(string Json, Type type)
        {
            try
            {
                // Runs synchronously on the calling thread. It uses default settings, so JSON
                // nulls overwrite member defaults, unlike DeSerialize.
                return JsonConvert.DeserializeObject(Json, type);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Deserialize JSON to List form .Net Object.
        /// </summary>
        /// <param name="Json">Serialized json data</param>
        /// <param name="type">Type of the list items to convert to</param>
        /// <returns></returns>
        public static object DeSerializeToList(string Json, Type type)
        {
            try
            {
                // Builds the list type at runtime, for example typeof(int) gives List<int>. JSON
                // that is not an array fails and returns null.
                var resultType = typeof(List<>).MakeGenericType(type);

                var serializerSettings = new JsonSerializerSettings();
                return JsonConvert.DeserializeObject(Json, resultType, serializerSettings);
            }
            catch { return null; }
        }
        public static object DeSerializeXMLString(string Json, Type type)
        {
            // The input is XML whose text content is JSON, for example <string>{"a":1}</string>
            // gives {"a":1}. There is no catch, so XML and JSON parse errors reach the caller.
            return JsonConvert.DeserializeObject(XElement.Parse(Json).Value, type);
        }
    }
}
