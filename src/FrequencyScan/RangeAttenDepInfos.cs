/*
 * Keeps per-range attenuation within a floor. The array wrapper only passes the whole attenuation
 * array to its base class. The element wrapper binds one index and checks it in OnChanged: when
 * the auto-range attenuation protection flag is on, any value below 10 is raised back to 10.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeAttenArrayDepInfo : ParameterArrayDepInfo
    {
        public RangeAttenArrayDepInfo(IDataDictionary info)
            : base((IParameterArray)info[NameStrings.RangeAtten])
        {
        }
    }
    public class RangeAttenDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_rangeAtten;
        private IBooleanParameter m_autorangeMinAten;

        public RangeAttenDepInfo(IDataDictionary info, int index)
            : base(((IParameterArray)info[NameStrings.RangeAtten])[index], new string[0],
                   NameStrings.RangeAtten + "[" + index + "]")
        {
            _data = info;
            m_rangeAtten = ((IRelativeAmplitudeParameterArray)info[NameStrings.RangeAtten])[index];
            m_autorangeMinAten = (IBooleanParameter)info[Names.AutoRangeAttenProtection];
        }

        public override void OnChanged(object sender, EventArgs e)
        {
            // Both conditions must hold. With protection on, a value of 6 becomes 10. With
            // protection off, 6 is kept.
            if (m_rangeAtten.Value < 10 && m_autorangeMinAten.Value)
            {
                m_rangeAtten.Value = 10;
            }
        }
    }
}
