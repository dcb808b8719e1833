// Stand-in for the host platform's data model: ISNSServices (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISNSServices
    {
        public global::BriroDor.InstInterfaces.ISNSData Data { get; set; }
    }
}
