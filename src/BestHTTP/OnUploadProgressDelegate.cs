/*
 * Declares a void callback carrying the request and two long counts, uploaded and uploadLength, so
 * values beyond the int range fit.
 */
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Logger;
using BestHTTP.Statistics;
using BestHTTP.Timings;

namespace BestHTTP
{
    #region Delegate Declarations

    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    #endregion
}
