namespace BestHTTP
{
    /// <summary>
    /// Options for the HTTP request's method. Use the last two to extend the plugin's featureset.
    /// </summary>
    /// <remarks>Default value is <see cref="Get"/></remarks>
    public enum HTTPMethods : byte
    {
        /// <summary>
        /// A GET returns a representation of the target resource's state.
        /// </summary>
        Get,

        /// <summary>
        /// A HEAD identical to a GET except that the server does not return a body in the response.
        /// </summary>
        Head,

        /// <summary>
        /// A POST designed to request that the origin server accepts the entity enclosed in the request as a new subordinate of the target resource.
        /// </summary>
        Post,

        /// <summary>
        /// A PUT requests that the origin server store the state of the target resource.
        /// </summary>
        Put,

        /// <summary>
        /// A DELETE requests that the origin server remove the target resource.
        /// </summary>
        Delete,

        /// <summary>
        /// A PATCH requests that the origin server apply a partial update to the target resource.
        /// </summary>
        Patch,

        /// <summary>
        /// A MERGE requests that the origin server apply a partial update to the target resource. Less supported than PATCH.
        /// </summary>
        Merge
    }
}
