/*
 * Sets the UpperLimitA relative-amplitude limit to 4.0 after the base adjustment, each time Adjust
 * runs. WlanModeSetupRadioStdDepInfo is its only superior, and the radio standard parameter is
 * fetched in the constructor.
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
    /// UpperLimitA dependency information class.
    /// </summary>
    public class UpperLimitADepInfo : DataObjDepInfo
    {
        private IEnumParameter m_RadioStd;

        static Type[] m_superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo),};

        public UpperLimitADepInfo(IDataDictionary data) :
            base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitA), data, m_superiors)
        {
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            base.Adjust();
            // Any value entered earlier is overwritten by 4.0 on every adjustment, whatever the
            // standard.
            _externalObj.Value = 4.0;
        }
    }
}
