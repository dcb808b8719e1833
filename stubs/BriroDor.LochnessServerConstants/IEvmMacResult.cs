// Stand-in for the host platform's services: IEvmMacResult (BriroDor.LochnessServerConstants).
namespace BriroDor.LochnessServerConstants
{
    public interface IEvmMacResult
    {
        global::System.Collections.Hashtable[] BebopOutputList { get; set; }
        global::System.Collections.Hashtable StatusBits { get; set; }
    }
}
