// Stand-in for the host platform's data model: IInternalSourceCtrl (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IInternalSourceCtrl
    {
        global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
    }
}
