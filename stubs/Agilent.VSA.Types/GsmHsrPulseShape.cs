// Stand-in for the host platform's services: GsmHsrPulseShape (Agilent.VSA.Types).
namespace Agilent.VSA.Types
{
    public enum GsmHsrPulseShape
    {
        FilterNarrow,
        RaisedCosEquiRipple50,
        RaisedCosEquiRipple40,
        RaisedCosChebyshev35,
        FilterWide,
    }
}
