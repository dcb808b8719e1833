/*
 * Keeps the first entry of SweepFreqArray equal to the Center Frequency parameter, which is looked
 * up once in the constructor. Adjust writes no other entry.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Application;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Class for Sweep Freq
    /// </summary>
    public class SweepFreqArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly IFrequencyParameter centerFrequency;
        private readonly IApplication m_application;

        public SweepFreqArrayDepInfo(IDataDictionary data, Type superior, IApplication app) :
            base(data.SafeGet<IParameterArray>("SweepFreqArray"), superior)
        {
            centerFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_application = app;
        }

        public override void Adjust()
        {
            // Skipping while a state is being recalled keeps a recalled first sweep frequency from
            // being overwritten by the current center frequency.
            if (m_application.IsStateRecalling)
                return;

            // Changes first Sweep Freq According to Center Freq
            IFrequencyParameterArray sweepFreqArray = (IFrequencyParameterArray)_externalObj;
            sweepFreqArray[0].Value = centerFrequency.Value;
        }
    }
}
