/*
 * Sets the LowerLimitB relative-amplitude limit to -6.0 and forces it enabled after the base
 * adjustment, each time Adjust runs. WlanModeSetupRadioStdDepInfo is its only superior, and the
 * radio standard is fetched in the constructor.
 */
using System;
using BriroDor.Common;
using BriroDor.Vsa;
using BriroDor.Vsa.Measurement;
using BriroDor.Utils;
using BriroDor.UI;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// LowerLimitB dependency information class.
    /// </summary>
    public class LowerLimitBDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_RadioStd;

        static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo),};

        public LowerLimitBDepInfo(IDataDictionary data) :
            base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitB), data, m_superiors)
        {
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Enabled is forced on before the value is written, so the limit is active even if
            // something had disabled it.
            _externalObj.Enabled = true;
            _externalObj.Value = -6.0;
        }
    }
}
