// Stand-in for the host platform's data model: TestLimitExceptionWarningType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum TestLimitExceptionWarningType
    {
        InterModFreq,
        NoWarning,
        OutOfOperatingBand,
    }
}
