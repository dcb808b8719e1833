// Stand-in for the host platform's measurement engines and signal processing: ISAInputOutput (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ISAInputOutput
    {
        public object CopyFromSystemOnSetup { get; set; }
        public object SAInputOutputs { get; set; }
    }
}
