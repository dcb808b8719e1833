// Stand-in for the host platform's data model: ModAvgTypeLogBts (BriroDor.Data).
namespace BriroDor.Data
{
    public class ModAvgTypeLogBts
    {
    }
}
