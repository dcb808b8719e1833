// Stand-in for the host platform's data model: BebopParamNameStrings (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopParamNameStrings
    {
        public const string LteNumInputChannels = "LteNumInputChannels";
    }
}
