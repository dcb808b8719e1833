// Stand-in for the host platform's services: NameStringTrace (Common).
namespace Common
{
    public class NameStringTrace
    {
        public const string NumTraces = "NumTraces";
        public const string GraticuleState = "GraticuleState";
        public const string ObwSummaryTrace = "Obw Summary Trc";
        public const string ObwPower = "Trace.ObwPower";
        public const string XEyeLength = "Trace.XEyeLength";
        public const string Aperture = "Trace.Aperture";
        public const string TrigRefLineVis = "Trace.TrigRefLineVis";
        public const string XLeft = "Trace.XLeft";
        public const string XRight = "Trace.XRight";
        public const string XScaleAuto = "Trace.XScaleAuto";
        public const string XRefValue = "Trace.XRefValue";
        public const string XWidth = "Trace.XWidth";
        public const string XRefPos = "Trace.XRefPos";
        public const string YRefPosEnum = "Trace.YRefPosEnum";
        public const string YRefPos = "Trace.YRefPos";
        public const string YCoordinate = "Trace.YCoordinate";
        public const string YLogRatio = "Trace.YLogRatio";
        public const string XLog = "Trace.XLog";
        public const string YPerDiv = "Trace.YPerDiv";
        public const string DemodSymbolShape = "Trace.DemodSymbolShape";
        public const string DemodStateShape = "Trace.DemodStateShape";
        public const string DemodStateSize = "Trace.DemodStateSize";
        public const string DemodTblFormat = "Trace.DemodTblFormat";
        public const string DemodTimeUnit = "Trace.DemodTimeUnit";
        public const string YUnit = "Trace.YUnit";
    }
}
