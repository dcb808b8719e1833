namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// A346CK40 noise source spec table. The project holds no table of its own for this model;
    /// it reads the tables of the A346CK01, the member of the same 346C family that covers its
    /// frequency range.
    /// </summary>
    public class A346CK40 : A346CK01
    {
    }
}
