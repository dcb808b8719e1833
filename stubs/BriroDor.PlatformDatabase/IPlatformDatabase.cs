// Stand-in for the host platform's services: IPlatformDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public interface IPlatformDatabase
    {
        global::System.Collections.Hashtable Items { get; set; }
        bool this[string key] { get; set; }
    }
}
