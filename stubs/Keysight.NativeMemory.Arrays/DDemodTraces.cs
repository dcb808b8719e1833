// Stand-in for the host platform's services: DDemodTraces (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class DDemodTraces
    {
        public enum MarkerTrace
        {
            ChFreqRespAmptd,
            ChFreqRespGroupDelay,
            ChFreqRespPhase,
            DemodBits,
            EVM,
            EqImpulse,
            EvmSpectrum,
            IMeasEyeDiagram,
            IMeasTime,
            IRefEyeDiagram,
            IRefTime,
            IqMeasConst,
            IqMeasPolar,
            IqMeasSpectrum,
            IqRefConst,
            IqRefPolar,
            IqRefSpectrum,
            MagError,
            NoData,
            PhaseError,
            QMeasEyeDiagram,
            QMeasTime,
            QRefEyeDiagram,
            QRefTime,
            RfEnvelope,
            RfSpectrum,
            SearchTime,
            Time,
        }
    }
}
