// Stand-in for the host platform's services: IEvmMacResult (BriroDor.LochnessServerConstants),
// the results an EVM engine hands out: one output table per carrier and its status bits.
namespace BriroDor.LochnessServerConstants
{
    public interface IEvmMacResult
    {
        global::System.Collections.Generic.List<global::System.Collections.Hashtable> BebopOutputList { get; }
        global::System.Collections.Hashtable StatusBits { get; }
    }
}
