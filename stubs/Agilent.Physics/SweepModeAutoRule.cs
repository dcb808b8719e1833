// Stand-in for the host platform's physics and hardware layer: SweepModeAutoRule (Agilent.Physics).
namespace Agilent.Physics
{
    public class SweepModeAutoRule
    {
    }
}
