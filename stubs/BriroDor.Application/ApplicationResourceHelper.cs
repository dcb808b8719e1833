// Stand-in for the host platform's services: ApplicationResourceHelper (BriroDor.Application).
// Gives the message of a message key. The platform's message texts are not here: a key's message is its name.
namespace BriroDor.Application
{
    public class ApplicationResourceHelper
    {
        public static string GetMessage(System.Enum key) => key?.ToString();
        public static string GetEnglishMessage(System.Enum key) => key?.ToString();
        public static string GetResourceManager(System.Enum key) => key?.ToString();
    }
}
