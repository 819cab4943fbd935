using System.Collections.Generic;
#if NETFX_CORE
using Windows.Storage;
#endif

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// Interface to encode/decode operations with other libraries.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        /// Creates a JSON string from the given object. JsonEncoder impelementations must handle the special case where the object is a string (otherwise the string will be serialized with " surrounding it that isn't a valid JSon string).
        /// </summary>
        /// <param name="obj">The object to encode to JSon</param>
        /// <returns>Returns the generated JSon string.</returns>
        string Encode(object obj);

        /// <summary>
        /// Create a dictionary object from the given JSon string.
        /// </summary>
        /// <param name="json">A valid JSon string that contains an object only.</param>
        /// <returns>It will return with all properties of the object, with values a List&lt;object&gt; or a Dictionary&lt;string, object&gt; otherwise.</returns>
        IDictionary<string, object> DecodeMessage(string json);
    }
}
