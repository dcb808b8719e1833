// Stand-in for the host platform's data model: LteAdvEvmParamsChecker (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteAdvEvmParamsChecker
    {
    }
}
