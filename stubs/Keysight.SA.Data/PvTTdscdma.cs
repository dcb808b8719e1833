// Stand-in for the host platform's data model: PvTTdscdma (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PvTTdscdma
    {
    }
}
