using System;

namespace BestHTTP.Logger
{
    /// <summary>
    /// Different verbosity levels of logging output.
    /// </summary>
    public enum Loglevels : byte
    {
        /// <summary>
        /// Every messages outputted.
        /// </summary>
        All = 0,

        /// <summary>
        /// All messages except Verbose outputted.
        /// </summary>
        Information = 1,

        /// <summary>
        /// All messages except Verbose and Information outputted.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Only Error and Exception messages are outputted.
        /// </summary>
        Error = 3,

        /// <summary>
        /// A sole Exception messsages are outputted.
        /// </summary>
        Exception = 4,

        /// <summary>
        /// Nothing are outputted.
        /// </summary>
        None = 5
    }
}
