// Stand-in for the host platform's services: Serialize (SA).
namespace SA
{
    public class Serialize
    {
        public static object SerializeService { get; set; }
    }
}
