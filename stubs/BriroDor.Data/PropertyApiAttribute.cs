// Stand-in for the host platform's data model: PropertyApiAttribute (BriroDor.Data).
namespace BriroDor.Data
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
    public class PropertyApiAttribute : System.Attribute
    {
        public string Command { get; }
        public PropertyApiAttribute(string command) { Command = command; }
    }
}
