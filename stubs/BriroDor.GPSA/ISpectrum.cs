// Stand-in for the host platform's services: ISpectrum (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public interface ISpectrum
    {
    }
}
