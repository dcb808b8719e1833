// Stand-in for the host platform's services: ITimeOfDayParameter (BriroDor.Application).
namespace BriroDor.Application
{
    public interface ITimeOfDayParameter
    {
    }
}
