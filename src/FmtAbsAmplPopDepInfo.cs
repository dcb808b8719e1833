using System;
using System.Linq;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// The FmtAbsAmplPopDepInfo is the dependency info that takes care of syncing
    /// the FMT Mask values at each startup.
    /// </summary>
    public class FmtAbsAmplPopDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The recall event is superior, so live absolute amplitudes are reloaded after each
        /// power-on recall.
        /// </summary>
        private static System.Type[] m_sups = new System.Type[] { typeof(PonRecallEventDepInfo) };

        private IListParameterArray m_fmtAbsAmplValues;
        private IListParameterArray m_fmtAbsAmplValuesPop;

        /// <summary>
        /// The constructor.
        /// </summary>
        public FmtAbsAmplPopDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("FmtAbsAmplValuesPop"), dict, m_sups)
        {
            m_fmtAbsAmplValues = dict.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            m_fmtAbsAmplValuesPop = dict.SafeGet<IListParameterArray>("FmtAbsAmplValuesPop");
        }

        private void SynchronizePopToMaskValue(int indexThatChanged)
        {
            double[] valueToUse = (double[])m_fmtAbsAmplValuesPop[indexThatChanged].Value.ToArray();
            // An empty saved list leaves the live amplitudes untouched.
            if (valueToUse.Length != 0)
            {
                m_fmtAbsAmplValues[indexThatChanged].Value = new SAListValue<double>(valueToUse);
            }
        }

        /// <summary>
        /// The element first changed (real-time) update.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            SynchronizePopToMaskValue(indexThatChanged);
        }

        /// <summary>
        /// Performs actual adjustment.
        /// </summary>
        public override void Adjust()
        {
            // Both elements 0 and 1 are resynced; the arrays must have at least two entries.
            SynchronizePopToMaskValue(0);
            SynchronizePopToMaskValue(1);
        }
    }
}
