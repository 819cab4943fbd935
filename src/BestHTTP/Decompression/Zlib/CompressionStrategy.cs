namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Describes options related to the tradeoff between speed and compression effectiveness.
    /// </summary>
    /// <remarks>
    /// Not all compression strategies are implemented. You should be okay with the default strategy. 
    /// These strategies govern the way the Deflate algorithm works when computing compression. 
    /// The Deflate algorithm does Huffman-coding and string-matching, computes tables, and 
    /// computes checksums (Adler/CRC) of compressed data. The different strategies govern how much
    /// of the work is done in each phase. 
    /// </remarks>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy is probably the best for normal data.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The <c>Filtered</c> strategy is intended to be used most effectively with
        /// data produced by a filter or predictor.  By this definition, filtered
        /// data consists mostly of small values with a somewhat random distribution.
        /// In this case, the compression algorithm is tuned to compress them better.
        /// The effect of <c>Filtered</c> is to force more Huffman coding and less string 
        /// matching; it is a half-step between Default and <c>HuffmanOnly</c>.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Using <c>HuffmanOnly</c> will force the compressor to do Huffman encoding only,
        /// with no string matching.
        /// </summary>
        HuffmanOnly = 2
    }
}
