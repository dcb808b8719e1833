/*
 * Keeps the equalizer filter alpha/BT value within a range set by the reference filter type, which
 * is its only listed superior. FirstChange clamps an existing value to the ceiling for that filter
 * type. Adjust sets the ceiling and resets the value to its 0.5 default. Any other filter type
 * leaves the parameter untouched.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Port of Wlan X-Series implementation of _vAppOx_FcFiltParmSet	
    /// This code handles the alpha values.
    /// </summary>
    public class AlphaBtDepInfo : DataObjDepInfo
    {
        public AlphaBtDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.EqFilterAlpha), data,
            m_superiors)
        {
        }
        /// <summary>
        /// Fetched again from the dictionary at the start of each FirstChange and Adjust rather
        /// than once in the constructor.
        /// </summary>
        private IDoubleParameter m_alphaBt;

        #region IDataState Imp
        public override void FirstChange()
        {
            base.FirstChange();
            m_alphaBt = _data.SafeGet<IDoubleParameter>(NameStrings.EqFilterAlpha);
            IEnumParameter refFilterType = _data.SafeGet<IEnumParameter>(NameStrings.RefFilterType);
            if ((RefFilterType)refFilterType.Value == RefFilterType.GAUSSIAN)
            {
                // Only the upper limit is enforced: a Gaussian value of 150 becomes 100, while 0.3
                // stays 0.3.
                if (m_alphaBt.Value > 100)
                    m_alphaBt.Value = 100;
            }
            else if ((RefFilterType)refFilterType.Value == RefFilterType.RAISED_COS)
            {
                if (m_alphaBt.Value > 1)
                    m_alphaBt.Value = 1;
            }
        }
        public override void Adjust()
        {
            base.Adjust();
            m_alphaBt = _data.SafeGet<IDoubleParameter>(NameStrings.EqFilterAlpha);
            IEnumParameter refFilterType = _data.SafeGet<IEnumParameter>(NameStrings.RefFilterType);
            if ((RefFilterType)refFilterType.Value == RefFilterType.GAUSSIAN)
            {
                m_alphaBt.MaxValue = 100;
                m_alphaBt.DefaultValue = 0.5;
                // Every Adjust replaces the current value with the default, so a value set earlier
                // does not survive an Adjust under either filter type.
                m_alphaBt.Value = m_alphaBt.DefaultValue;
            }
            else if ((RefFilterType)refFilterType.Value == RefFilterType.RAISED_COS)
            {
                m_alphaBt.MaxValue = 1;
                m_alphaBt.DefaultValue = 0.5;
                m_alphaBt.Value = m_alphaBt.DefaultValue;
            }
        }
        #endregion

        private static Type[] m_superiors = { typeof(RefFilterTypeDepInfo) };
    }
}
