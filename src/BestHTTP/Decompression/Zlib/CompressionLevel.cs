namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Describes options for how much time should be spent optimizing the
    /// compression.
    /// </summary>
    /// <remarks>
    /// Not all compression options are implemented.
    /// </remarks>
    public enum CompressionLevel
    {
        /// <summary>
        /// A synonym for <see cref="Level0" />
        /// </summary>
        None = 0,

        /// <summary>
        /// A placeholder for no time
        /// </summary>
        Level0 = 0,

        /// <summary>
        /// A synonym for <see cref="Level1" />.
        /// </summary>
        BestSpeed = 1,

        /// <summary>
        /// Fastest time.
        /// </summary>
        Level1 = 1,

        /// <summary>
        /// A placeholder for level 2.
        /// </summary>
        Level2 = 2,

        /// <summary>
        /// A placeholder for level 3.
        /// </summary>
        Level3 = 3,

        /// <summary>
        /// A placeholder for level 4.
        /// </summary>
        Level4 = 4,

        /// <summary>
        /// A placeholder for level 5.
        /// </summary>
        Level5 = 5,

        /// <summary>
        /// A synonym for <see cref="Level6" />.
        /// </summary>
        Default = 6,

        /// <summary>
        /// Default compression time.
        /// </summary>
        Level6 = 6,

        /// <summary>
        /// A placeholder for level 7.
        /// </summary>
        Level7 = 7,

        /// <summary>
        /// A placeholder for level 8.
        /// </summary>
        Level8 = 8,

        /// <summary>
        /// A synonym for <see cref="Level9" />.
        /// </summary>
        BestCompression = 9,

        /// <summary>
        /// Best compression, at the expense of time.
        /// </summary>
        Level9 = 9
    }
}
