// Stand-in for the host platform's VSA engine: BooleanParameterNames (BriroDor.Vsa.PdwDataInterfaces).
namespace BriroDor.Vsa.PdwDataInterfaces
{
    public class BooleanParameterNames
    {
        public const string AutoGroupFrequencyMeanEnable = "AutoGroupFrequencyMeanEnable";
        public const string AutoGroupModulationEnable = "AutoGroupModulationEnable";
        public const string AutoGroupTopLevelEnable = "AutoGroupTopLevelEnable";
        public const string AutoGroupWidthEnable = "AutoGroupWidthEnable";
    }
}
