// Stand-in for the host platform's measurement engines and signal processing: IbemEnums (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IbemEnums
    {
        public enum ErrorStatus
        {
            NoError,
        }
        public enum AverageTypeSelection
        {
            Normal,
            Average,
            RMS,
            MaxHold,
        }
    }
}
