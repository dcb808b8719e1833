// Stand-in for the host platform's measurement engines and signal processing: ScpiStatusError (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public enum ScpiStatusError
    {
        err_136,
        err_misc_error,
        err_timeout,
    }
}
