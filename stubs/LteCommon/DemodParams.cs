// Stand-in for the host platform's services: DemodParams (LteCommon).
namespace LteCommon
{
    public class DemodParams
    {
        public static string DemodOFDMSubcarStrt { get; set; }
    }
}
