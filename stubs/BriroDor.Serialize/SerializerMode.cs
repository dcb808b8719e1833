// Stand-in for the host platform's data model: SerializerMode (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public enum SerializerMode
    {
        Exporting,
        Importing,
        SavingMeasResults,
    }
}
