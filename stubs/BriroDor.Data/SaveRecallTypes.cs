// Stand-in for the host platform's data model: SaveRecallTypes (BriroDor.Data).
namespace BriroDor.Data
{
    [System.Flags]
    public enum SaveRecallTypes
    {
        None = 0,
        Setting = 1,
        NoSaveRecall = 2,
        All = 0x1fffb,
        AllExceptRestoreCal = 8,
        DoNotSave = 0x10,
        Mode = 0x20,
        Measurement = 0x40,
        State = 0x80,
        Input = 0x100,
        Restorable = 0x200,
        Grouped = 0x400,
        GlobalBinarySetting = 0x800,
        ViewSettings = 0x1000,
        Auto = 0x2000,
        UserPreference = 0x4000,
        AppState = 0x8000,
        Both = 0x10000,
    }
}
