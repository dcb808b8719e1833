// Stand-in for the host platform's measurement engines and signal processing: ISAInputOutput (BriroDor.MAC),
// an engine that carries its own input and output settings and says how many of them it copies from the system.
namespace BriroDor.MAC
{
    public interface ISAInputOutput
    {
        CopyFromSystemOnSetupType CopyFromSystemOnSetup { get; set; }
        SAInputOutputProperties SAInputOutputs { get; set; }
    }
}
