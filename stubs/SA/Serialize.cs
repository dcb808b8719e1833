// Stand-in for the host platform's services: Serialize (SA).
namespace SA
{
    public class Serialize
    {
        public static object SerializeService { get; set; }
        public static class SaveRecallType
        {
            public const int PreserveMask = 0x1;
            public const int FileHeader = 0x2;
        }
    }
}
