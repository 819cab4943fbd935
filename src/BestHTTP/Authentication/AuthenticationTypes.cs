namespace BestHTTP.Authentication
{
    /// <summary>
    /// Supported authentication types.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// An unknown, unsupported authentication.
        /// </summary>
        Unknown,

        /// <summary>
        /// Basic authentication. An unencrypted authentication. You can use it over HTTPS, as the header is an encrypted one.
        /// </summary>
        Basic,

        /// <summary>
        /// Digest authentication. An encrypted ('enough') authentication.
        /// </summary>
        Digest
    }
}
