using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Info for FMT Relative Amplitude values. This depInfo takes care
    /// of computing an absolute amplitude value based on the relative amplitude
    /// value along with the reference level value.
    /// In addition after computing the different computed parameters it also syncs
    /// the relevant params with the pop params that will be stored in the PON.
    /// </summary>
    public class FmtRelAmplDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The absolute values are derived here from the relative ones plus the reference level;
        /// the array's element index matches the one in the relative array.
        /// </summary>
        private IListParameterArray m_fmtAbsAmplValues;
        private IListParameterArray m_fmtRelAmplValues;
        private IListParameterArray m_fmtAbsAmplValuesPop;
        private IListParameterArray m_fmtRelAmplValuesPop;
        private IParameter m_referenceLevel;
        private static Type[] m_sups = new Type[] { };

        /// <summary>
        /// Constructs FmtRelAmplDepInfo based on the incoming DataDictionary.
        /// </summary>
        public FmtRelAmplDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("FmtRelAmplValues"), dict, m_sups)
        {
            m_fmtAbsAmplValues = dict.SafeGet<IListParameterArray>("FmtAbsAmplValues");
            m_fmtRelAmplValues = dict.SafeGet<IListParameterArray>("FmtRelAmplValues");
            m_fmtAbsAmplValuesPop = dict.SafeGet<IListParameterArray>("FmtAbsAmplValuesPop");
            m_fmtRelAmplValuesPop = dict.SafeGet<IListParameterArray>("FmtRelAmplValuesPop");
            m_referenceLevel = dict.SafeGet<IParameter>("YRefValue");
        }

        /// <summary>
        /// Overridden Method to compute the new amplitude value based on the relative amplitude value
        /// and the reference level value.
        /// After that it syncs all the relevant params with the persistence params stored in the PON.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Works on a copy so the relative values stay unchanged while the offset is added.
            double[] relValueArray = (double[])m_fmtRelAmplValues[indexThatChanged].Value.ToArray();
            // Without a reference level the offset is zero, so the absolute points equal the
            // relative ones.
            double refValue = 0.0;
            // compute the new absolute amplitude value
            if (m_referenceLevel != null)
            {
                refValue = (double)m_referenceLevel.Value;
            }
            for (int index = 0; index < relValueArray.Length; index++)
            {
                // Example: relative -10 with a reference level of 5 gives an absolute -5.
                relValueArray[index] += refValue;
            }
            m_fmtAbsAmplValues[indexThatChanged].Value = new SAListValue<double>(relValueArray);
            // The saved copies are refreshed after every derived change so a later power-on recall
            // restores the same points.
            SyncPowerOnPersistent();
        }

        /// <summary>
        /// This method updates the absolute amplitude values to the powerOn persistent values used for tracking
        /// user customization.
        /// </summary>
        private void SyncPowerOnPersistent()
        {
            int iPopIndex = 0;
            foreach (IListParameter absAmplValue in m_fmtAbsAmplValues)
            {
                // Empty lists are not copied, so a cleared entry never overwrites a saved copy.
                if (absAmplValue.Value.Length > 0)
                {
                    m_fmtAbsAmplValuesPop[iPopIndex].Value = absAmplValue.Value;
                }
                // The index advances even for skipped entries, keeping each saved copy aligned
                // with its source element.
                ++iPopIndex;
            }
            iPopIndex = 0;
            foreach (IListParameter relAmplValue in m_fmtRelAmplValues)
            {
                if (relAmplValue.Value.Length > 0)
                {
                    m_fmtRelAmplValuesPop[iPopIndex].Value = relAmplValue.Value;
                }
                ++iPopIndex;
            }
        }
    }
}
