// Stand-in for the host platform's services: UeRefChannelTypeEnum (BriroDor.Application).
namespace BriroDor.Application
{
    public enum UeRefChannelTypeEnum
    {
        BTS,
        MS,
    }
}
