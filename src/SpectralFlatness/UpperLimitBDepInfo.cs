/*
 * Sets the UpperLimitB relative-amplitude limit to 4.0 and forces it enabled after the base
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
    /// UpperLimitB dependency information class.
    /// </summary>
    public class UpperLimitBDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_RadioStd;

        static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo),};

        public UpperLimitBDepInfo(IDataDictionary data) :
            base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitB), data, m_superiors)
        {
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The value is written first and Enabled is forced on afterwards, so the limit ends up
            // active at 4.0.
            _externalObj.Value = 4.0;
            _externalObj.Enabled = true;
        }
    }
}
