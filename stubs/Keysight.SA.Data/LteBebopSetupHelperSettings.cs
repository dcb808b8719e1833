// Stand-in for the host platform's data model: LteBebopSetupHelperSettings (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteBebopSetupHelperSettings
    {
    }
}
