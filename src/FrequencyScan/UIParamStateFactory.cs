/*
 * Creates twelve UI parameters for the frequency scan. Resolution bandwidth, measurement time,
 * step, scan points and scan time each come with a boolean "Mode" companion that starts true. An
 * internal preamp flag starting false and an attenuation value complete the set. Each parameter
 * gets the same literal for DefaultValue and Value, so a new instance starts at its defaults. The
 * keys come from NameStrings, so other code reaches these parameters under those shared names.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Used as a dictionary to store the various UI settings of this measurement
    /// </summary>
    [DesignerCategory("")]
    public class UIParamStateFactory : StateFactoryBase
    {
        // the control variables of UI parameters
        private IFrequencyParameter m_uiRBW;
        /// <summary>
        /// Each value parameter is declared next to its Mode companion. The fields keep the
        /// constructed objects referenced from this factory.
        /// </summary>
        private IBooleanParameter m_uiRBWMode;
        private ITimeParameter m_uiMeasTime;
        private IBooleanParameter m_uiMeasTimeMode;
        private IFrequencyParameter m_uiStep;
        private IBooleanParameter m_uiStepMode;
        private IBooleanParameter m_uiIntPreamp;  // add for Int preamp feature
        private IRelativeAmplitudeParameter m_uiAtten;      // add for internal attenuation
        private IIntParameter m_uiScanPoints;
        private IBooleanParameter m_uiScanPointsMode;
        private ITimeParameter m_uiScanTime;
        private IBooleanParameter m_uiScanTimeMode;

        // the data dictionary of the measurement
        private IDataDictionary m_data;


        // the RPG accel factor to apply to the numeric parameters
        private const int m_preselAdjRpgRate = 160;

        /// <summary>
        /// The constructor only stores the dictionary and builds the parameter objects. The string
        /// passed to the base matches this class's name.
        /// </summary>
        public UIParamStateFactory(IDataDictionary data)
            : base("UIParamStateFactory")
        {
            m_data = data;

            //PT_Stimulus values
            m_uiRBW = new FrequencyParameter
                {
                    Key = NameStrings.UIResBW,
                    DefaultValue = 120000d,
                    Value = 120000d,
                };
            // Every Mode companion, this one included, starts as true in both DefaultValue and
            // Value.
            m_uiRBWMode = new BooleanParameter
                {
                    Key = NameStrings.UIResBWMode,
                    DefaultValue = true,
                    Value = true,
                };
            // The measurement time default is written as a literal in exponent form. Value repeats
            // that literal rather than reading DefaultValue, so changing one of them does not
            // change the other.
            m_uiMeasTime = new TimeParameter
                {
                    Key = NameStrings.UIMeasTime,
                    DefaultValue = 6.73333e-06,
                    Value = 6.73333e-06,
                };
            m_uiMeasTimeMode = new BooleanParameter
                {
                    Key = NameStrings.UIMeasTimeMode,
                    DefaultValue = true,
                    Value = true,
                };
            m_uiStep = new FrequencyParameter
                {
                    Key = NameStrings.UIStep,
                    DefaultValue = 60003.428767358135,
                    Value = 60003.428767358135,
                };
            m_uiStepMode = new BooleanParameter
                {
                    Key = NameStrings.UIStepMode,
                    DefaultValue = true,
                    Value = true,
                };

            // The preamp flag is the only boolean here that starts false.
            m_uiIntPreamp = new BooleanParameter
                {
                    Key = NameStrings.UIIntPreamp,
                    DefaultValue = false,
                    Value = false,
                };
            // Attenuation uses the relative-amplitude parameter type and starts at 10. Unlike the
            // bandwidth, time, step and points values, it has no Mode companion.
            m_uiAtten = new RelativeAmplitudeParameter
            {
                Key = NameStrings.UIAttenuation,
                DefaultValue = 10d,
                Value = 10d,
            };

            // Scan points is the only integer parameter. Its default and the scan time default are
            // separate literals, so editing one does not recompute the other.
            m_uiScanPoints = new IntParameter
                {
                    Key = NameStrings.UIScanPoints,
                    DefaultValue = 11667,
                    Value = 11667,
                };
            m_uiScanPointsMode = new BooleanParameter
                {
                    Key = NameStrings.UIScanPointsMode,
                    DefaultValue = true,
                    Value = true,
                };
            // Like the other values, the scan time sets DefaultValue and Value to the same
            // literal. Both must be edited together to keep a fresh instance at its default.
            m_uiScanTime = new TimeParameter
                {
                    Key = NameStrings.UIScanTime,
                    DefaultValue = 0.108851066667,
                    Value = 0.108851066667,
                };
            m_uiScanTimeMode = new BooleanParameter
                {
                    Key = NameStrings.UIScanTimeMode,
                    DefaultValue = true,
                    Value = true,
                };
        }
    }
}
