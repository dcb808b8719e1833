// Stand-in for the host platform's services: UserItemIndex (Agilent.Common.Data).
namespace Agilent.Common.Data
{
    public class UserItemIndex
    {
        public static short outputState { get; set; }
    }
}
