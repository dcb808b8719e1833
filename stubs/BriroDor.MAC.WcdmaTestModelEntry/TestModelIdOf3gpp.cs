// Stand-in for the host platform's measurement engines and signal processing: TestModelIdOf3gpp (BriroDor.MAC.WcdmaTestModelEntry).
namespace BriroDor.MAC.WcdmaTestModelEntry
{
    public class TestModelIdOf3gpp
    {
    }
}
