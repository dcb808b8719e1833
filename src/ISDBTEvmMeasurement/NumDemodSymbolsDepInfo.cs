/*
 * Resets the demodulated symbol count whenever the radio standard dependency adjusts: 20 symbols
 * for ISDBTsb and 4 for every other standard.
 */
using System;

using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class NumDemodSymbolsDepInfo : DataObjDepInfo
    {
    	private IIntParameter m_numDemodSyms;
        private IEnumParameter m_radioStd;

        #region Constructors

        public NumDemodSymbolsDepInfo(IDataDictionary data)
			: base(
                data.SafeGet<IIntParameter>("NumDemodSymbols"),
                data,
				m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_numDemodSyms = data.SafeGet<IIntParameter>("NumDemodSymbols");
        }

        public override void Adjust()
        {
            // Both branches assign unconditionally, replacing whatever value NumDemodSymbols held
            // before Adjust ran. Equals compares the enum values.
            if (((ISDBTModeParamStateFactory.enumRadioStd)m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
            {
                m_numDemodSyms.Value = 20;
            }
            else
            {
                m_numDemodSyms.Value = 4;
            }
        }
        #endregion

		#region Variables
        private static readonly Type[] m_superiors = new Type[]
		{
			typeof(ISDBTRadioStdDepInfo)
		};
		#endregion
	}
}
