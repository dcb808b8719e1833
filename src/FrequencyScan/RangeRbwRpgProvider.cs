/*
 * Steps the resolution bandwidth of one scan range by knob ticks through a table of allowed values
 * held in the platform database hashtable. Each call picks the table from the current state. With
 * an EMC standard active, it uses the CISPR or MIL table if the trace detectors call for one, and
 * the ten-percent table otherwise. Without one, it uses the flattop table for that shape, or the 6
 * dB, noise or impulse table chosen by the filter-bandwidth setting, with Gaussian keeping the
 * ten-percent table. The current value is then matched to its nearest entry and moved numTicks
 * entries, clamped to the table ends.
 */
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class RangeRbwRpgProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        private IDataDictionary m_parms;
        private Hashtable m_gpsadb;
        private int m_index;

        public RangeRbwRpgProvider(int index, IDataDictionary state)
        {
            m_parms = state;
            m_index= index;
            // The database is fetched once here, while the tables inside it are read on each call.
            m_gpsadb = m_parms.SafeGet<Hashtable>("PlatformDatabase");
        }

        #region Methods

        public double GetNextValue(double curVal, int numTicks)
        {
            double[] RBWSet;

            // This range's RBW parameter is used only to raise its maximum when an EMC standard is
            // active.
            IParameter<double> rbw = m_parms.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW)[this.m_index];
            IEnumParameter rbwFilterBW = m_parms.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            IEnumParameter rbwFilterShape = m_parms.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            IBooleanParameterArray traceUpdate = m_parms.SafeGet<IBooleanParameterArray>("Trace Update");
            IEnumParameterArray traceDetectors = m_parms.SafeGet<IEnumParameterArray>("Detector");
            IEnumParameter emcStandard = m_parms.SafeGet<IEnumParameter>(Names.EmcStandard);

            RBWSet = (double[])m_gpsadb["RbwSetTenPercent"];
            if ((EmcStandard)emcStandard.Value != EmcStandard.NONE)
            {
                // Stepping with an EMC standard on has the side effect of setting this range's RBW
                // maximum to 10e6.
                rbw.MaxValue = 10e6;
                // Trace-update flags and detector settings are copied into plain arrays because
                // DetectorUIRules takes arrays.
                bool[] updTrace = new bool[traceUpdate.Size];
                for (int t = 0; t < traceUpdate.Size; t++)
                {
                    updTrace[t] = traceUpdate[t].Value;
                }
                Detector[] detectors = new Detector[traceDetectors.Size];
                for (int t = 0; t < traceDetectors.Size; t++)
                {
                    detectors[t] = (Detector)traceDetectors[t].Value;
                }
                // CISPR is tested before MIL, so CISPR wins if both hold. If neither holds, the
                // ten-percent table chosen above stays in use.
                if (DetectorUIRules.IsDetectorCispr(updTrace, detectors))
                {
                    RBWSet = (double[])m_gpsadb["RbwCisprTable"];
                }
                else if (DetectorUIRules.IsDetectorMil(updTrace, detectors))
                {
                    RBWSet = (double[])m_gpsadb["RbwMilTable"];
                }
            }
            else if ((RbwShape)rbwFilterShape.Value == RbwShape.Flattop)
            {
                // set RBW value to Flattop set
                RBWSet = (double[])m_gpsadb["RbwFlattopTable"];
            }
            else
            {
                // RBW 10% Shape
                // set RBW value to Gaussian set
                switch ((RbwFilterBw)rbwFilterBW.Value)
                {
                    case RbwFilterBw.Bw6dB:
                        RBWSet = m_gpsadb.SafeGet<double[]>("RbwSixdBTable");
                        break;
                    case RbwFilterBw.Noise:
                        RBWSet = m_gpsadb.SafeGet<double[]>("RbwNoiseTable");
                        break;
                    case RbwFilterBw.Impulse:
                        RBWSet = m_gpsadb.SafeGet<double[]>("RbwImpulseTable");
                        break;
                    default:
                        //break from this to the bottom of the function to return when filterBW is Gaussian
                        break;
                }
            }

            // curVal is matched to the nearest table entry.
            int j = 0;
            // Strict less-than means a tie keeps the lower index. For example, with a table of
            // {1e3, 3e3} and a current value of 2e3, entry 0 is chosen.
            for (int k = 1; k < RBWSet.Length; k++)
            {
                if (System.Math.Abs(RBWSet[k] - curVal) < System.Math.Abs(RBWSet[j] - curVal))
                {
                    j = k;
                }
            }

            // A numTicks of zero returns the nearest entry, which snaps an off-table value onto
            // the table.
            int ij = j + numTicks;

            if (numTicks >= 0)
            {  // higher frequency side
                // For example, with a 10-entry table, j = 8 and numTicks = 5 give 13, which is
                // clamped to the last index, 9.
                if (ij >= RBWSet.Length)
                {
                    ij = RBWSet.Length - 1;
                }
            }
            else
            { // lower frequency side
                // Stepping below the first entry stops at entry 0.
                if (ij < 0)
                {
                    ij = 0;
                }
            }

            return RBWSet[ij];

        }

        #endregion Methods

    }
}
