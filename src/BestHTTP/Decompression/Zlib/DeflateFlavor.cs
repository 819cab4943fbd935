/*
 * Three named deflate modes, Store, Fast and Slow, with implicit values 0, 1 and 2.
 */
namespace BestHTTP.Decompression.Zlib
{
    enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
