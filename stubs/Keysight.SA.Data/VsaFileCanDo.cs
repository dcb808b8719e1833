// Stand-in for the host platform's data model: VsaFileCanDo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class VsaFileCanDo
    {
    }
}
