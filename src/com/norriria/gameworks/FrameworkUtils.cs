using Newtonsoft.Json;

namespace com.norriria.gameworks
{
    public static class FrameworkUtils
    {
        /// <summary>
        /// Public fields and properties to JSON; indented is for people reading it.
        /// </summary>
        public static string JsonSerialize(object obj, bool indented)
        {
            return JsonConvert.SerializeObject(obj, indented ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// Throws on text that is not valid JSON for T; callers catch where they expect bad input.
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
