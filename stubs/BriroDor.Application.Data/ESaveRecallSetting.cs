// Stand-in for the host platform's services: ESaveRecallSetting (BriroDor.Application.Data).
namespace BriroDor.Application.Data
{
    public class ESaveRecallSetting
    {
        public static object NotPersisted { get; set; }
    }
}
