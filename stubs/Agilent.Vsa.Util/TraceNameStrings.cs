// Stand-in for the host platform's VSA engine: TraceNameStrings (Agilent.Vsa.Util).
namespace Agilent.Vsa.Util
{
    public class TraceNameStrings
    {
        public const string DataLabelIdxsParameterName = "DataLabelIdxsParameterName";
        public const string DemodOFDMSubcarTypeParameterName = "DemodOFDMSubcarTypeParameterName";
        public const string DemodStatePosParameterName = "DemodStatePosParameterName";
    }
}
