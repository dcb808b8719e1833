/*
 * Clears the prioritize-sample-rate flag on every adjust unless SampleRateDepInfo instigated the
 * pass, so the flag that node's FirstChange sets survives only sample-rate-driven changes.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using System;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    public class PrioritizeSampleRateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_PrioritizeSampleRate = null;

        // superior list
        static private Type[] m_superiors = 
        {
            typeof(InfoBWDepInfo),
            typeof(SampleRateDepInfo)
        };

        public PrioritizeSampleRateDepInfo(IDataDictionary data)
            :base(data.SafeGet<IBooleanParameter>("WAV_PrioritizeSampleRate"), data, m_superiors)
        {
            m_PrioritizeSampleRate = data.SafeGet<IBooleanParameter>("WAV_PrioritizeSampleRate");
        }

        public override void  Adjust()
        {
 	        base.Adjust();
            // bug fix 6-25-2009
            if(_dependencyResolver.Instigator == null 
                || _dependencyResolver.Instigator.Name != typeof(SampleRateDepInfo).Name)
            m_PrioritizeSampleRate.Value = false;
        }
    }
}
