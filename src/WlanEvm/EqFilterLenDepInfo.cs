/*
 * Keeps the equalizer filter length odd and caps its maximum by the current result length.
 * FirstChange raises an even value by one. Adjust picks the manual or the maximum result length,
 * depending on the auto flag, and writes it, bounded, into the length's MaxValue. The four
 * parameters are fetched once in the constructor, and the three result-length nodes are the
 * superiors.
 */
using System;
using System.Linq;
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Port of Wlan X-Series implementation of _vAppOx_FcFiltParmSet
    /// This is a subset of that implementation, that limits the number range High value, and even check, 
    /// </summary>
    public class EqFilterLenDepInfo : DataObjDepInfo
    {
        public EqFilterLenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.EqFiltLen), data, 
            m_superiors)
        {
            m_eqFilterLen = _data.SafeGet<IIntParameter>(NameStrings.EqFiltLen);
            m_resultLengthAuto = _data.SafeGet<IBooleanParameter>(NameStrings.ResultLengthInAuto);
            m_maxResultLength = _data.SafeGet<IIntParameter>(NameStrings.MaxResultLength);
            m_resultLength = _data.SafeGet<IIntParameter>(NameStrings.ResultLengthIn);
        }
        private IIntParameter m_eqFilterLen;
        private IBooleanParameter m_resultLengthAuto;
        private IIntParameter m_maxResultLength;
        private IIntParameter m_resultLength;

        #region IDataState Imp
		public override void FirstChange()
        {
            // Even lengths move up to the next odd number, e.g. 10 becomes 11 and -2 becomes -1,
            // while odd values are left alone.
            if ((m_eqFilterLen.Value % 2) == 0)
                m_eqFilterLen.Value = m_eqFilterLen.Value + 1; 
        }
        public override void Adjust()
        {
            if (m_resultLengthAuto.Value == true)
            {
                int v = m_maxResultLength.Value;
                // Raising v to MinValue keeps MaxValue from falling below MinValue, and then 99
                // caps it: a result length of 150 gives 99, and 40 gives 40.
                if (v < m_eqFilterLen.MinValue)
                    v = m_eqFilterLen.MinValue;
                m_eqFilterLen.MaxValue = Math.Min(99, v);
            }
            else
            {
                int v = m_resultLength.Value;
                if (v < m_eqFilterLen.MinValue)
                    v = m_eqFilterLen.MinValue;
                m_eqFilterLen.MaxValue = Math.Min(99, v);
            }
        }  
		#endregion
		private static Type[] m_superiors = { 
            typeof(MaxResultLengthDepInfo), 
            typeof(ResultLengthInDepInfo), 
            typeof(ResultLengthInAutoDepInfo) };
   }
}
