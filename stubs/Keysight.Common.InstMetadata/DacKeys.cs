// Stand-in for the host platform's services: DacKeys (Keysight.Common.InstMetadata).
namespace Keysight.Common.InstMetadata
{
    public class DacKeys
    {
    }
}
