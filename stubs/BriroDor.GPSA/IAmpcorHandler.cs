// Stand-in for the host platform's services: IAmpcorHandler (BriroDor.GPSA), an engine's
// amplitude corrections: how many it holds, whether they apply, where, and the correction at a
// frequency.
namespace BriroDor.GPSA
{
    public interface IAmpcorHandler
    {
        AmpcorTable this[int index] { get; set; }
        int Length { get; }
        bool ApplyCorrections { get; set; }
        void SetCenterFreqAll(double centerFrequency);
        void SetSpanAll(double span);
        double GetCorrectionValue(double frequency);
        // Copies these corrections and their settings into target.
        void SetTo(IAmpcorHandler target);
    }
}
