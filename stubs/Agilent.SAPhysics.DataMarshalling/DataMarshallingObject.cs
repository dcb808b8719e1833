// Stand-in for the host platform's physics and hardware layer: DataMarshallingObject (Agilent.SAPhysics.DataMarshalling).
namespace Agilent.SAPhysics.DataMarshalling
{
    public class DataMarshallingObject
    {
    }
}
