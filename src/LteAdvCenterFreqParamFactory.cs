/*
 * Sets up the LTE-Advanced center frequency, its step size and a step on/off flag. Center
 * Frequency and Center Frequency Step parameters already in the data dictionary are reused and
 * reconfigured; otherwise new ones are made, while the step state flag is always new. An
 * input-aware center frequency gets per-input defaults and its own SCPI registration. Any other
 * kind gets a plain range from the platform limits and a single SCPI command.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    class LteAdvCenterFreqParamFactory : StateFactoryBase
    {
        IFrequencyParameter m_CenterFrequency;
        IFrequencyParameter m_CFStep;
        IBooleanParameter m_CFStepState;

        internal LteAdvCenterFreqParamFactory(IDataDictionary data)
            : base("LteAdvCenterFreqParamFactory")
        {
            // Get platform info

            ActiveIFDatabase ifDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // These casts unbox Hashtable entries, so each key must exist and hold a double. A
            // missing key unboxes null and throws NullReferenceException, and a value of another
            // type throws InvalidCastException.
            double minCf = (double)ifDb.PDB["FreqMin"];
            double maxCf = (double)ifDb.PDB["FreqMax"];
            double cf5miq = (double)ifDb.PDB["BbiqCFDefault"];
            // Look first for pre-existing centerFrequency param
            m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
            // A reused parameter keeps its identity, so the settings below are applied to the
            // instance already stored in the dictionary.
            if (m_CenterFrequency == null)
                m_CenterFrequency = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", ifDb, "LTEA");

            m_CenterFrequency.Key = "Center Frequency";
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11);
            m_CenterFrequency.FormatString = @"{0:A11}Hz";

            m_CenterFrequency.DisplayName = SoftpanelResources.CenterFreq;
            // On the input-aware path, each signal input has its own frequency parameter. RF_20GHz
            // starts at 1 GHz and P1_5mm at the platform's BbiqCFDefault.
            if (m_CenterFrequency is InputFreqSetParameter)
            {
                InputFreqSetParameter cfParam = m_CenterFrequency as InputFreqSetParameter;
                IFrequencyParameter cfParam20 = cfParam.GetFreqParm(SignalInput.RF_20GHz);
                cfParam20.DefaultValue = 1e9;
                cfParam20.Value = cfParam20.DefaultValue;
                //handle 5 mm cf
                IFrequencyParameter cfParam5mm = cfParam.GetFreqParm(SignalInput.P1_5mm);
                cfParam5mm.DefaultValue = cf5miq;
                cfParam5mm.Value = cfParam5mm.DefaultValue;
                // CreateScpi registers the commands through the base factory's _scpiExtender, so
                // this branch makes no SetScpiCommand call.
                cfParam.CreateScpi(_scpiExtender);
            }
            else
            {
                // This formatted value is replaced when Value is set from the default four lines
                // down. The parameter therefore ends at 1 GHz, within FreqMin to FreqMax.
                m_CenterFrequency.FormattedValue = "10.000000000 GHz";
                m_CenterFrequency.MaxValue = maxCf;
                m_CenterFrequency.MinValue = minCf;
                m_CenterFrequency.DefaultValue = 1e9;
                m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
                m_CenterFrequency.SaveRecallType = SaveRecallType.AppState;
                SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer");
            }


            m_CFStep = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency Step");
            if (m_CFStep == null)
                m_CFStep = new FrequencyParameter();

            m_CFStep.Accuracy = AccuracyFactory.Complex(11);
            m_CFStep.Key = "Center Frequency Step";
            m_CFStep.FormatString = @"{0:A11}Hz";
            // As with the center frequency, this 10 MHz text is replaced once Value is set from
            // the 5 MHz default.
            m_CFStep.FormattedValue = "10.000 MHz";
            m_CFStep.DisplayName = SoftpanelResources.CFStep;

            // handle CenterFreq step size
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            // Step keys use ThreePPDStepProvider, while the knob moves in a fixed 5e6 Hz
            // increment.
            m_CFStep.RpgProvider = new ConstantStepProvider(5e6);
            m_CFStep.MaxValue = 10e9;
            // The lower bound sits just above zero, so a zero or negative step is out of range.
            m_CFStep.MinValue = 1e-15;
            // default value -- 10 GHz / 2000 = 5 MHz
            m_CFStep.DefaultValue = 5e6;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = SaveRecallType.AppState;
            // Unlike the two frequency parameters, the step state is always created fresh and
            // starts false.
            m_CFStepState = new BooleanParameter();
            m_CFStepState.Key = "Center Frequency Step State";
            m_CFStepState.DefaultValue = false;
            m_CFStepState.Value = m_CFStepState.DefaultValue;
            m_CFStepState.SaveRecallType = SaveRecallType.AppState;
            
        }
    }
}
