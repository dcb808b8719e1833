// Stand-in for the host platform's data model: ConfigurationSaveRecallType (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum ConfigurationSaveRecallType
    {
        NoSaveRecall,
        Punctual,
    }
}
