// Stand-in for the host platform's services: IoUtilsWrapper (BriroDor.PlatformDatabase), IoUtils behind an interface.
namespace BriroDor.PlatformDatabase
{
    public class IoUtilsWrapper : global::BriroDor.Utils.IIoUtilsWrapper
    {
        public global::Keysight.SA.Data.IEnumParameter InputPort => global::BriroDor.Utils.IoUtils.InputPort;
    }
}
