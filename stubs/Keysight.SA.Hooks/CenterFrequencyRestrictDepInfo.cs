// Stand-in for the host platform's services: CenterFrequencyRestrictDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    /// <summary>
    /// Keeps the dictionary in _data and _dic, and uiFrequency in _externalObj when it is an
    /// IParameter.
    /// </summary>
    public class CenterFrequencyRestrictDepInfo : global::Common.DR.DependencyInfo
    {
        public CenterFrequencyRestrictDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::System.Type[] superiors) : base(superiors) { _data = _dic = dataDictionary; }
        public CenterFrequencyRestrictDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::Keysight.SA.Data.IFrequencyParameter uiFrequency, global::System.Type[] superiors) : this(dataDictionary, superiors) { _externalObj = uiFrequency as global::Keysight.SA.Data.IParameter; }
        public CenterFrequencyRestrictDepInfo() { }
    }
}
