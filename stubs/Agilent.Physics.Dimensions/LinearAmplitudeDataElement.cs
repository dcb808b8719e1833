// Stand-in for the host platform's physics and hardware layer: LinearAmplitudeDataElement (Agilent.Physics.Dimensions).
namespace Agilent.Physics.Dimensions
{
    public class LinearAmplitudeDataElement
    {
    }
}
