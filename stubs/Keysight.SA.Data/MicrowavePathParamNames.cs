// Stand-in for the host platform's data model: MicrowavePathParamNames (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MicrowavePathParamNames
    {
        public const string MicrowavePathImplemented = "MicrowavePathImplemented";
    }
}
