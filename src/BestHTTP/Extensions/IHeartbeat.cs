/*
 * Single-method contract: implementers receive a TimeSpan through OnHeartbeatUpdate, and the
 * caller decides when to invoke it.
 */
using System;

namespace BestHTTP.Extensions
{
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
