/*
 * Builds the frequency settings of a demodulation measurement: the RF center frequency, its step
 * size and step auto flag, and the start and stop of the AF spectrum. The RF limits come from
 * FreqMin and FreqMax in the platform database. The center frequency's step and knob behaviour
 * comes from providers that receive the data dictionary and the application. The AF start and stop
 * parameters share providers that read both of them. Those providers can only be built after both
 * parameters exist. FMSTereo gets its own defaults for the step size and the AF stop frequency.
 */
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.ComponentModel;

namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    internal class FrequencyStateFactory : StateFactoryBase
    {
        IFrequencyParameter m_centerFreq;
        IFrequencyParameter m_cfStep;
        IBooleanParameter m_cfStepAuto;
        IFrequencyParameter m_afStartFreq;
        IFrequencyParameter m_afStopFreq;
        
        public FrequencyStateFactory(IDataDictionary data, string MeasNode, ApplicationBase app)
            : base("FrequencyStateFactory")
        {
            Hashtable htPlatformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            m_centerFreq = new FrequencyParameter();
            m_centerFreq.FormatString = "{0:A13}Hz";
            m_centerFreq.Key = "Center Frequency";
            m_centerFreq.DisplayName = "Center Freq";
            m_centerFreq.Accuracy = AccuracyFactory.Complex(12, 0);
            // The 5 Hz inset keeps the center away from the absolute platform edges; for example,
            // FreqMax 3.6e9 gives a top of 3.6e9 - 5.
            m_centerFreq.MinValue = (double)htPlatformDB["FreqMin"] + 5;
            m_centerFreq.MaxValue = (double)htPlatformDB["FreqMax"] - 5;

            // The 1 GHz default is snapped through the platform database, so the starting value
            // may differ slightly from 1e9.
            double defaultValue = FreqAdjUtilities.SnapToValidRFCenterFreq(1e9, htPlatformDB);
            m_centerFreq.Value = m_centerFreq.DefaultValue = defaultValue;

            m_centerFreq.StepProvider = new CFStepProvider(data, app);
            m_centerFreq.RpgProvider = new CFRpgProvider(data, 1000, app);
            m_centerFreq.RpgTicksPerRevolution = 48;
            SetScpiCommand(m_centerFreq, "[:SENSe]:FREQuency:CENTer");

            ////////// CenterFrequency STEP STEP
            m_cfStep = new FrequencyParameter();
            m_cfStep.Key = "Center Frequency Step";
            m_cfStep.DisplayName = "CF Step";
            m_cfStep.Accuracy = AccuracyFactory.Complex(12, 0);
            // The range is symmetric around zero so the step can be negative, with magnitude up to
            // the whole platform maximum.
            m_cfStep.MinValue = -(double)htPlatformDB["FreqMax"];
            m_cfStep.MaxValue = (double)htPlatformDB["FreqMax"];
            m_cfStep.StepProvider = new CFStepStepProvider(data);
            m_cfStep.RpgProvider = new FreqRpgProvider(data, app);
            m_cfStep.RpgTicksPerRevolution = 48;
            if (MeasNode.Equals("FMSTereo") == false)
            { 
                // The step is 7.5 kHz for other nodes and 50 kHz for FMSTereo.
                m_cfStep.Value = m_cfStep.DefaultValue = 7500;
            }
            else
            {
                m_cfStep.Value = m_cfStep.DefaultValue = 50000;
            }
            SetScpiCommand(m_cfStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");

            m_cfStepAuto = new BooleanParameter();
            m_cfStepAuto.Key = "Center Frequency Step State";
            m_cfStepAuto.Value = m_cfStepAuto.DefaultValue = true;
            SetScpiCommand(m_cfStepAuto, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
            
            ////////// AF Spec 

            m_afStartFreq = new FrequencyParameter();
            m_afStartFreq.FormatString = "{0:A9}Hz";
            m_afStartFreq.Key = "AFStartFreq";
            m_afStartFreq.DisplayName = "AF Start Freq";
            m_afStartFreq.MinValue = 0;
            // The start maximum sits 10 Hz below the stop maximum of 1.0e8, matching the stop's 10
            // Hz minimum.
            m_afStartFreq.MaxValue = 99999990;
            m_afStartFreq.Accuracy = AccuracyFactory.Complex(12, 0);
            m_afStartFreq.Value = m_afStartFreq.DefaultValue = 0;
            SetScpiCommand(m_afStartFreq, "[:SENSe]:" + MeasNode + ":AFSPectrum:FREQuency:STARt");

            m_afStopFreq = new FrequencyParameter();
            m_afStopFreq.FormatString = "{0:A8}Hz";
            m_afStopFreq.Key = "AFStopFreq";
            m_afStopFreq.DisplayName = "AF Stop Freq";
            m_afStopFreq.MinValue = 10;
            m_afStopFreq.MaxValue = 1.0e8;
            m_afStopFreq.Accuracy = AccuracyFactory.Complex(12, 0);

            if (MeasNode.Equals("FMSTereo") == false)
            {
                m_afStopFreq.Value = m_afStopFreq.DefaultValue = 20000;
            }
            else
            {
                m_afStopFreq.Value = m_afStopFreq.DefaultValue = 65000;
            }
            SetScpiCommand(m_afStopFreq, "[:SENSe]:" + MeasNode + ":AFSPectrum:FREQuency:STOP");

            // Start and stop share one provider that steps by 5% of stop minus start. For example,
            // 0 to 20000 steps by 1000. The knob uses 0.5%, so the same span moves by 100 per
            // tick.
            m_afStartFreq.StepProvider = m_afStopFreq.StepProvider = new DeltaStepProvider(data, m_afStopFreq, m_afStartFreq, 0.05);
            m_afStartFreq.RpgProvider = m_afStopFreq.RpgProvider = new DeltaStepProvider(data, m_afStopFreq, m_afStartFreq, 0.005);
            m_afStartFreq.RpgTicksPerRevolution = m_afStopFreq.RpgTicksPerRevolution = 48; 
        }
    }
}
