// Stand-in for the host platform's services: BebopCalcEngineWcdma (MeasCore).
namespace MeasCore
{
    public class BebopCalcEngineWcdma
    {
    }
}
