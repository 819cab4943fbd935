/*
 * Shared zlib settings: window-size bounds, integer status codes (0 or 1 for normal outcomes,
 * negatives for errors) and working-buffer sizes in bytes.
 */
namespace BestHTTP.Decompression.Zlib
{
    public static class ZlibConstants
    {
        public const int WindowBitsMax = 15; // 32K LZ77 window
        public const int WindowBitsDefault = WindowBitsMax;

        public const int Z_OK            = 0;
        public const int Z_STREAM_END    = 1;
        public const int Z_NEED_DICT     = 2;
        public const int Z_STREAM_ERROR  = -2;
        public const int Z_DATA_ERROR    = -3;
        public const int Z_BUF_ERROR     = -5;

        public const int WorkingBufferSizeDefault = 16384;
        public const int WorkingBufferSizeMin     = 1024;
    }
}
