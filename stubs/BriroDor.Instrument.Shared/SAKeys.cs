// Stand-in for the host platform's physics and hardware layer: SAKeys (BriroDor.Instrument.Shared), data dictionary keys.
namespace BriroDor.Instrument.Shared
{
    public class SAKeys
    {
        public static class Curves
        {
            public const string NumberOfSetPoints = "NumberOfSetPoints";
            public const string SetPointCounter = "SetPointCounter";
        }
    }
}
