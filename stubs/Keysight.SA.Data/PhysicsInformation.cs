// Stand-in for the host platform's data model: PhysicsInformation (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PhysicsInformation
    {
        public long Number { get; set; }
        public string OptionalText { get; set; }
        public global::BriroDor.Types.InformationType Severity { get; set; }
        public string Text { get; set; }
    }
}
