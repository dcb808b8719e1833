namespace BriroDor.Measurements.ADemod
{
    using BriroDor.Types;
    using Keysight.SA.Data;

    public partial class ADemodMeasurement
    {
        // Gives the marker's Y readout the unit of the trace it sits on: the AF spectrum unit, the
        // demod waveform window's unit, or dBm for the RF traces.
        private void AssignYUnits(int markerIndex)
        {
            IParameter markerY = _markerY[markerIndex];
            if (markerY == null) return;
            if (_demodType == DemodType.Stereo)
            {
                markerY.FormattedValueSuffix = (MarkerTrace_Stereo)_markerTrace[markerIndex].Value == MarkerTrace_Stereo.RfSpectrum ? "dBm" : "Hz";
                return;
            }
            switch ((MarkerTrace)_markerTrace[markerIndex].Value)
            {
                case MarkerTrace.RfSpectrum:
                case MarkerTrace.RfEnvelope:
                    markerY.FormattedValueSuffix = "dBm";
                    break;
                case MarkerTrace.AfSpectrum:
                    markerY.FormattedValueSuffix = GetAfSpectrumTraceUnit();
                    break;
                default:
                    markerY.FormattedValueSuffix = _referenceLevel2 != null ? _referenceLevel2.FormattedValueSuffix : string.Empty;
                    break;
            }
        }
    }
}
