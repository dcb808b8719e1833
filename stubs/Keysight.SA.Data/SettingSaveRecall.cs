// Stand-in for the host platform's data model: SettingSaveRecall (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SettingSaveRecall
    {
        public static global::Keysight.SA.Data.SaveRecallType FreqParameters { get; set; }
        public static readonly global::Keysight.SA.Data.SaveRecallType MeasSetup = SaveRecallType.MeasSetup;
        public static global::Keysight.SA.Data.SaveRecallType ProjectSave { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType ResultsView { get; set; }
        public static readonly global::Keysight.SA.Data.SaveRecallType NoSaveRecall = SaveRecallType.NoSaveRecall;
    }
}
