// Stand-in for the host platform's data model: IAutoManParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAutoManParameter
    {
        object DefaultValue { get; set; }
        string Key { get; set; }
        object SaveRecallType { get; set; }
        global::BriroDor.InstInterfaces.AutoMan Value { get; set; }
    }
}
