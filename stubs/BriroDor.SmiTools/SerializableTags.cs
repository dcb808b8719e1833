// Stand-in for the host platform's services: SerializableTags (BriroDor.SmiTools), the save and
// recall tags that settings carry. EDGE_DISPLAY tags the display settings kept with the mode's
// state.
using Keysight.SA.Data;

namespace BriroDor.SmiTools
{
    public class SerializableTags
    {
        public static SaveRecallType EDGE_DISPLAY { get { return SettingSaveRecallType.ModeState; } }
    }
}
