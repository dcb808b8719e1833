/*
 * Sets the SNR threshold, range-2 attenuation and window margin for tracking mode from instrument
 * MMR tables. The row is chosen by frequency band and the column by resolution-bandwidth bucket.
 * It overrides the base hook GetSnrThresAtt2Margin. It reads the inherited _centFreq, _pdb and
 * _data fields and writes the inherited _snrThreshold, _range2Att and _windowMargin parameters.
 */
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

using measSA = BriroDor.Application;
using measNf = BriroDor.Measurements.NoiseFigure;

namespace BriroDor.Measurements.Trfl {
    public class TrackingTrfAbortAndRestartDepInfo : TrflAbortAndRestartDepInfo {
        public TrackingTrfAbortAndRestartDepInfo(
            measSA.IMeasurement meas,
            string[] m_superiors)
            : base(meas, m_superiors) {
        }

        override protected void GetSnrThresAtt2Margin() {
            // The centre frequency is divided by Constants.MHzInHz to convert it to MHz before the
            // base classifies it. The band enum, cast to int, indexes every table, so each table
            // needs an entry for every band.
            measNf.NoiseFigureEnums.Band theBand = TrflAbortAndRestartDepInfo.DetermineBand((_centFreq as IParameter<double>).Value / Constants.MHzInHz);
            InstrumentMmrDatabase mmrDb = _pdb.SafeGet<InstrumentMmrDatabase>("InstrumentMmrData");
            // The bucket depends on the "Resolution Band Width" parameter, not on a diagnostic IF
            // bandwidth. For example, a value of 150 is not below 20 or 100 but is below 300, so
            // the 200Hz tables are used.
            IFrequencyParameter ifbwParam = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            if (ifbwParam.Value < 20.0) {
                _snrThreshold.Value = mmrDb.SnrThr10Hz[(int)theBand];
                // The threshold table entry is assigned as-is, while the attenuation and margin
                // entries are cast to double.
                _range2Att.Value = (double)mmrDb.Range2Attn10Hz[(int)theBand];
                _windowMargin.Value = (double)mmrDb.WindowMargin10Hz[(int)theBand];
            } else if (ifbwParam.Value < 100.0) {
                _snrThreshold.Value = mmrDb.SnrThr75Hz[(int)theBand];
                _range2Att.Value = (double)mmrDb.Range2Attn75Hz[(int)theBand];
                _windowMargin.Value = (double)mmrDb.WindowMargin75Hz[(int)theBand];
            } else if (ifbwParam.Value < 300.0) {
                _snrThreshold.Value = mmrDb.SnrThr200Hz[(int)theBand];
                _range2Att.Value = (double)mmrDb.Range2Attn200Hz[(int)theBand];
                _windowMargin.Value = (double)mmrDb.WindowMargin200Hz[(int)theBand];
            } else if (ifbwParam.Value < 2000.0) {
                _snrThreshold.Value = mmrDb.SnrThr1800Hz[(int)theBand];
                _range2Att.Value = (double)mmrDb.Range2Attn1800Hz[(int)theBand];
                _windowMargin.Value = (double)mmrDb.WindowMargin1800Hz[(int)theBand];
            } else if (ifbwParam.Value < 50000.0) {
                _snrThreshold.Value = mmrDb.SnrThr30kHz[(int)theBand];
                _range2Att.Value = (double)mmrDb.Range2Attn30kHz[(int)theBand];
                _windowMargin.Value = (double)mmrDb.WindowMargin30kHz[(int)theBand];
            } else {
                _snrThreshold.Value = mmrDb.SnrThr200kHz[(int)theBand];
                _range2Att.Value = (double)mmrDb.Range2Attn200kHz[(int)theBand];
                _windowMargin.Value = (double)mmrDb.WindowMargin200kHz[(int)theBand];
            }
        }
    }
}
