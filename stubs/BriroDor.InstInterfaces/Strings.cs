// Stand-in for the host platform's data model: Strings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class Strings
    {
        public class DefaultFormattedValues : global::BriroDor.Strings.DefaultFormattedValues { }
        public class Formats : global::BriroDor.Strings.Formats { }
        public class Suffixes : global::BriroDor.Strings.Suffixes { }
    }
}
