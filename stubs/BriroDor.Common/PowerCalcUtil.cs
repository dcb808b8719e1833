// Stand-in for the host platform's services: PowerCalcUtil (BriroDor.Common).
namespace BriroDor.Common
{
    public class PowerCalcUtil
    {
        public static float MagSqTodBmOffset(float referenceImpedance) => default;
    }
}
