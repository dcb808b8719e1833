// Stand-in for the host platform's data model: RecallScope (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RecallScope
    {
        public static global::Keysight.SA.Data.SaveRecallType PresetExcludeCoupling { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType PresetExcludeProtected { get; set; }
    }
}
