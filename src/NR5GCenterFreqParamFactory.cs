/*
 * Sets up the NR5G center frequency, its step size and a boolean step-state parameter, reading
 * frequency limits and the BBIQ default from the active IF database in the data dictionary. Center
 * frequency and step objects already in the dictionary are reused and reconfigured, and new ones
 * are made only when they are absent. The center frequency takes one of two paths: an
 * input-frequency set gets separate RF and BBIQ defaults and builds its own SCPI, while any other
 * frequency parameter gets the database range and a single SCPI command.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System.ComponentModel;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    internal class NR5GCenterFreqParamFactory : StateFactoryBase
    {
        private IFrequencyParameter m_CenterFrequency = null;
        private IFrequencyParameter m_CFStep = null;
        private IBooleanParameter m_CFStepState = null;

        //Summary:
        //  Creates the center frequency and center frequency step data objects.
        internal NR5GCenterFreqParamFactory(IDataDictionary data)
            : base("NR5GCenterFreqParamFactory")
        {
            // Limits and the BBIQ default come from the database's PDB table, and each entry is
            // unboxed to double, so an entry of any other type throws here.
            ActiveIFDatabase aIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double freqMin = (double)aIFDB.PDB["FreqMin"];
            double freqMax = (double)aIFDB.PDB["FreqMax"];
            double bbiqCFDefault = (double)aIFDB.PDB["BbiqCFDefault"];

            // An existing Center Frequency object is reconfigured in place, and its key is set
            // again below either way. A new input-frequency set for NR5G is created only when the
            // dictionary has none.
            m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
            if (m_CenterFrequency == null)
            {
                m_CenterFrequency = Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer", aIFDB, "NR5G");
            }
            m_CenterFrequency.Key = "Center Frequency";
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;

            // For an input-frequency set, defaults are set per signal input: RF starts at 1 GHz
            // and BBIQ at the database default, each value equal to its default. The set then
            // builds its own SCPI nodes through the base class's extender.
            InputFreqSetParameter freqSet = m_CenterFrequency as InputFreqSetParameter;
            if (freqSet != null)
            {
                IFrequencyParameter freqParm = freqSet.GetFreqParm(SignalInput.RF);
                freqParm.DefaultValue = 1e9;
                freqParm.Value = freqParm.DefaultValue;

                IFrequencyParameter freqParmBBIQ = freqSet.GetFreqParm(SignalInput.BBIQ);
                freqParmBBIQ.DefaultValue = bbiqCFDefault;
                freqParmBBIQ.Value = freqParmBBIQ.DefaultValue;
                freqSet.CreateScpi(_scpiExtender);
            }
            else
            {
                // Otherwise the parameter is a plain frequency parameter. It gets the database min
                // and max and a 1 GHz default that also becomes its current value, under one fixed
                // SCPI command.
                m_CenterFrequency.FormattedValue = "10.000000000 GHz";
                m_CenterFrequency.MaxValue = freqMax;
                m_CenterFrequency.MinValue = freqMin;
                m_CenterFrequency.DefaultValue = 1e9;
                m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;
                m_CenterFrequency.SaveRecallType = SaveRecallType.StateOnly;
                SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer");
            }

            // The step object is likewise reused when present and then given the same 11-digit
            // accuracy and format as center frequency.
            m_CFStep = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency Step");
            if (m_CFStep == null)
                m_CFStep = new FrequencyParameter();

            m_CFStep.Accuracy = AccuracyFactory.Complex(11, 0);
            m_CFStep.Key = "Center Frequency Step";
            m_CFStep.FormatString = "{0:A11}Hz";
            m_CFStep.FormattedValue = "10.000 MHz";
            m_CFStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
            // Stepping uses ThreePPDStepProvider, while the knob moves in fixed 5 MHz steps. The
            // allowed step runs from 1e-15 Hz to 10 GHz, with a 5 MHz default.
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            m_CFStep.RpgProvider = new ConstantStepProvider(5e6);
            m_CFStep.MaxValue = 1e10;
            m_CFStep.MinValue = 1e-15;
            m_CFStep.DefaultValue = 5e6;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = SaveRecallType.StateOnly;

            // The step-state flag is always created new, never taken from the dictionary, and
            // starts as false.
            m_CFStepState = new BooleanParameter();
            m_CFStepState.Key = "Center Frequency Step State";
            m_CFStepState.DefaultValue = false;
            m_CFStepState.Value = m_CFStepState.DefaultValue;
            m_CFStepState.SaveRecallType = SaveRecallType.StateOnly;
        }
    }
}
