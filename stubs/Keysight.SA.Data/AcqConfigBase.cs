// Stand-in for the host platform's data model: AcqConfigBase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AcqConfigBase
    {
    }
}
