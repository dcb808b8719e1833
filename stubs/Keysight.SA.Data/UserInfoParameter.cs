// Stand-in for the host platform's data model: UserInfoParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UserInfoParameter
    {
    }
}
