/*
 * Builds the complex spectrum trace state, with every parameter keyed by a NameStringTrace
 * constant. It holds eight float-list parameters for trace data, four integer length parameters
 * and one licensed on/off switch. The trace lists default to empty and are left out of save and
 * recall, while the lengths start at zero and are saved as punctual state. Only the on/off switch
 * is bound to a SCPI command.
 */
using BriroDor.InstInterfaces;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using BriroDor.Measurements.Common;
using BriroDor.Vsa.Interfaces;
using BriroDor.Utils;
using Keysight.SA.AppCommon;

namespace BriroDor.Measurements.ComplexSpectrum
{
    //                   ----------
    //                  StateFactoryTrace
    //                   ----------
    // Purpose: Contains all parameters for adjusting the punctual state defining how the
    // trace math is processed.
    
    [DesignerCategory("")]   // Used in the VS state factory designer
    public class StateFactoryTrace : StateFactoryBase
    {
        /// <summary>
        /// Trace data holders. The magnitude-difference fields are stored under the IQDeltaDb keys,
        /// not under names matching the fields.
        /// </summary>
        private NativeSingleListParameter _SpectrumTrace;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;
        private NativeSingleListParameter _MagDiffTrace;
        private NativeSingleListParameter _PhaseDiffTrace;
        private NativeSingleListParameter _AvgMagDiffTrace;
        private NativeSingleListParameter _AvgPhaseDiffTrace;
        private IIntParameter _SpectrumTraceLength;
        private IIntParameter _AvgSpectrumTraceLength;
        private IIntParameter _ITraceLength;
        private IIntParameter _QTraceLength;
        private IBooleanParameter _SpectrumTraceOnOff;

        #region StateFactory constructor

