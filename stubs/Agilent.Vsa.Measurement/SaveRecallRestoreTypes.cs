// Stand-in for the host platform's VSA engine: SaveRecallRestoreTypes (Agilent.Vsa.Measurement).
namespace Agilent.Vsa.Measurement
{
    public enum SaveRecallRestoreTypes
    {
        RunOnly,
    }
}
