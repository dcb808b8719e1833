// Stand-in for the host platform's VSA engine: VsaState (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public class VsaState
    {
        public void Remove(string p0) { }
    }
}
