// Stand-in for the host platform's services: IAmpcorHandler (BriroDor.GPSA), an engine's
// amplitude corrections: how many it holds, where they apply, and the correction at a frequency.
namespace BriroDor.GPSA
{
    public interface IAmpcorHandler
    {
        int Length { get; }
        void SetCenterFreqAll(double centerFrequency);
        void SetSpanAll(double span);
        double GetCorrectionValue(double frequency);
    }
}
