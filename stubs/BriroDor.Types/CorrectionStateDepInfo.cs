// Stand-in for the host platform's data model: CorrectionStateDepInfo (BriroDor.Types), the dependency that follows the amplitude corrections' state.
namespace BriroDor.Types
{
    public class CorrectionStateDepInfo : global::Common.DR.DependencyInfo
    {
        public CorrectionStateDepInfo(global::BriroDor.InstInterfaces.IDataDictionary data) { Data = data; }
        public global::BriroDor.InstInterfaces.IDataDictionary Data { get; }
    }
}
