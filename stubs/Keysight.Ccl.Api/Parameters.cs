// Stand-in for the host platform's command (SCPI) and UI layer: Parameters (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class Parameters
    {
        public enum SaveRecallType
        {
            Instrument,
        }
    }
}
