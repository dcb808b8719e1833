// Stand-in for the host platform's data model: IQAcqConfig (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IQAcqConfig
    {
    }
}
