// Stand-in for the host platform's data model: DVBT2EVMMac (BriroDor.Data).
namespace BriroDor.Data
{
    public class DVBT2EVMMac
    {
    }
}
