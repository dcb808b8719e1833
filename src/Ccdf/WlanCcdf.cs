using Common.DR;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.WLAN;
using BriroDor.Types;
using BriroDor.Utils;

using NameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;
using WlanModeUtils = BriroDor.Measurements.WLAN.WlanUtilities;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// WLAN variant: it adds radio standard, peak-to-mean and information bandwidth dependencies
    /// and leaves radio device handling out.
    /// </summary>
    public class WlanCcdf : CcdfMeasurement
    {
        public WlanCcdf(BriroDor.Application.IApplication parent, MeasConfig measConfig)
            : base(parent, measConfig, MeasMode.WLAN)
        {
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(DataDictionary));
            _dependencyResolver.Add(new WlanPeakToMeanRatioDepInfo(DataDictionary));
            // Added after the base infos so the WLAN bandwidth rules act on top of the base
            // measurement's rules.
            _dependencyResolver.Add(new WLAN_Ccdf_InfoBWDepInfo(DataDictionary));
        }

        protected override void InitializeDataObjects(BriroDor.Application.StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);

            // Only the default changes here; the current value is left as it is.
            _infoBw.DefaultValue = 25e6;
        }

        /// <summary>
        /// Create the RadioDevice restriction dependency infos
        /// Also remove the DerivedBBIQ restriction from the base class
        /// This measurement does not need DerivedBBIQ.
        /// </summary>
        protected override void AddRadioDeviceRestrictDepInfos()
        {
        }

        /// <summary>
        /// No default value to set for this measurement
        /// Keep the same value for each measurement
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
        }
    }
}
