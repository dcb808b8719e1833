/*
 * Defines dependency objects for frequency-scan parameters. Two of them enforce a minimum of 10 on
 * attenuation values whenever the auto-range attenuation protection flag is set. The mechanical
 * attenuation object also resets the measurement's attenuation counter unless the measurement
 * reports a MAC overload. The two preamp classes only wrap their named parameter for the base
 * class.
 */
using System;
using BriroDor.Application;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Graph;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class MechAttenDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Empty superior list handed to the base, shared by every instance.
        /// </summary>
        private static Type[] m_superiors = new Type[]{};

        private IBooleanParameter m_autorangeMinAten;
        private IRelativeAmplitudeParameter m_atten;
        private FreqScanMeasurement m_meas;

        public MechAttenDepInfo(IDataDictionary data, IMeasurement meas)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"), m_superiors)
        {
            m_autorangeMinAten = data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection);
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            // The cast throws unless the measurement is a FreqScanMeasurement.
            m_meas = (FreqScanMeasurement)meas;
        }

        /// <summary>
        /// Example: atten 6 with protection on is raised to 10; atten 12, or any value with
        /// protection off, is kept.
        /// </summary>
        public override void FirstChange()
        {
            if (m_atten.Value < 10 && m_autorangeMinAten.Value)
            {
                m_atten.Value = 10;
            }

            // The counter is kept only while a MAC overload is flagged; otherwise every change
            // restarts it at 0.
            if (!m_meas.IsMacOverload)
            {
                m_meas.AttenCounter = 0;
            }
        }
    }

    public class IntPreampDepInfo : DataObjDepInfo
    {
        public IntPreampDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Internal Preamp"))
        { }
    }

    public class IntPreampBandDepInfo : DataObjDepInfo
    {
        public IntPreampBandDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Internal Preamp Band"))
        { }
    }

    public class FreqScanAutorangeMinAttenDepInfo : AutorangeMinAttenDepInfo
    {
        private IRelativeAmplitudeParameterArray m_rangeAtten;

        public FreqScanAutorangeMinAttenDepInfo(IDataDictionary data)
            : base(data)
        {
            m_rangeAtten = data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
        }

        public override void FirstChange()
        {
            // The base handling runs first; the per-range clamp below is applied afterwards.
            base.FirstChange();

            if (m_autorangeMinAten.Value)
            {
                // Walks indexes 0 to 9, so the range attenuation array needs at least ten entries;
                // an entry of 4 becomes 10, while 15 stays.
                for (int index = 0; index < 10; index++)
                {
                    if (m_rangeAtten[index].Value < 10)
                    {
                        m_rangeAtten[index].Value = 10;
                    }
                }
            }
        }
    }
}
