// Stand-in for the host platform's services: ESaveRecallSetting (BriroDor.Application.Data).
namespace BriroDor.Application.Data
{
    public enum ESaveRecallSetting
    {
        NotPersisted,
    }
}
