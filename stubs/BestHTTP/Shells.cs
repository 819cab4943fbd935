// Stand-in for the parts of the BestHTTP library that src/BestHTTP names and does not hold, where
// nothing is called: empty shells (connections, SignalR, server-sent events, statistics, timings).
// Compiled with src/ (src/Game.csproj), since it shares types with src/BestHTTP.
namespace BestHTTP
{
    public abstract class ConnectionBase { }
}

namespace BestHTTP.Statistics
{
    public class GeneralStatistics { }
}

namespace BestHTTP.Timings
{
    public class TimingCollector { }
}

namespace BestHTTP.SignalR
{
    public sealed class Connection { }
}

namespace BestHTTP.SignalR.Hubs
{
    public class Hub { }
}

namespace BestHTTP.SignalR.Messages
{
    public sealed class ClientMessage { }
    public sealed class ResultMessage { }
    public sealed class FailureMessage { }
    public sealed class ProgressMessage { }
    public sealed class MethodCallMessage { }
}

namespace BestHTTP.SignalR.Transports
{
    public abstract class TransportBase { }
}

namespace BestHTTP.ServerSentEvents
{
    public class EventSource { }
    public sealed class Message { }
}
