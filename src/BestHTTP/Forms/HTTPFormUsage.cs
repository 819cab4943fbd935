namespace BestHTTP.Forms
{
    /// <summary>
    /// Selectable modes for the HTTPRequest's Form field handling.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// It's not set. Procedural Information of the request decides the format.
        /// </summary>
        Automatic,

        /// <summary>
        /// Fields and values are encoded as "application/x-www-form-urlencoded".
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// Can transfer binary data too. Encoded as "multipart/form-data" if it's needed(by having binary values).
        /// </summary>
        Multipart,

        /// <summary>
        /// Fields and values are encoded as "application/json" type JSon string.
        /// </summary>
        RawJSon,

        /// <summary>
        /// Unity's WWWForm. Encoded as "multipart/form-data" if fields contain data, rawData is encoded as it is.
        /// </summary>
        Unity
    }
}
