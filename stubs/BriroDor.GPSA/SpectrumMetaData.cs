// Stand-in for the host platform's services: SpectrumMetaData (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SpectrumMetaData
    {
    }
}
