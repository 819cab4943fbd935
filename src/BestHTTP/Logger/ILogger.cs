using System;

namespace BestHTTP.Logger
{
    /// <summary>
    /// Public interface to implemet the logging outputs.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Verbosity level of the logger.
        /// </summary>
        Loglevels Level { get; set; }

        /// <summary>
        /// Format strings, one per level. Each pairs with the method of the same level below, and
        /// FormatEx pairs with Exception. Which ones get used is decided by Level, a Loglevels
        /// value, where a higher value prints fewer messages.
        /// </summary>
        string FormatVerbose { get; set; }
        string FormatInfo { get; set; }
        string FormatWarn { get; set; }
        string FormatErr { get; set; }
        string FormatEx { get; set; }

        /// <summary>
        /// Service implementation to output logs with Verbose level.
        /// </summary>
        void Verbose(string division, string verb);

        /// <summary>
        /// Service implementation to output logs with Information level.
        /// </summary>
        void Information(string division, string info);

        /// <summary>
        /// Service implementation to output logs with Warning level.
        /// </summary>
        void Warning(string division, string warn);

        /// <summary>
        /// Service implementation to output logs with Error level.
        /// </summary>
        void Error(string division, string err);

        /// <summary>
        /// Service implementation to output logs from an Exception with Exception level.
        /// </summary>
        void Exception(string division, string msg, Exception ex);
    }
}
