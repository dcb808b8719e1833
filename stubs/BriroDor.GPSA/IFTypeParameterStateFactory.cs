// Stand-in for the host platform's services: IFTypeParameterStateFactory (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class IFTypeParameterStateFactory
    {
    }
}
