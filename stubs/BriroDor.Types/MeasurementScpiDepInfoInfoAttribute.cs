// Stand-in for the host platform's data model: MeasurementScpiDepInfoInfoAttribute (BriroDor.Types).
namespace BriroDor.Types
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
    public class MeasurementScpiDepInfoInfoAttribute : System.Attribute
    {
        public string Key { get; }
        public string[] Superiors { get; }
        public MeasurementScpiDepInfoInfoAttribute(string key, params string[] superiors) { Key = key; Superiors = superiors; }
    }
}
