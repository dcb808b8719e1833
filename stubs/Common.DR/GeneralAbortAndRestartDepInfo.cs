// Stand-in for the host platform's data model: GeneralAbortAndRestartDepInfo (Common.DR).
namespace Common.DR
{
    public class GeneralAbortAndRestartDepInfo
    {
        public GeneralAbortAndRestartDepInfo(global::BriroDor.Application.IMeasurement p0, object p1) { }
        public void Adjust() { }
    }
}
