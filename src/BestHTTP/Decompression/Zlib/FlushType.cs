namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Describes how to flush the current deflate operation.
    /// </summary>
    /// <remarks>
    /// The different FlushType values are useful when using a Deflate in a streaming application.
    /// </remarks>
    public enum FlushType
    {
        /// <summary>Signally no flushing.</summary>
        None,

        /// <summary>Specifies a partial flush.</summary>
        Partial,

        /// <summary>Specifies a sync flush.</summary>
        Sync,

        /// <summary>Specifies a full flush.</summary>
        Full,

        /// <summary>Specifies a finish, and signals that no more data is expected.</summary>
        Finish
    }
}
