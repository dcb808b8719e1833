// Stand-in for the host platform's data model: BBIQRangeParamNames (Keysight.SA.Data).
// The keys of the baseband I/Q range settings that the measurements' BBIQRangeParamFactory makes.
namespace Keysight.SA.Data
{
    public class BBIQRangeParamNames
    {
        public const string BBIQIRange = "BBIQ I Range";
        public const string BBIQQRange = "BBIQ Q Range";
    }
}
