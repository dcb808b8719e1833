// Stand-in for the host platform's physics and hardware layer: IbspEnums (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class IbspEnums
    {
        public enum DetectType
        {
        }
        public enum ErrorStatus
        {
        }
        public enum MeasureMethod
        {
        }
    }
}
