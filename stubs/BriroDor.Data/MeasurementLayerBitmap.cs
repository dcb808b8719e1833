// Stand-in for the host platform's data model: MeasurementLayerBitmap (BriroDor.Data).
namespace BriroDor.Data
{
    public enum MeasurementLayerBitmap
    {
        Invalid,
    }
}
