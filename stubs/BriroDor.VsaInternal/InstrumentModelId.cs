// Stand-in for the host platform's VSA engine: InstrumentModelId (BriroDor.VsaInternal).
namespace BriroDor.VsaInternal
{
    public class InstrumentModelId
    {
        public InstrumentModelId() { }
        public InstrumentModelId(object p0, string p1) { }
    }
}
