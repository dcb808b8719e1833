// Stand-in for the host platform's services: Data (Agilent.Ccl.Api).
namespace Agilent.Ccl.Api
{
    public interface Data
    {
        object SaveRecallType { get; set; }
    }
}
