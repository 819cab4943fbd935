namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// NeedMore is fixed at zero, so an uninitialised BlockState reads as NeedMore. The later
    /// members take the values 1, 2 and 3 in order.
    /// </summary>
    enum BlockState
    {
        /// <summary>
        /// indicates that decompression is incomplete
        /// </summary>
        NeedMore = 0,

        /// <summary>
        /// block flush performed
        /// </summary>
        BlockDone,

        /// <summary>
        /// finish started, need only more output at next deflate
        /// </summary>
        FinishStarted,

        /// <summary>
        /// finish done, accept no more input or output
        /// </summary>
        FinishDone
    }
}
