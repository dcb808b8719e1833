// Stand-in for the host platform's services: ProfileKeys (BriroDor.Application.Sa9020a), the data dictionary
// keys of the measurements' settings and results.
namespace BriroDor.Application.Sa9020a
{
    public class ProfileKeys
    {
        public static class lteFddEvmKeys
        {
            public const string ERROR_STATUS = "ERROR_STATUS";
            public const string MEASURE_CARRIER = "MEASURE_CARRIER";
            public const string NUM_COMPONENT_CARRIERS_AT_SETUP = "NUM_COMPONENT_CARRIERS_AT_SETUP";
            public const string SCALAR_RESULTS = "SCALAR_RESULTS";
        }
    }
}
