using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// The digital cable TV EVM measurement. Its state factories, marker commands and result
    /// serializer hold it; the scalar results of the carrier view are read back from its data
    /// dictionary.
    /// </summary>
    public class DigitalCATVEvmMeasurement : MeasurementBase
    {
        /// <summary>
        /// The result vectors of the measurement, in the order of the results state factory's
        /// vector arrays (the invalid-result array holds one entry per member).
        /// </summary>
        public enum StmEvmMeasurementEnum
        {
            IqRawDataV,
            IqRefMeasDataV,
            IqMeasDataV,
            EvmV,
            MagErrV,
            PhaseErrV,
            AmpVsFreqV,
            PhaseVsFreqV,
            GroupDelayVsFreqV,
            CIRAmpVsTimeV,
            MerV,
        }

        // Scalar results in export order; the position keys hold integers.
        private static readonly string[] s_scalarKeys = new string[]
        {
            NameStrings.ResEvmRms, NameStrings.ResEvmPk, NameStrings.ResEvmPkPos,
            NameStrings.ResMerRms, NameStrings.ResMerPk, NameStrings.ResMerPkPos,
            NameStrings.ResMagErrRms, NameStrings.ResMagErrPk, NameStrings.ResMagErrPkPos,
            NameStrings.ResPhaseErrRms, NameStrings.ResPhaseErrPk, NameStrings.ResPhaseErrPkPos,
            NameStrings.ResFreqErr, NameStrings.ResIqOffset, NameStrings.ResQuadErr,
            NameStrings.ResGainImb, NameStrings.ResSNR, NameStrings.ResClkErr,
            NameStrings.ResChannelPower
        };

        public DigitalCATVEvmMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(typeof(DigitalCATVEvmMeasurement).Name, parent, measConfig)
        {
        }

        //This is a method for update the scalar measurements for the carrier view
        public double[] UpdateScalarResults()
        {
            double[] results = new double[s_scalarKeys.Length];
            for (int i = 0; i < s_scalarKeys.Length; i++)
            {
                if (s_scalarKeys[i].EndsWith("PkPos"))
                    results[i] = DataDictionary.SafeGet<IIntParameter>(s_scalarKeys[i]).Value;
                else
                    results[i] = DataDictionary.SafeGet<IDoubleParameter>(s_scalarKeys[i]).Value;
            }
            return results;
        }
    }
}
