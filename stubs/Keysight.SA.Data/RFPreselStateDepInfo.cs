// Stand-in for the host platform's data model: RFPreselStateDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RFPreselStateDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
