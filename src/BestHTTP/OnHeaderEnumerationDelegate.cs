/*
 * Declares a void callback given one header name and a List of its values, so one header can carry
 * several values.
 */
using System.Collections.Generic;
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Logger;
using BestHTTP.Statistics;
using BestHTTP.Timings;

namespace BestHTTP
{
    #region Delegate Declarations

    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);
    #endregion
}
