/*
 * Enables or disables the HighSide and LowSide choices of "Freq Conversion Type" based on center
 * frequency, span, sweep points and RBW, and is ordered after their dependency infos. The
 * constructor caches these parameters, the platform database table, and an FFT directive built for
 * chirp-sweep FFT acquisition. Adjust feeds the current settings into that directive, reads the
 * resulting spec, and computes a low-side band edge. It then compares that edge with the
 * platform's minimum high-side and low-side frequencies. A choice whose threshold is above the
 * edge is disabled and, if it is selected, replaced by Off.
 */
using System;
using System.Collections;

using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.MAC;
using Agilent.Physics;

using BriroDor.GPSA;


namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Dependency info class to enable/disable Freq Conversion based on BW/Center freq
    /// </summary>
    public class MonitorSpecFreqConversionDepInfo : DataObjDepInfo
    {

        IEnumParameter m_FreqConversion;
        IFrequencyParameter m_Span;
        IFrequencyParameter m_CenterFrequency;
        IIntParameter m_SweepPoints;
        IDoubleParameter m_RBW;

        FftDirective m_fftDirective;
        FftSweepSpec m_spec;
        SweepParms m_sweepSpec;
        MeasurementBase m_meas;
        Hashtable m_platformData;

        public MonitorSpecFreqConversionDepInfo(MeasurementBase meas)
            : base(meas.DataDictionary.SafeGet<IEnumParameter>("Freq Conversion Type"),
                   meas.DataDictionary,  typeof(CenterFreqDepInfo),
                    typeof(SpanDepInfo), typeof(RbwDepInfo), typeof(SweepPointsDepInfo)
                  )
        {
            m_meas = meas ;

            IDataDictionary d = meas.DataDictionary;

            m_FreqConversion = d.SafeGet<IEnumParameter>("Freq Conversion Type");
            m_CenterFrequency = d.SafeGet<IFrequencyParameter>("Center Frequency");
            m_Span = d.SafeGet<IFrequencyParameter>("Span");
            m_SweepPoints = d.SafeGet<IIntParameter>("Sweep Points");
            m_RBW = d.SafeGet<IDoubleParameter>("Resolution Band Width");

            // get platform data to create a specParm object
            ISystemDataService dataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            // The table is read once here. Adjust later needs the MinSingleHighSideFreq and
            // MinSingleLowSideFreq keys in it.
            m_platformData = dataService.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Construct FFT directive for Physics query and setting _chunkSpacing
            IPhysicsRequestFactories reqFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory factory = (PhysicsRequestFactory)reqFactories.SAPhysicsRequestFactory;
            m_fftDirective = new FftDirective(factory, m_platformData, (IArrayManagerObserverImpl)m_meas.ArrayManagerObserver, FftConfigType.ChirpSweep, AcquisitionTech.FFT, false);
            // A single SweepParms object is reused and refilled on every Adjust.
            m_sweepSpec = new SweepParms();
        }

        public override void Adjust()
        {
            // Nothing is checked until the measurement is prepared, so the enabled states stay as
            // they were until then.
            if(!m_meas.IsPrepared)
            {
                return;
            }

            if (
                !m_platformData.ContainsKey("MinSingleHighSideFreq")
                || !m_platformData.ContainsKey("MinSingleLowSideFreq")
                )
            {
                // If either threshold is missing from the platform data, both choices are left
                // untouched.
                return ;
            }

            double highSideFreq = (double )m_platformData["MinSingleHighSideFreq"];
            double lowSideFreq = (double)m_platformData["MinSingleLowSideFreq"];

            m_sweepSpec.CenterFrequency = m_CenterFrequency.Value;
            m_sweepSpec.DataAmount = m_SweepPoints.Value;
            m_sweepSpec.Span = m_Span.Value;
            m_sweepSpec.ResolutionBW = m_RBW.Value;
            m_sweepSpec.FftWidth = FftDirective.MaxFftChunkSize(m_platformData);
            m_fftDirective.Configure(m_sweepSpec, 0.0, 0.0);
            m_spec = m_fftDirective.Spec;

            int index = 1;
            // With index 1, this is the middle of the first chunk. For example, cf 1 GHz,
            // coverageSpan 100 MHz and chunkSpacing 20 MHz give 1000 - 50 + 0.5*20 = 960 MHz.
            double edge = m_spec.cf - m_spec.coverageSpan / 2 + (index - 0.5) * m_spec.chunkSpacing;


            // User selection of High Side requires the low bandedge to be greater than the high side tuning threshold
            if (edge < highSideFreq)
            {
                // A choice that is being disabled but is currently selected is first moved to Off,
                // so the parameter does not keep a disabled member. For example, an edge of 960
                // MHz against a 1 GHz high-side threshold turns HighSide off.
                if ((FreqConversionType)m_FreqConversion.Value == FreqConversionType.HighSide)
                    m_FreqConversion.Value = FreqConversionType.Off;

                m_FreqConversion.Members[FreqConversionType.HighSide].Enabled = false;
            }
            else
            {
                // Each branch sets Enabled explicitly, so a choice disabled earlier becomes
                // enabled again once the edge reaches its threshold. The high-side and low-side
                // checks are independent of each other.
                m_FreqConversion.Members[FreqConversionType.HighSide].Enabled = true;
            }


            // User selection of Low Side requires the low bandedge to be greater than the low side tuning threshold
            if (edge < lowSideFreq)
            {
                if ( (FreqConversionType)m_FreqConversion.Value == FreqConversionType.LowSide)
                    m_FreqConversion.Value = FreqConversionType.Off;

                m_FreqConversion.Members[FreqConversionType.LowSide].Enabled = false;
            }
            else
            {
                m_FreqConversion.Members[FreqConversionType.LowSide].Enabled = true;
            }
        }
    }
}
