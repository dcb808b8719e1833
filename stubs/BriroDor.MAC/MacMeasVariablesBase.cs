// Stand-in for the host platform's measurement engines and signal processing: MacMeasVariablesBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacMeasVariablesBase
    {
        public string Name { get; set; }
    }
}
