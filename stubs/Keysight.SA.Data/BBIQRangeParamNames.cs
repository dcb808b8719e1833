// Stand-in for the host platform's data model: BBIQRangeParamNames (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BBIQRangeParamNames
    {
        public const string BBIQIRange = "BBIQIRange";
        public const string BBIQQRange = "BBIQQRange";
    }
}
