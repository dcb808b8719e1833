/*
 * Sets up the monitor spectrum bandwidth settings. The file owns four parameters: the VBW:RBW
 * ratio, the Span:RBW ratio, and an auto flag for each. It takes resolution bandwidth, its auto
 * flag, filter shape, video bandwidth and its auto flag by name from the data dictionary passed to
 * the constructor. InitializeComponent gives the owned parameters their ranges and starting
 * values. ConfigureComponent then fetches the dictionary parameters, resets their defaults,
 * attaches table-based knob and step providers, and binds each owned parameter to a BANDwidth SCPI
 * path plus a BWIDth alias.
 */
using System;
using BriroDor.Measurements;

using BriroDor.Application.ResourceCatalog;
using Agilent.Physics;
using BriroDor.Utils;

using Agilent.TMFramework;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;
using System.Collections;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// This class defines the Bandwidth softkey state.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MonitorSpecBandwidthParamStateFactory : StateFactoryBase
    {
		#region constructors
        /// <summary>
        /// constructor
        /// </summary>
        public MonitorSpecBandwidthParamStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base("MonitorSpecBandwidthParamStateFactory")
        {
            InitializeComponent();
            // ConfigureComponent uses the fetched parameters directly, so the dictionary must
            // already hold entries under the names it requests.
            ConfigureComponent(data);
        }
		#endregion
        #region Private data
        private Keysight.SA.Data.IFrequencyParameter m_resBW;
        private Keysight.SA.Data.IBooleanParameter m_resBwAuto;
        private Keysight.SA.Data.IFrequencyParameter m_videoBW;
        private Keysight.SA.Data.IBooleanParameter m_videoBwAuto;
        /// <summary>
        /// VBW:RBW ratio, limited to 1e-5..3e6 and starting at 1.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_vbwRbwRatio;
        private Keysight.SA.Data.IBooleanParameter m_vbwRbwAuto;
        /// <summary>
        /// Integer Span:RBW ratio, limited to 2..10000 and starting at 106.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_spanRbw;
        private Keysight.SA.Data.IBooleanParameter m_spanRbwAuto;
        private Keysight.SA.Data.IEnumParameter m_resBwType;
        #endregion

		#region Initialize component
        
        private void InitializeComponent()
        {

            #region Instantiation

            //Instantiate owned data
            m_vbwRbwRatio = new Keysight.SA.Data.DoubleParameter();
            m_vbwRbwAuto = new Keysight.SA.Data.BooleanParameter();
            m_spanRbw = new Keysight.SA.Data.IntParameter();
            m_spanRbwAuto = new Keysight.SA.Data.BooleanParameter();

            #endregion

            #region Property initialization

            // Initializing the vbwRbwRatio double
            m_vbwRbwRatio.CustomerVisible = true; // owned
            m_vbwRbwRatio.DefaultValue = 1;
            m_vbwRbwRatio.DisabledErrorMessage = "";
            m_vbwRbwRatio.DisplayName = "VBW:3 dB RBW";
            m_vbwRbwRatio.DynamicMax = null;
            m_vbwRbwRatio.DynamicMin = null;
            m_vbwRbwRatio.EntryQuantizer = null;
            m_vbwRbwRatio.FormatString = "{0:F5}";
            m_vbwRbwRatio.FormattedValue = "1.0 ";
            m_vbwRbwRatio.Key = "m_vbwRbwRatio";
            m_vbwRbwRatio.MaxValue = 3e6;
            m_vbwRbwRatio.MinValue = 1e-5;
            m_vbwRbwRatio.NanAllowed = false;
            m_vbwRbwRatio.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_vbwRbwRatio, null);
            _scpiExtender.SetScpiQuery(m_vbwRbwRatio, null);
            m_vbwRbwRatio.Value = 1;

            // Initializing the m_vbwRbwAuto boolean
            m_vbwRbwAuto.CustomerVisible = true; // owned
            m_vbwRbwAuto.DefaultValue = true;
            m_vbwRbwAuto.DisabledErrorMessage = "";
            m_vbwRbwAuto.DisplayName = "";
            m_vbwRbwAuto.FormatProvider = null;
            m_vbwRbwAuto.FormattedValue = "On";
            m_vbwRbwAuto.Key = "m_vbwRbwAuto";
            m_vbwRbwAuto.SaveRecallType = SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_vbwRbwAuto, null);
            _scpiExtender.SetScpiQuery(m_vbwRbwAuto, null);
            m_vbwRbwAuto.Value = true;
            m_vbwRbwAuto.WrapAround = true;

            // Initializing the m_spanRbw int
            m_spanRbw.CustomerVisible = true; // owned
            m_spanRbw.DefaultValue = 106;
            m_spanRbw.DisabledErrorMessage = "";
            m_spanRbw.DisplayName = "Span:3dB RBW";
            m_spanRbw.EntryQuantizer = null;
            m_spanRbw.FormatString = "{0:A3}";
            m_spanRbw.FormattedValue = "106 ";
            m_spanRbw.Key = "m_spanRbw";
            m_spanRbw.MaxValue = 10000;
            m_spanRbw.MinValue = 2;
            m_spanRbw.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_spanRbw, null);
            _scpiExtender.SetScpiQuery(m_spanRbw, null);
            m_spanRbw.Value = 106;

            // Initializing the m_spanRbwAuto boolean
            m_spanRbwAuto.CustomerVisible = true; // owned
            m_spanRbwAuto.DefaultValue = true;
            m_spanRbwAuto.DisabledErrorMessage = "";
            m_spanRbwAuto.DisplayName = "";
            m_spanRbwAuto.FormatProvider = null;
            m_spanRbwAuto.FormattedValue = "On";
            m_spanRbwAuto.Key = "m_spanRbwAuto";
            m_spanRbwAuto.SaveRecallType = SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_spanRbwAuto, null);
            _scpiExtender.SetScpiQuery(m_spanRbwAuto, null);
            m_spanRbwAuto.Value = true;
            m_spanRbwAuto.WrapAround = true;

            #endregion
        }

        private void ConfigureComponent(BriroDor.InstInterfaces.IDataDictionary data)
        {
            #region Registering Subfactories

            #endregion

            #region Property Configuration


            Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");

            #region configure member properties
            // These five are fetched from the dictionary rather than created here, so the settings
            // below change the dictionary's objects.
            m_resBW = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Resolution Band Width");
            m_resBwAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Resolution Bandwidth Auto");
            m_resBwType = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Resolution Bandwidth Shape");
            m_videoBW = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Video Bandwidth");
            m_videoBwAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Video Bandwidth Auto");

            // Default and current value are both set, so RBW auto starts on.
            m_resBwAuto.DefaultValue = true;
            m_resBwAuto.Value = m_resBwAuto.DefaultValue;

            // VBW auto likewise starts on.
            m_videoBwAuto.DefaultValue = true;
            m_videoBwAuto.Value = m_videoBwAuto.DefaultValue;

            #endregion

            // Initializing the vbwRbwRatio configuration
            m_vbwRbwRatio.EntryQuantizer = new LogarithmicSequenceProvider(2, AccuracyFactory.Relative(1));
            m_vbwRbwRatio.Key = NameStrings.VbwRbwRatio;
            // The knob moves through a fixed 1-3 table. For example, at 1.0 one tick up gives 3.0,
            // and at 2.0 one tick up snaps to 3.0.
            m_vbwRbwRatio.RpgProvider = new VbwRbwRatioRpgProvider();
            m_vbwRbwRatio.StepProvider = new VbwRbwRatioStepProvider();
            m_vbwRbwRatio.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            // Sets how many knob ticks make one full turn for this parameter.
            m_vbwRbwRatio.RpgTicksPerRevolution = 24;
            
            //old scpi
            SetScpiCommand(m_vbwRbwRatio,
                           "[:SENSe]:MONitor:BANDwidth:VIDeo:RATio",
                           true, true);
            //alias added to support new scpi
            SetScpiCommandAlias(m_vbwRbwRatio, "[:SENSe]:MONitor:BWIDth:VIDeo:RATio", true, true);

            // Initializing the m_vbwRbwAuto configuration
            m_vbwRbwAuto.Key = NameStrings.VbwRbwRatioAuto;
            m_vbwRbwAuto.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;				
            
            //old scpi
            SetScpiCommand(m_vbwRbwAuto,
                           "[:SENSe]:MONitor:BANDwidth:VIDeo:RATio:AUTO",
                           true, true);
            //alias added to support new scpi
            SetScpiCommandAlias(m_vbwRbwAuto,
                           "[:SENSe]:MONitor:BWIDth:VIDeo:RATio:AUTO",
                           true, true);

            // Initializing the m_spanRbw configuration
            m_spanRbw.Key = NameStrings.SpanRbwRatio;
            // The knob moves through a 2-5-10 table from 2 to 10000. For example, at 106 one tick
            // up snaps to 200.
            m_spanRbw.RpgProvider = new SpanRbwRatioRpgProvider();
            m_spanRbw.StepProvider = new SpanRbwRatioStepProvider();
            m_spanRbw.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;

            //to old scpi 
            SetScpiCommand(m_spanRbw, "[:SENSe]:MONitor:FREQuency:SPAN:BANDwidth[:RESolution]:RATio");
            //alias added to support new scpi
            SetScpiCommandAlias(m_spanRbw,
                           "[:SENSe]:MONitor:FREQuency:SPAN:BWIDth[:RESolution]:RATio");

            // Initializing the m_spanRbwAuto configuration
            m_spanRbwAuto.Key = NameStrings.SpanRbwRatioAuto;
            // Both Span:RBW parameters use Immediate save/recall, like the VBW:RBW pair.
            m_spanRbwAuto.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;

            //old scpi
            SetScpiCommand(m_spanRbwAuto,
                           "[:SENSe]:MONitor:FREQuency:SPAN:BANDwidth[:RESolution]:RATio:AUTO",
                           true, true);
            //alias added to support new scpi
            SetScpiCommandAlias(m_spanRbwAuto,
                           "[:SENSe]:MONitor:FREQuency:SPAN:BWIDth[:RESolution]:RATio:AUTO",
                           true, true);
            // configure the resBW type enum parameter
            m_resBwType.DefaultValue = FilterType.Gaussian;
            // Copies the Gaussian default so the filter shape starts there.
            m_resBwType.Value = m_resBwType.DefaultValue;
            #endregion
        }
		#endregion
    }
}
