/*
 * Wraps the amplitude-correction antenna-factor state parameter as a dependency object with no
 * superiors, and sets that state to AntennaUnit.Off in FirstChange after the base has run.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurement;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

using DR = Common.DR;

namespace BriroDor.Measurements
{
    #region Digital Video 
    #region Dependencies


    //amp
    public class DigitalVideoAmpCorrAppAntennaUnitDepInfo : DR.DataObjDepInfo
    {
        IEnumParameter m_antennaFactorState;

        private static string[] m_superiors = {};
        public DigitalVideoAmpCorrAppAntennaUnitDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("AmpcorAntennaFactorState"), dict, m_superiors, "DigitalVideoAmpCorrAppAntennaUnitDepInfo")
        {
            // The parameter given to the base is read back through _externalObj; the cast throws
            // InvalidCastException if that object is not an IEnumParameter.
            m_antennaFactorState = (IEnumParameter)_externalObj;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            m_antennaFactorState.Value = AntennaUnit.Off;
        }
    }
    #endregion
    #endregion Digital Video
}
