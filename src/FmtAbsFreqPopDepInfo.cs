using System;
using System.Linq;
using BriroDor.Application;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    /// <summary>
    /// The FmtAbsFreqPopDepInfo class represents the dependency management of the
    /// FMT Mask's absolute frequency values.
    /// 
    /// Essentially this depInfo syncs the underlying frequency values with the
    /// persistent version of the same stored in the highest level PON. I.e.
    /// The PON at the highest level 0.
    /// 
    /// </summary>
    public class FmtAbsFreqPopDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Superior is the recall event, so live absolute frequencies are reloaded after each
        /// power-on recall.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(PonRecallEventDepInfo) };

        private IListParameterArray m_fmtAbsFreqValues;
        private IListParameterArray m_fmtAbsFreqValuesPop;

        /// <summary>
        /// constructor of the FmtAbsFreqPopDepInfo instance that maintains the
        /// dependency of the fmt absolute frequency values.
        /// </summary>
        public FmtAbsFreqPopDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("FmtAbsFreqValuesPop"), dict, m_sups)
        {
            m_fmtAbsFreqValues = dict.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            m_fmtAbsFreqValuesPop = dict.SafeGet<IListParameterArray>("FmtAbsFreqValuesPop");
        }

        /// <summary>
        /// Overridden Base Class Method that enables the FmtAbsFreqPopDepInfo to wire up
        /// the relevant parameters when an underlying array element is changed by the user.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            SynchronizePopToMaskValue(indexThatChanged);
        }

        // This method perform the sync behavior of the ^F persistent arrays to
        // the volatile values that may easily be set on and off.
        private void SynchronizePopToMaskValue(int indexThatChanged)
        {
            // Copies the saved list so the live parameter gets its own array.
            double[] valueToUse = (double[])m_fmtAbsFreqValuesPop[indexThatChanged].Value.ToArray();
            // An empty saved list is treated as nothing stored and does not clear the live points.
            if (valueToUse.Length != 0)
            {
                m_fmtAbsFreqValues[indexThatChanged].Value = new SAListValue<double>(valueToUse);
            }
        }

        /// <summary>
        /// Overridden FmtAbsFreqPopDepInfo Base Class method when the depInfo is being created
        /// stale data values must be synchronized with the full range of current or underlying
        /// data values.
        /// </summary>
        public override void Adjust()
        {
            // Syncs elements 0 and 1 on adjust; the arrays must hold at least these two.
            SynchronizePopToMaskValue(0);
            SynchronizePopToMaskValue(1);
        }
    }
}
