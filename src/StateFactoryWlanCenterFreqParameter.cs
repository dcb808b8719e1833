/*
 * Builds the center frequency, center frequency step and step on/off state for a WLAN measurement.
 * The center frequency and step are reused from the passed data dictionary when present and
 * created otherwise, while the step state is always created new. The frequency limits and the IQ
 * default center come from the IF database stored under "ActiveIFDB". If the center parameter is
 * an InputFreqSetParameter, per-input defaults are set and SCPI is built through that set;
 * otherwise the single parameter gets its limits, default and SCPI directly.
 */
using System.ComponentModel;

using BriroDor.Application;

using Keysight.SA.Data;
using Keysight.Ccl.Api;

using BriroDor.InstInterfaces;
using Names = BriroDor.Names;

using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements {
    /// <summary>
    /// WLAN center frequency widget state factory.
    /// </summary>
    [DesignerCategory("")]
    class StateFactoryWlanCenterFreqParameter : StateFactoryBase {

    #region Variable Declarations
        IFrequencyParameter m_CenterFrequency = null;
        IFrequencyParameter m_CFStep = null;
        IBooleanParameter m_CFStepState = null;
    #endregion

    #region Constructors
        // Constructor
        /// <summary>
        /// WLAN state factory constructor.  
        /// </summary>
        /// <param name="data">Local state</param>
        internal StateFactoryWlanCenterFreqParameter(IDataDictionary data)
            : base("StateFactoryWlanCenterFreqParameter") {


            // Pull off the information/limits about the current IF database
            // being used for the front panel ADC.
            BriroDor.Utils.ActiveIFDatabase ifdb =
                data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
            // The (double) casts unbox the stored values, so each database entry must hold a
            // double or the cast throws; these limits are only applied in the non-set branch
            // below.
            double minFreq = (double)ifdb.PDB["FreqMin"];
            double maxFreq = (double)ifdb.PDB["FreqMax"];

            // Used only as the default for the IQ input's center frequency.
            double wlanCF = (double)ifdb.PDB["BbiqCFDefault"];


            // The null check below shows this returns null when the key is absent; a reused
            // parameter still has its key, accuracy, format and name overwritten by the lines that
            // follow.
            m_CenterFrequency = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency");
            if (m_CenterFrequency == null) {
                m_CenterFrequency = InputFreqSetParameter.CreateInputFreqSetParameter(
                    "[:SENSe]:FREQuency", ":CENTer", ifdb, Acpr.MeasurementType.WLAN);
            }

            m_CenterFrequency.Key = Names.CenterFrequency;
            m_CenterFrequency.Accuracy = AccuracyFactory.Complex(11);
            m_CenterFrequency.FormatString = "{0:A11}Hz";
            m_CenterFrequency.DisplayName = (string)Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            {
                // The "as" cast yields null for any other parameter type, which selects the
                // single-parameter branch.
                InputFreqSetParameter set = m_CenterFrequency as InputFreqSetParameter;
                if (set != null) {
                    //set the IQ input defaults, but only on the first create.
                    IFrequencyParameter freqA = set.GetFreqParm(SignalInput.InputA);
                    // Input A defaults to 1e9 Hz (1 GHz), and Value is reset to that default on
                    // every construction.
                    freqA.DefaultValue = 1e9;
                    freqA.Value = freqA.DefaultValue;

                    IFrequencyParameter freqI = set.GetFreqParm(SignalInput.InputIQ);
                    freqI.DefaultValue = wlanCF;
                    freqI.Value = freqI.DefaultValue;

                    //This sets up scpi with options library stuff, and connects the scpi
                    //to our embedded export parameters.
                    set.CreateScpi(this._scpiExtender);
                }
                else {
                    //show value to 9 decimal places.
                    m_CenterFrequency.FormattedValue = "10.000000000 GHz";
                    // The limits come from the IF database, with a 2.402e9 Hz (2.402 GHz) default.
                    m_CenterFrequency.MaxValue = maxFreq;
                    m_CenterFrequency.MinValue = minFreq;
                    m_CenterFrequency.DefaultValue = 2.402e9;
                    m_CenterFrequency.Value = m_CenterFrequency.DefaultValue;

                    m_CenterFrequency.SaveRecallType = SaveRecallType.Machine;
                    SetScpiCommand(m_CenterFrequency, "[:SENSe]:FREQuency:CENTer");
                }
            }

            m_CFStep = data.SafeGetIfExists<IFrequencyParameter>("Center Frequency Step");
            if (m_CFStep == null) {
                m_CFStep = new FrequencyParameter();
            }
            m_CFStep.Accuracy = AccuracyFactory.Complex(11);
            m_CFStep.Key = Names.CenterFrequencyStep;
            m_CFStep.FormatString = "{0:A11}Hz";
            m_CFStep.FormattedValue = "10.000 MHz";
            m_CFStep.DisplayName = (string)Application.ResourceCatalog.SoftpanelResources.CFStep;
            // Step keys use ThreePPDStepProvider, while RpgProvider moves the step value by a
            // constant 5e6 Hz.
            m_CFStep.StepProvider = new ThreePPDStepProvider();
            m_CFStep.RpgProvider = new ConstantStepProvider(5.000e6);
            // The range is 1e-15 Hz to 10e9 Hz, so the step can never be zero or negative; the
            // default is 5e6 Hz (5 MHz).
            m_CFStep.MaxValue = 10e9;
            m_CFStep.MinValue = 1.000e-15;
            m_CFStep.DefaultValue = 5e6;
            m_CFStep.Value = m_CFStep.DefaultValue;
            m_CFStep.SaveRecallType = SaveRecallType.Machine;

            // Unlike the two frequency parameters, the state is never looked up in the data
            // dictionary, so each construction starts it at false.
            m_CFStepState = new BooleanParameter();
            m_CFStepState.Key = Names.CenterFrequencyStepState;
            m_CFStepState.DefaultValue = false;
            m_CFStepState.Value = m_CFStepState.DefaultValue;
            m_CFStepState.SaveRecallType = SaveRecallType.Machine;

        }
        #endregion


    }
}
