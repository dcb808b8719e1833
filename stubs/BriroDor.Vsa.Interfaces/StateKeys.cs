// Stand-in for the host platform's VSA engine: StateKeys (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class StateKeys
    {
        public const string AliasedData = "AliasedData";
        public const string Avg2DCount = "Avg2DCount";
        public const string Avg2DType = "Avg2DType";
        public const string DataOverload = "DataOverload";
        public const string DataRealTime = "DataRealTime";
        public const string DemodAttrib = "DemodAttrib";
        public const string DemodBitsPerSymbol = "DemodBitsPerSymbol";
        public const string DemodLTEXAxisSubframeTraces = "DemodLTEXAxisSubframeTraces";
        public const string DemodOFDMSubcarDelt = "DemodOFDMSubcarDelt";
        public const string DemodOFDMSubcarStrt = "DemodOFDMSubcarStrt";
        public const string DemodOutPtsPerSym = "DemodOutPtsPerSym";
        public const string DemodType = "DemodType";
        public const string FreqValidMax = "FreqValidMax";
        public const string FreqValidMin = "FreqValidMin";
        public const string InputRange = "InputRange";
        public const string MeasData = "MeasData";
        public const string NoVerticalLine = "NoVerticalLine";
        public const string PowerData = "PowerData";
        public const string ResBW = "ResBW";
        public const string TraceHintYCoord = "TraceHintYCoord";
        public const string TraceHintYMax = "TraceHintYMax";
        public const string TraceHintYMin = "TraceHintYMin";
        public const string TraceHintYOnlySyms = "TraceHintYOnlySyms";
        public const string TraceHintYRefPos = "TraceHintYRefPos";
        public const string TraceLedBits = "TraceLedBits";
        public const string XCenterHackDisable = "XCenterHackDisable";
        public const string XDelta = "XDelta";
        public const string XDomain = "XDomain";
        public const string XEyeLength = "XEyeLength";
        public const string XSegmentDelta = "XSegmentDelta";
        public const string XSegmentDomain = "XSegmentDomain";
        public const string XSegmentLen = "XSegmentLen";
        public const string XSegmentStart = "XSegmentStart";
        public const string XSegmentUnit = "XSegmentUnit";
        public const string XStart = "XStart";
        public const string XUnit = "XUnit";
        public const string YUnit = "YUnit";
        public const string ZeroPadding = "ZeroPadding";
    }
}
