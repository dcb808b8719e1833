// Stand-in for the host platform's data model: IMeasurementInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IMeasurementInfo
    {
        string Name { get; }
        global::Keysight.SA.Data.IViewInfo ActiveViewInfo { get; set; }
        object ViewInfos { get; set; }
    }
}
