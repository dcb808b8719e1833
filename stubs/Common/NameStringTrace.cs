// Stand-in for the host platform's services: NameStringTrace (Common).
namespace Common
{
    public class NameStringTrace
    {
        public const string NumTraces = "NumTraces";
        public const string GraticuleState = "GraticuleState";
        public const string ObwSummaryTrace = "ObwSummaryTrace";
        public const string ObwPower = "ObwPower";
        public const string XEyeLength = "XEyeLength";
        public const string Aperture = "Aperture";
        public const string TrigRefLineVis = "TrigRefLineVis";
        public const string XLeft = "XLeft";
        public const string XRight = "XRight";
        public const string XScaleAuto = "XScaleAuto";
        public const string XRefValue = "XRefValue";
        public const string XWidth = "XWidth";
        public const string XRefPos = "XRefPos";
        public const string YRefPosEnum = "YRefPosEnum";
        public const string YRefPos = "YRefPos";
        public const string YCoordinate = "YCoordinate";
        public const string YLogRatio = "YLogRatio";
        public const string XLog = "XLog";
        public const string YPerDiv = "YPerDiv";
        public const string DemodSymbolShape = "DemodSymbolShape";
        public const string DemodStateShape = "DemodStateShape";
        public const string DemodStateSize = "DemodStateSize";
        public const string DemodTblFormat = "DemodTblFormat";
        public const string DemodTimeUnit = "DemodTimeUnit";
        public const string YUnit = "YUnit";
    }
}
