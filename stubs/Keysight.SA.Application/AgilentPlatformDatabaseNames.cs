// Stand-in for the host platform's services: AgilentPlatformDatabaseNames (Keysight.SA.Application).
namespace Keysight.SA.Application
{
    public class AgilentPlatformDatabaseNames
    {
        public static string SpanMax => nameof(SpanMax);
    }
}
