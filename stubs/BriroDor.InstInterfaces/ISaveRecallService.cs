// Stand-in for the host platform's data model: ISaveRecallService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISaveRecallService
    {
        void DoExportDataToFile(ref string p0, global::BriroDor.Serialize.DataContainerType p1, int p2);
        bool DoImportDataFromFile(string p0, global::BriroDor.Serialize.DataContainerType p1, int p2);
        string GetDataDefaultDirectory(object p0);
        string GetDataDefaultDirectory(global::BriroDor.Serialize.DataContainerType p0, global::Keysight.SA.Data.IApplicationInfo p1);
        bool ImportDataFromFile(global::BriroDor.Serialize.DataContainerType p0, int p1);
        string StateDefaultDirectory { get; set; }
    }
}