        public StateFactoryTrace()
            : base("StateFactoryTrace")
        {
            // Each trace list below gets the same setup: visible, with no display name, disabled
            // message or format provider. It is excluded from save and recall and has a
            // zero-length float array as its default.
            _SpectrumTrace = new NativeSingleListParameter();
            _SpectrumTrace.Key = NameStringTrace.SpectrumTrace;
            _SpectrumTrace.CustomerVisible = true;
            _SpectrumTrace.DisabledErrorMessage = "";
            _SpectrumTrace.DisplayName = "";
            _SpectrumTrace.FormatProvider = null;
            _SpectrumTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            // Only DefaultValue is assigned for the trace lists, not Value, unlike the length
            // parameters below.
            _SpectrumTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            _AvgSpectrumTrace = new NativeSingleListParameter();
            _AvgSpectrumTrace.Key = NameStringTrace.AvgSpectrumTrace;
            _AvgSpectrumTrace.CustomerVisible = true;
            _AvgSpectrumTrace.DisabledErrorMessage = "";
            _AvgSpectrumTrace.DisplayName = "";
            _AvgSpectrumTrace.FormatProvider = null;
            _AvgSpectrumTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _AvgSpectrumTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            _ITrace = new NativeSingleListParameter();
            _ITrace.Key = NameStringTrace.ITrace;
            _ITrace.CustomerVisible = true;
            _ITrace.DisabledErrorMessage = "";
            _ITrace.DisplayName = "";
            _ITrace.FormatProvider = null;
            _ITrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _ITrace.DefaultValue = new NativeSingleListValue(new float[0]);

            _QTrace = new NativeSingleListParameter();
            _QTrace.Key = NameStringTrace.QTrace;
            _QTrace.CustomerVisible = true;
            _QTrace.DisabledErrorMessage = "";
            _QTrace.DisplayName = "";
            _QTrace.FormatProvider = null;
            _QTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _QTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            // Stored under NameStringTrace.IQDeltaDbTrace. The field name and the key differ, so
            // any lookup of this trace must use the key.
            _MagDiffTrace = new NativeSingleListParameter();
            _MagDiffTrace.Key = NameStringTrace.IQDeltaDbTrace;
            _MagDiffTrace.CustomerVisible = true;
            _MagDiffTrace.DisabledErrorMessage = "";
            _MagDiffTrace.DisplayName = "";
            _MagDiffTrace.FormatProvider = null;
            _MagDiffTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _MagDiffTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            _PhaseDiffTrace = new NativeSingleListParameter();
            _PhaseDiffTrace.Key = NameStringTrace.PhaseDifferenceTrace;
            _PhaseDiffTrace.CustomerVisible = true;
            _PhaseDiffTrace.DisabledErrorMessage = "";
            _PhaseDiffTrace.DisplayName = "";
            _PhaseDiffTrace.FormatProvider = null;
            _PhaseDiffTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _PhaseDiffTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            _AvgMagDiffTrace = new NativeSingleListParameter();
            _AvgMagDiffTrace.Key = NameStringTrace.AvgIQDeltaDbTrace;
            _AvgMagDiffTrace.CustomerVisible = true;
            _AvgMagDiffTrace.DisabledErrorMessage = "";
            _AvgMagDiffTrace.DisplayName = "";
            _AvgMagDiffTrace.FormatProvider = null;
            _AvgMagDiffTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _AvgMagDiffTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            _AvgPhaseDiffTrace = new NativeSingleListParameter();
            _AvgPhaseDiffTrace.Key = NameStringTrace.AvgPhaseDifferenceTrace;
            _AvgPhaseDiffTrace.CustomerVisible = true;
            _AvgPhaseDiffTrace.DisabledErrorMessage = "";
            _AvgPhaseDiffTrace.DisplayName = "";
            _AvgPhaseDiffTrace.FormatProvider = null;
            _AvgPhaseDiffTrace.SaveRecallType = ConfigurationSaveRecallType.NoSaveRecall;
            _AvgPhaseDiffTrace.DefaultValue = new NativeSingleListValue(new float[0]);

            // Each length parameter has a minimum of 0 and no maximum, and starts at 0. Unlike the
            // traces, lengths are saved and recalled as punctual state.
            _SpectrumTraceLength = new IntParameter();
            _SpectrumTraceLength.Key = NameStringTrace.SpectrumTraceLength;
            _SpectrumTraceLength.MinValue = 0;
            _SpectrumTraceLength.DefaultValue = 0;
            _SpectrumTraceLength.Value = _SpectrumTraceLength.DefaultValue;
            _SpectrumTraceLength.SaveRecallType = ConfigurationSaveRecallType.Punctual;

            _AvgSpectrumTraceLength = new IntParameter();
            _AvgSpectrumTraceLength.Key = NameStringTrace.AvgSpectrumTraceLength;
            _AvgSpectrumTraceLength.MinValue = 0;
            _AvgSpectrumTraceLength.DefaultValue = 0;
            _AvgSpectrumTraceLength.Value = _AvgSpectrumTraceLength.DefaultValue;
            _AvgSpectrumTraceLength.SaveRecallType = ConfigurationSaveRecallType.Punctual;

            _ITraceLength = new IntParameter();
            _ITraceLength.Key = NameStringTrace.ITraceLength;
            _ITraceLength.MinValue = 0;
            _ITraceLength.DefaultValue = 0;
            _ITraceLength.Value = _ITraceLength.DefaultValue;
            _ITraceLength.SaveRecallType = ConfigurationSaveRecallType.Punctual;

            _QTraceLength = new IntParameter();
            _QTraceLength.Key = NameStringTrace.QTraceLength;
            _QTraceLength.MinValue = 0;
            _QTraceLength.DefaultValue = 0;
            _QTraceLength.Value = _QTraceLength.DefaultValue;
            _QTraceLength.SaveRecallType = ConfigurationSaveRecallType.Punctual;

            // The switch defaults to true whether or not the feature is licensed. The license only
            // decides whether it is enabled, and the common option-not-available message is
            // reported when it is not.
            _SpectrumTraceOnOff = new BooleanParameter();
            _SpectrumTraceOnOff.Key = NameStringTrace.SpectrumTraceOnOff;
            _SpectrumTraceOnOff.Value = _SpectrumTraceOnOff.DefaultValue = true;
            bool isLicensed = LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10");
            _SpectrumTraceOnOff.DefaultEnableState = _SpectrumTraceOnOff.Enabled = isLicensed;
            _SpectrumTraceOnOff.DisabledErrorMessage = MessageResource.Common_OptionNotAvailable;

            // Runs after all fields are assigned, so the parameter it binds already exists.
            SetupScpiCommand("[:SENSe]:SPECtrum");
        }
        #endregion


        /// <summary>
        /// Binds only the on/off switch, to the fixed command TRACe:SPECtrum:STRace[:STATe]. The
        /// trace and length parameters get no SCPI command in this class.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
           SetScpiCommand(_SpectrumTraceOnOff, "TRACe:SPECtrum:STRace[:STATe]", true, true);
        }

    }
}
