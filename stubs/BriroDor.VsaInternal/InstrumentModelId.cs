// Stand-in for the host platform's VSA engine: InstrumentModelId (BriroDor.VsaInternal), an instrument's kind and model.
namespace BriroDor.VsaInternal
{
    public class InstrumentModelId
    {
        public InstrumentModelId() { }
        public InstrumentModelId(BriroDor.Vsa.InstrumentType type, string model) { Type = type; Model = model; }
        public BriroDor.Vsa.InstrumentType Type { get; }
        public string Model { get; }
    }
}
