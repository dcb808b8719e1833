// Stand-in for the host platform's services: ProfileKeys (BriroDor.Application.Sa9020a).
namespace BriroDor.Application.Sa9020a
{
    public class ProfileKeys
    {
        public static string lteFddEvmKeys => nameof(lteFddEvmKeys);
    }
}
