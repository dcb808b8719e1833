// Stand-in for the host platform's services: AverageNumber (BriroDor.Application).
namespace BriroDor.Application
{
    public class AverageNumber
    {
    }
}
