// Stand-in for the host platform's VSA engine: InstrumentId (BriroDor.Vsa), an instrument's kind and address.
namespace BriroDor.Vsa
{
    public class InstrumentId
    {
        public InstrumentId(InstrumentType type, string address) { Type = type; Address = address; }
        public InstrumentType Type { get; }
        public string Address { get; }
    }
}
