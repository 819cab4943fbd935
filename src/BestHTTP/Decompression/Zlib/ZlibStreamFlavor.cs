/*
 * Names three stream framings, zlib, raw deflate and gzip, each with an explicit integer value.
 */
namespace BestHTTP.Decompression.Zlib
{
    enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
