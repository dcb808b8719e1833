// Stand-in for the host platform's VSA engine: LteEQMethod (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public enum LteEQMethod
    {
        Pilots,
        LeastSquares,
    }
}
