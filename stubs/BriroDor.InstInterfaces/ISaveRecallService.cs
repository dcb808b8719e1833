// Stand-in for the host platform's data model: ISaveRecallService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISaveRecallService
    {
        void DoExportDataToFile(ref string fileName, global::BriroDor.Serialize.DataContainerType containerType, int index);
        bool DoImportDataFromFile(string fileName, global::BriroDor.Serialize.DataContainerType containerType, int index);
        string GetDataDefaultDirectory(object containerType);
        string GetDataDefaultDirectory(global::BriroDor.Serialize.DataContainerType containerType, global::Keysight.SA.Data.IApplicationInfo applicationInfo);
        bool ImportDataFromFile(global::BriroDor.Serialize.DataContainerType containerType, int index);
        string StateDefaultDirectory { get; set; }
    }
}
