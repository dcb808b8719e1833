/*
 * Defines the settings for a GMSK phase and frequency error measurement: one on/off limit-test
 * switch and eight numeric limits, kept per station type for RMS phase error, peak phase error and
 * frequency error. The constructor first keeps a hashtable taken from the data dictionary. It then
 * builds and configures every parameter, and only after that binds each one to a SCPI command
 * under ":CALCulate:PFERror". That order is required because SetScpiCommand receives the field
 * objects, which stay null until DefineDataObjects has run. Every parameter is saved and recalled
 * as a user preference.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using System.Collections;

namespace BriroDor.Measurements.GmskPfer
{
    [System.ComponentModel.DesignerCategory("")]
    public class CalcStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Turns limit testing on or off; it starts enabled.
        /// </summary>
        private IBooleanParameter m_limitTestState;
        private IDoubleParameter m_limitRmsPhaseErrBts;
        private IDoubleParameter m_limitRmsPhaseErrMs;
        private IDoubleParameter m_limitPeakPhaseErrBts;
        private IDoubleParameter m_limitPeakPhaseErrMs;
        private IDoubleParameter m_limitFreqErrBts;
        private IDoubleParameter m_limitFreqErrMBts;
        private IDoubleParameter m_limitFreqErrPBts;
        private IDoubleParameter m_limitFreqErrMs;
        /// <summary>
        /// Hashtable read from the "PlatformDatabase" entry of the data dictionary during
        /// construction.
        /// </summary>
        private Hashtable m_Platform;
        #region Constructor
        public CalcStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("CalcStateFactory")
        {
            // The explicit cast throws InvalidCastException if the stored object is not a
            // Hashtable, and a null entry is stored as null.
            m_Platform = (Hashtable)data["PlatformDatabase"];
            // Must run before Initialize so that the nine parameter fields exist when the SCPI
            // bindings are attached to them.
            this.DefineDataObjects(data);
            this.Initialize();
        }
        #endregion
        #region Define Data Objects
        /// <summary>
        /// Each parameter gets a key, display name, range, default, formatting, accuracy and step
        /// size, and its Value is set equal to its DefaultValue so it starts at the default.
        /// </summary>
        private void DefineDataObjects(IDataDictionary data)
        {
            // Despite their names, freqDigits (one decimal) goes with the 0.1 step on the four
            // phase limits, and percentDigits (two decimals) goes with the 0.01 step on the four
            // frequency limits. Each accuracy and step instance is shared by all the parameters
            // that use it.
            FixedAccuracy freqDigits = AccuracyFactory.Fixed(1);
            FixedAccuracy percentDigits = AccuracyFactory.Fixed(2);
            INumericStepProvider tenthStepProvider = new ConstantStepProvider(0.1);
            INumericStepProvider hundredthStepProvider = new ConstantStepProvider(0.01);
            m_limitTestState = new Keysight.SA.Data.BooleanParameter();
            m_limitTestState.Key = "Limit Test";
            m_limitTestState.DefaultValue = true;
            m_limitTestState.Value = m_limitTestState.DefaultValue;
            m_limitTestState.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            
            // Phase limits are in degrees and range from 0 to 180. The RMS limit defaults to 5.0,
            // and one step or knob click moves it by 0.1, for example from 5.0 to 5.1.
            m_limitRmsPhaseErrBts = new Keysight.SA.Data.DoubleParameter();
            m_limitRmsPhaseErrBts.Key = "RMS Phase Error Limit for BTS";
            m_limitRmsPhaseErrBts.DisplayName = "RMS Phase Error";
            m_limitRmsPhaseErrBts.MaxValue = 180.0;
            m_limitRmsPhaseErrBts.MinValue = 0.0;
            m_limitRmsPhaseErrBts.DefaultValue = 5.0;
            m_limitRmsPhaseErrBts.Value = m_limitRmsPhaseErrBts.DefaultValue;
            m_limitRmsPhaseErrBts.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            // "{0:F1}" with the degree suffix renders the default as "5.0°".
            m_limitRmsPhaseErrBts.FormatString = "{0:F1}";
            m_limitRmsPhaseErrBts.FormattedValueSuffix = "°";
            m_limitRmsPhaseErrBts.Accuracy = freqDigits;
            m_limitRmsPhaseErrBts.StepProvider = tenthStepProvider;
            // The same provider drives both step keys and the knob, so both change the value by
            // 0.1.
            m_limitRmsPhaseErrBts.RpgProvider = tenthStepProvider;
            
            // This is configured the same as the BTS RMS limit, and even the display name is the
            // same, so only the Key and the SCPI node tell the two apart.
            m_limitRmsPhaseErrMs = new Keysight.SA.Data.DoubleParameter();
            m_limitRmsPhaseErrMs.Key = "RMS Phase Error Limit for MS";
            m_limitRmsPhaseErrMs.DisplayName = "RMS Phase Error";
            m_limitRmsPhaseErrMs.MaxValue = 180.0;
            m_limitRmsPhaseErrMs.MinValue = 0.0;
            m_limitRmsPhaseErrMs.DefaultValue = 5.0;
            m_limitRmsPhaseErrMs.Value = m_limitRmsPhaseErrMs.DefaultValue;
            m_limitRmsPhaseErrMs.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitRmsPhaseErrMs.FormatString = "{0:F1}";
            m_limitRmsPhaseErrMs.FormattedValueSuffix = "°";
            m_limitRmsPhaseErrMs.Accuracy = freqDigits;
            m_limitRmsPhaseErrMs.StepProvider = tenthStepProvider;
            m_limitRmsPhaseErrMs.RpgProvider = tenthStepProvider;

            // Peak phase limits share the 0 to 180 degree range but default to 20.0, four times
            // the RMS default.
            m_limitPeakPhaseErrBts = new Keysight.SA.Data.DoubleParameter();
            m_limitPeakPhaseErrBts.Key = "Peak Phase Error Limit for BTS";
            m_limitPeakPhaseErrBts.DisplayName = "Peak Phase Error";
            m_limitPeakPhaseErrBts.MaxValue = 180.0;
            m_limitPeakPhaseErrBts.MinValue = 0.0;
            m_limitPeakPhaseErrBts.DefaultValue = 20.0;
            m_limitPeakPhaseErrBts.Value = m_limitPeakPhaseErrBts.DefaultValue;
            m_limitPeakPhaseErrBts.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitPeakPhaseErrBts.FormatString = "{0:F1}";
            m_limitPeakPhaseErrBts.FormattedValueSuffix = "°";
            m_limitPeakPhaseErrBts.Accuracy = freqDigits;
            m_limitPeakPhaseErrBts.StepProvider = tenthStepProvider;
            m_limitPeakPhaseErrBts.RpgProvider = tenthStepProvider;

            m_limitPeakPhaseErrMs = new Keysight.SA.Data.DoubleParameter();
            m_limitPeakPhaseErrMs.Key = "Peak Phase Error Limit for MS";
            m_limitPeakPhaseErrMs.DisplayName = "Peak Phase Error";
            m_limitPeakPhaseErrMs.MaxValue = 180.0;
            m_limitPeakPhaseErrMs.MinValue = 0.0;
            m_limitPeakPhaseErrMs.DefaultValue = 20.0;
            m_limitPeakPhaseErrMs.Value = m_limitPeakPhaseErrMs.DefaultValue;
            m_limitPeakPhaseErrMs.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitPeakPhaseErrMs.FormatString = "{0:F1}";
            m_limitPeakPhaseErrMs.FormattedValueSuffix = "°";
            m_limitPeakPhaseErrMs.Accuracy = freqDigits;
            m_limitPeakPhaseErrMs.StepProvider = tenthStepProvider;
            m_limitPeakPhaseErrMs.RpgProvider = tenthStepProvider;

            // Frequency limits are in ppm and range from 0 to 100, shown with two decimals. The
            // BTS default of 0.05 displays as "0.05", and one step takes it to 0.06.
            m_limitFreqErrBts = new Keysight.SA.Data.DoubleParameter();
            m_limitFreqErrBts.Key = "Frequency Error Limit for BTS";
            m_limitFreqErrBts.DisplayName = "Freq Error";
            m_limitFreqErrBts.MaxValue = 100.0;
            m_limitFreqErrBts.MinValue = 0.0;
            m_limitFreqErrBts.DefaultValue = 0.05;
            m_limitFreqErrBts.Value = m_limitFreqErrBts.DefaultValue;
            m_limitFreqErrBts.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitFreqErrBts.FormatString = "{0:F2}";
            m_limitFreqErrBts.FormattedValueSuffix = "ppm";
            m_limitFreqErrBts.Accuracy = percentDigits;
            m_limitFreqErrBts.StepProvider = hundredthStepProvider;
            m_limitFreqErrBts.RpgProvider = hundredthStepProvider;

            // The mBTS limit has the same default of 0.05 as BTS.
            m_limitFreqErrMBts = new Keysight.SA.Data.DoubleParameter();
            m_limitFreqErrMBts.Key = "Frequency Error Limit for mBTS";
            m_limitFreqErrMBts.DisplayName = "Freq Error";
            m_limitFreqErrMBts.MaxValue = 100.0;
            m_limitFreqErrMBts.MinValue = 0.0;
            m_limitFreqErrMBts.DefaultValue = 0.05;
            m_limitFreqErrMBts.Value = m_limitFreqErrMBts.DefaultValue;
            m_limitFreqErrMBts.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitFreqErrMBts.FormatString = "{0:F2}";
            m_limitFreqErrMBts.FormattedValueSuffix = "ppm";
            m_limitFreqErrMBts.Accuracy = percentDigits;
            m_limitFreqErrMBts.StepProvider = hundredthStepProvider;
            m_limitFreqErrMBts.RpgProvider = hundredthStepProvider;
            
            // The pBTS and MS limits default to 0.1, twice the BTS and mBTS value.
            m_limitFreqErrPBts = new Keysight.SA.Data.DoubleParameter();
            m_limitFreqErrPBts.Key = "Frequency Error Limit for pBTS";
            m_limitFreqErrPBts.DisplayName = "Freq Error";
            m_limitFreqErrPBts.MaxValue = 100.0;
            m_limitFreqErrPBts.MinValue = 0.0;
            m_limitFreqErrPBts.DefaultValue = 0.1;
            m_limitFreqErrPBts.Value = m_limitFreqErrPBts.DefaultValue;
            m_limitFreqErrPBts.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitFreqErrPBts.FormatString = "{0:F2}";
            m_limitFreqErrPBts.FormattedValueSuffix = "ppm";
            m_limitFreqErrPBts.Accuracy = percentDigits;
            m_limitFreqErrPBts.StepProvider = hundredthStepProvider;
            m_limitFreqErrPBts.RpgProvider = hundredthStepProvider;
            
            m_limitFreqErrMs = new Keysight.SA.Data.DoubleParameter();
            m_limitFreqErrMs.Key = "Frequency Error Limit for MS";
            m_limitFreqErrMs.DisplayName = "Freq Error";
            m_limitFreqErrMs.MaxValue = 100.0;
            m_limitFreqErrMs.MinValue = 0.0;
            m_limitFreqErrMs.DefaultValue = 0.1;
            m_limitFreqErrMs.Value = m_limitFreqErrMs.DefaultValue;
            m_limitFreqErrMs.SaveRecallType = Data.SaveRecallTypes.UserPreference;
            m_limitFreqErrMs.FormatString = "{0:F2}";
            m_limitFreqErrMs.FormattedValueSuffix = "ppm";
            m_limitFreqErrMs.Accuracy = percentDigits;
            m_limitFreqErrMs.StepProvider = hundredthStepProvider;
            m_limitFreqErrMs.RpgProvider = hundredthStepProvider;
        }
        #endregion
        #region Initialize
        /// <summary>
        /// Sets the root SCPI node that all nine commands hang under.
        /// </summary>
        private void Initialize()
        {
            string gmskCalcNode = ":CALCulate:PFERror";
            SetupScpiCommand(gmskCalcNode);
        }

        #region Setup the SCPI commands
        /// <summary>
        /// Builds each command path by appending a fixed suffix to node. For example, the BTS RMS
        /// limit becomes ":CALCulate:PFERror:LIMit:BTS:RPHase". Because the method is protected and
        /// takes the root as an argument, the same nine parameters can be bound under a different
        /// root.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            // In SCPI notation the bracketed "[:STATe]" is optional, so ":LIMit:TEST" and
            // ":LIMit:TEST:STATe" both address this switch.
            this.SetScpiCommand(m_limitTestState, node + ":LIMit:TEST[:STATe]", true, true);
            this.SetScpiCommand(m_limitRmsPhaseErrBts, node + ":LIMit:BTS:RPHase", true, true);
            this.SetScpiCommand(m_limitRmsPhaseErrMs, node + ":LIMit:MS:RPHase", true, true);
            this.SetScpiCommand(m_limitPeakPhaseErrBts, node + ":LIMit:BTS:PPHase", true, true);
            this.SetScpiCommand(m_limitPeakPhaseErrMs, node + ":LIMit:MS:PPHase", true, true);
            this.SetScpiCommand(m_limitFreqErrBts, node + ":LIMit:BTS:FERRor", true, true);
            // Only the frequency limits have MBTS and PBTS nodes, while the phase limits exist
            // just for BTS and MS.
            this.SetScpiCommand(m_limitFreqErrMBts, node + ":LIMit:MBTS:FERRor", true, true);
            this.SetScpiCommand(m_limitFreqErrPBts, node + ":LIMit:PBTS:FERRor", true, true);
            this.SetScpiCommand(m_limitFreqErrMs, node + ":LIMit:MS:FERRor", true, true);
            
        }
        #endregion

        #endregion
    }
}
