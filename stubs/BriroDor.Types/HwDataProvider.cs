// Stand-in for the host platform's data model: HwDataProvider (BriroDor.Types).
namespace BriroDor.Types
{
    public class HwDataProvider
    {
        public HwDataProvider(global::Agilent.Physics.PhysicsRequestFactory factory) { }
        public HwDataProvider() { }

        // Noise bandwidth over resolution bandwidth: a Gaussian filter's is sqrt(pi / (4 ln 2)); the
        // flat (channel) filters pass their bandwidth as it is.
        public double GetNoiseBWFactor(global::BriroDor.GPSA.RbwShape shape, double rbw)
        {
            return shape == global::BriroDor.GPSA.RbwShape.Gaussian ? System.Math.Sqrt(System.Math.PI / (4 * System.Math.Log(2))) : 1.0;
        }
    }
}
