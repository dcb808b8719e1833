// Stand-in for the host platform's physics and hardware layer: IFTypes (Agilent.Physics).
namespace Agilent.Physics
{
    public enum IFTypes
    {
    }
}
