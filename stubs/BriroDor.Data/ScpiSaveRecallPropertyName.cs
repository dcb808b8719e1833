// Stand-in for the host platform's data model: ScpiSaveRecallPropertyName (BriroDor.Data).
namespace BriroDor.Data
{
    public enum ScpiSaveRecallPropertyName
    {
        NceRecall,
        MeasParamSetupRecall,
    }
}
