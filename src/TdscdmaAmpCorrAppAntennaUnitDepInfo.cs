/*
 * Ties the antenna-factor state parameter from the data dictionary to a dependency entry with no
 * superiors, and sets that parameter to AntN whenever the entry first changes.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaAmpCorrAppAntennaUnitDepInfo : DataObjDepInfo
    {
		private static string[] m_superiors = new string[] { }; 
        private IEnumParameter m_antennaFactorState;
        public TdscdmaAmpCorrAppAntennaUnitDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("AmpcorAntennaFactorState"), dict, m_superiors, "TdscdmaAmpCorrAppAntennaUnitDepInfo")
        {
            // _externalObj is the parameter passed to the base constructor, so this cast gets that
            // same parameter.
            m_antennaFactorState = (IEnumParameter)_externalObj;
        }
        public override void FirstChange()
        {
            base.FirstChange();
			m_antennaFactorState.Value = AntennaUnit.AntN;
        }
    }
}
