// Stand-in for the host platform's data model: ISetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ISetting
    {
        string Key { get; set; }
        SaveRecallType SaveRecallType { get; set; }
        void Preset();
    }
}
