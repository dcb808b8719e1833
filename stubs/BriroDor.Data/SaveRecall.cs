// Stand-in for the host platform's data model: SaveRecall (BriroDor.Data), the holder of the
// save/recall kinds a setting is given (its members name them as constants) and of the
// SaveRecallTypes the sweep-control settings use; both convert to SaveRecallType by member name.
namespace BriroDor.Data
{
    public class SaveRecall
    {
        public enum Kind
        {
            NaSaveTypeSet,
            Ignored,
            Copy,
            DoNotSave,
            AlwaysSave,
            NeverSave,
            AllChannel,
            None,
            PstatRecallOnly,
            DspStateRecallOnly,
            NeverSaved,
        }
        public const Kind NaSaveTypeSet = Kind.NaSaveTypeSet;
        public const Kind Ignored = Kind.Ignored;
        public const Kind Copy = Kind.Copy;
        public const Kind DoNotSave = Kind.DoNotSave;
        public const Kind AlwaysSave = Kind.AlwaysSave;
        public const Kind NeverSave = Kind.NeverSave;
        public const Kind AllChannel = Kind.AllChannel;
        public const Kind None = Kind.None;
        public const Kind PstatRecallOnly = Kind.PstatRecallOnly;
        public const Kind DspStateRecallOnly = Kind.DspStateRecallOnly;
        public const Kind NeverSaved = Kind.NeverSaved;
        public enum SaveRecallTypes
        {
            TraceData,
            SettingsAndSummaryData,
            None,
        }
    }
}
