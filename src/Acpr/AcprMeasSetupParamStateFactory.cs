/*
 * Builds the setup parameters for an adjacent channel power measurement: carrier result,
 * measurement method and type, limit test, root-raised-cosine filter state and alpha, noise
 * correction, PSD unit, and a fast-power RBW mode and IF gain offset. InitializeComponent first
 * creates five of these objects with base ranges and defaults. ConfigureComponent then renames
 * their keys, attaches SCPI commands and aliases, and builds the rest. It also enables or removes
 * method choices from the stepped-bucket flag, the instrument model name, a license check and
 * attenuator availability. Last, one per-mode method overwrites the default and current values of
 * the method, limit test, filter state and alpha, so those mode values win over everything set
 * before.
 */
using System;
using System.ComponentModel;
using System.Collections;
using BriroDor.Application;
using BriroDor.MAC.AclrEnum;
using Xsa.Measurement.Core;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// ACPR measurements Setup StateFactory.
    /// </summary>
	[DesignerCategory("")]
	public class AcprMeasSetupParamStateFactory : StateFactoryBase
	{
        /// <summary>
        /// Held at exactly 1, since InitializeComponent sets both its minimum and maximum to 1.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_carrierResult;
        /// <summary>
        /// Enum of measurement methods whose member list and enabled members depend on hardware and
        /// licensing; created in ConfigureComponent, not InitializeComponent.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_measMethod;
        /// <summary>
        /// Chooses between total-power and PSD reference; created in ConfigureComponent.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_measType;
        private Keysight.SA.Data.IBooleanParameter m_limitTest;
        /// <summary>
        /// Despite its name, a boolean that ConfigureComponent binds to the RRC filter state
        /// command.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_offsetMethod;
        /// <summary>
        /// Roll-off of that filter, limited to 0.01 to 1 with NaN rejected; most modes use 0.22.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_offsetFilterAlpha;
        private Keysight.SA.Data.IBooleanParameter m_noiseCorrection;
        /// <summary>
        /// Kept as a field so the PSD unit parameter stays owned by this factory; see the note
        /// where it is built.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter<PowerSpectralDensityUnit> m_psdUnit;
        /// <summary>
        /// Boolean created on with key AcpResetMeasMethod; this class attaches no SCPI command to
        /// it.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_resetMeasMethod;

        //RBW/Speed mode
        private Keysight.SA.Data.IEnumParameter _fpowRbwMode;
        //IF Gain offset is applied after measurement complete.
        private Keysight.SA.Data.IRelativeAmplitudeParameter _fpowIfGainOffset;


        /// <summary>
        /// AcprMeasSetupParamStateFactory constructor.
        /// </summary>
        /// <param name="data">Measurement data dictionary.</param>
        public AcprMeasSetupParamStateFactory(IDataDictionary data, MeasMode measMode) : base("AcprMeasSetupParamStateFactory")
		{
			// The order matters: ConfigureComponent reads and changes the five objects
			// InitializeComponent creates, so calling it first would dereference null fields. It
			// also replaces the keys set here, such as "m_carrierResult" becoming
			// "AcpCarrierResult".
			InitializeComponent();
            ConfigureComponent(data, measMode);
        }

		/// <summary>
		/// Creates the carrier result, limit test, offset method, filter alpha and noise correction
		/// parameters with their base defaults. It registers null SCPI command and query through
		/// the base class's _scpiExtender; ConfigureComponent attaches the real commands later.
		/// Carrier result saves with App scope here, and ConfigureComponent changes it to
		/// MeasPersistent. Defaults set here, such as limit test on, filter on and alpha 0.22, last
		/// only for modes the switch in ConfigureComponent does not handle.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_carrierResult = new Keysight.SA.Data.IntParameter();
			((Keysight.SA.Data.IParameter)(this.m_carrierResult)).CustomerVisible = true;
			((Keysight.SA.Data.IParameter<int>)(this.m_carrierResult)).DefaultValue = 1;
			((Keysight.SA.Data.IParameter)(this.m_carrierResult)).DisabledErrorMessage = "";
			((Keysight.SA.Data.IDataObject)(this.m_carrierResult)).DisplayName = "Carrier Result";
			((Keysight.SA.Data.INumericParameter)(this.m_carrierResult)).EntryQuantizer = null;
			((Keysight.SA.Data.IDataObject)(this.m_carrierResult)).FormatString = "{0:D}";
			((Keysight.SA.Data.IParameter)(this.m_carrierResult)).FormattedValue = "1";
			((Keysight.SA.Data.ISetting)(this.m_carrierResult)).Key = "m_carrierResult";
			((Keysight.SA.Data.INumericParameter<int>)(this.m_carrierResult)).MaxValue = 1;
			((Keysight.SA.Data.INumericParameter<int>)(this.m_carrierResult)).MinValue = 1;
			((Keysight.SA.Data.ISetting)(this.m_carrierResult)).SaveRecallType = Keysight.SA.Data.SaveRecallType.App;
			this._scpiExtender.SetScpiCommand(this.m_carrierResult, null);
			this._scpiExtender.SetScpiQuery(this.m_carrierResult, null);
			((Keysight.SA.Data.IParameter<int>)(this.m_carrierResult)).Value = 1;
			this.m_limitTest = new Keysight.SA.Data.BooleanParameter();
			((Keysight.SA.Data.IParameter)(this.m_limitTest)).CustomerVisible = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter)(this.m_limitTest)).DisabledErrorMessage = "";
			((Keysight.SA.Data.IDataObject)(this.m_limitTest)).DisplayName = "";
			((Keysight.SA.Data.IDataObject)(this.m_limitTest)).FormatProvider = null;
			((Keysight.SA.Data.IParameter)(this.m_limitTest)).FormattedValue = "On";
			((Keysight.SA.Data.ISetting)(this.m_limitTest)).Key = "m_limitTest";
			((Keysight.SA.Data.ISetting)(this.m_limitTest)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
			this._scpiExtender.SetScpiCommand(this.m_limitTest, null);
			this._scpiExtender.SetScpiQuery(this.m_limitTest, null);
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;
			((Keysight.SA.Data.IWrapAround)(this.m_limitTest)).WrapAround = true;
			this.m_offsetMethod = new Keysight.SA.Data.BooleanParameter();
			((Keysight.SA.Data.IParameter)(this.m_offsetMethod)).CustomerVisible = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = true;
			((Keysight.SA.Data.IParameter)(this.m_offsetMethod)).DisabledErrorMessage = "";
			((Keysight.SA.Data.ISetting)(this.m_offsetMethod)).Key = "m_offsetMethod";
			((Keysight.SA.Data.ISetting)(this.m_offsetMethod)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
			this._scpiExtender.SetScpiCommand(this.m_offsetMethod, null);
			this._scpiExtender.SetScpiQuery(this.m_offsetMethod, null);
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = true;
			((Keysight.SA.Data.IWrapAround)(this.m_offsetMethod)).WrapAround = true;
			this.m_offsetFilterAlpha = new Keysight.SA.Data.DoubleParameter();
			((Keysight.SA.Data.IParameter)(this.m_offsetFilterAlpha)).CustomerVisible = true;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter)(this.m_offsetFilterAlpha)).DisabledErrorMessage = "";
			((Keysight.SA.Data.IDynamicMinMax<double, Keysight.SA.Data.IDoubleParameter>)(this.m_offsetFilterAlpha)).DynamicMax = null;
			((Keysight.SA.Data.IDynamicMinMax<double, Keysight.SA.Data.IDoubleParameter>)(this.m_offsetFilterAlpha)).DynamicMin = null;
			((Keysight.SA.Data.INumericParameter)(this.m_offsetFilterAlpha)).EntryQuantizer = null;
			((Keysight.SA.Data.ISetting)(this.m_offsetFilterAlpha)).Key = "m_offsetFilterAlpha";
			((Keysight.SA.Data.INumericParameter<double>)(this.m_offsetFilterAlpha)).MaxValue = 1;
			((Keysight.SA.Data.INumericParameter<double>)(this.m_offsetFilterAlpha)).MinValue = 0.01;
			((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_offsetFilterAlpha)).NanAllowed = false;
			((Keysight.SA.Data.ISetting)(this.m_offsetFilterAlpha)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
			this._scpiExtender.SetScpiCommand(this.m_offsetFilterAlpha, null);
			this._scpiExtender.SetScpiQuery(this.m_offsetFilterAlpha, null);
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
			this.m_noiseCorrection = new Keysight.SA.Data.BooleanParameter();
			((Keysight.SA.Data.IParameter)(this.m_noiseCorrection)).CustomerVisible = true;
			((Keysight.SA.Data.IParameter)(this.m_noiseCorrection)).DisabledErrorMessage = "";
			((Keysight.SA.Data.IDataObject)(this.m_noiseCorrection)).DisplayName = "";
			((Keysight.SA.Data.IDataObject)(this.m_noiseCorrection)).FormatProvider = null;
			((Keysight.SA.Data.IParameter)(this.m_noiseCorrection)).FormattedValue = "Off";
			((Keysight.SA.Data.ISetting)(this.m_noiseCorrection)).Key = "m_noiseCorrection";
			((Keysight.SA.Data.ISetting)(this.m_noiseCorrection)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
			this._scpiExtender.SetScpiCommand(this.m_noiseCorrection, null);
			this._scpiExtender.SetScpiQuery(this.m_noiseCorrection, null);
			((Keysight.SA.Data.IParameter<bool>)(this.m_noiseCorrection)).Value = false;
			((Keysight.SA.Data.IWrapAround)(this.m_noiseCorrection)).WrapAround = true;
		}

        /// <summary>
        /// Does the hardware-dependent part of construction. It reads the stepped-bucket flag from
        /// the MeasConfig entry of the measurement data and the model string from the system
        /// application service. It builds the enum, PSD, fast-power and IF gain parameters and
        /// binds every parameter's SCPI command. Last, it calls the defaults method for measMode. A
        /// mode without a case keeps every value set before the switch.
        /// </summary>
        private void ConfigureComponent(IDataDictionary data, MeasMode measMode)
        {
            ((Keysight.SA.Data.ISetting)(this.m_carrierResult)).Key = @"AcpCarrierResult";
            ((Keysight.SA.Data.INumericParameter)(this.m_carrierResult)).RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            ((Keysight.SA.Data.INumericParameter)(this.m_carrierResult)).StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            ((Keysight.SA.Data.ISetting)(this.m_carrierResult)).SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasPersistent;

            // Together with the model name read next, this flag decides whether only IBW, and Fast
            // Power if added, stay selectable.
            bool supportStepped = data.SafeGet<MeasConfig>("MeasConfig").SupportSteppedBuckets;
            string hardwareName = InstrumentServiceProvider.GetService<ISystemApplication>().Model;
            // The first constructor argument is false here, while the PSD unit and RBW mode
            // parameters below pass true.
            this.m_measMethod = new Keysight.SA.Data.EnumParameter<MeasurementMethod>(false, null);
            ((Keysight.SA.Data.IParameter)(this.m_measMethod)).CustomerVisible = true;
            ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
            ((Keysight.SA.Data.IParameter)(this.m_measMethod)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).FormatProvider = null;
            ((Keysight.SA.Data.ISetting)(this.m_measMethod)).Key = @"AcpMeasurementMethod";
            // Each member gets an enum value, a label, a display-name callback, a short token and
            // a running number. IBW is added first and is never disabled here, so it stays a valid
            // value on every hardware path.
            this.m_measMethod.Members.Add(new Keysight.SA.Data.EnumMemberInfo(MeasurementMethod.IBW, "IBW", (System.Enum value) => EnumDisplayNames.AcpMeasMethodIBW, "IBW", 1, true, true));
            this.m_measMethod.Members.Add(new Keysight.SA.Data.EnumMemberInfo(MeasurementMethod.FBW, "Filtered IBW", (System.Enum value) => EnumDisplayNames.AcpMeasMethodFilteredIBW, "IBWRange", 2, true, true));
            this.m_measMethod.Members.Add(new Keysight.SA.Data.EnumMemberInfo(MeasurementMethod.RBW, "RBW", (System.Enum value) => EnumDisplayNames.AcpMeasMethodRBW, "RBW", 3, true, true));
            // Fast is built separately so its own disabled message can be attached before it joins
            // the list; the message applies whenever the member is disabled.
            Keysight.SA.Data.EnumMemberInfo fastMemberInfo = new Keysight.SA.Data.EnumMemberInfo(MeasurementMethod.Fast, "FAST", (System.Enum value) => EnumDisplayNames.AcpMeasMethodFast, "FAST", 4, true, true);
            fastMemberInfo.DisabledErrorMessage = SoftpanelResources.Methods.FastAvailWhileWcdmaOrC2K();
            this.m_measMethod.Members.Add(fastMemberInfo);
            // The model is upper-cased before the prefix test, so the comparison ignores case. For
            // example, with stepped buckets supported and a model not starting with that prefix,
            // Filtered IBW, RBW and Fast are disabled. With the prefix, or without stepped
            // support, all four stay enabled.
            if ((supportStepped) && (!hardwareName.ToUpper().StartsWith("M90XA")))
            {
                // Enabled and DefaultEnableState are both cleared so the member starts disabled
                // and is still disabled when enable states return to their defaults. Each disabled
                // member reports that it is unavailable in stepped SA.
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.FBW).Enabled = false;
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.FBW).DefaultEnableState = false;
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.FBW).DisabledErrorMessage = SoftpanelResources.MethodNotAvailableInSteppedSA;

                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.RBW).Enabled = false;
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.RBW).DefaultEnableState = false;
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.RBW).DisabledErrorMessage = SoftpanelResources.MethodNotAvailableInSteppedSA;

                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.Fast).Enabled = false;
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.Fast).DefaultEnableState = false;
                this.m_measMethod.GetEnumMemberInfo(MeasurementMethod.Fast).DisabledErrorMessage = SoftpanelResources.MethodNotAvailableInSteppedSA;
            }
            // The platform database Hashtable is fetched from the system data dictionary; here it
            // is used only for the stepped-bucket availability test just below.
            var dd = InstrumentServiceProvider.GetService<ISystemDataService>();
            var platformDB = dd.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // True when the hardware-accelerated fast power feature is licensed, or when the model
            // has the prefix and the platform reports stepped buckets. The || short-circuits, so a
            // licensed instrument skips the platform check. This flag adds the Fast Power method,
            // enables the RBW mode parameter and, with attenuator availability, the IF gain
            // offset.
            bool supportAtten = LicenseUtil.IsFeatureLicensed("HwAcceleratedFastPower") ||
                                (hardwareName.ToUpper().StartsWith("M90XA") && PlatformUtils.SteppedBucketsAvailable(platformDB));
            //Hardware Fast Mode:
            if (supportAtten)
            {
                // Without supportAtten the Fast Power member is never added, so that value is
                // absent from the list rather than listed and disabled.
                this.m_measMethod.Members.Add(new Keysight.SA.Data.EnumMemberInfo(MeasurementMethod.FastPower, "Fast Power", (System.Enum value) => EnumDisplayNames.AcpMethodFastPower, "FPOWer", 5, true, true));
            }
            ((Keysight.SA.Data.ISetting)(this.m_measMethod)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;
            ((Keysight.SA.Data.IWrapAround)(this.m_measMethod)).WrapAround = true;
            // One parameter answers to three command trees: ACPower METHod is the primary command,
            // and the ACPR sweep type and MCPower method paths are aliases.
            this.SetScpiCommand(this.m_measMethod, "[:SENSe]:ACPower:METHod");
            this.SetScpiCommandAlias(this.m_measMethod, "[:SENSe]:ACPR:SWEep:TYPE");
            this.SetScpiCommandAlias(this.m_measMethod, "[:SENSe]:MCPower:METHod");

            // Default and value both start on; the display name is empty and the key is
            // AcpResetMeasMethod.
            this.m_resetMeasMethod = new Keysight.SA.Data.BooleanParameter();
            ((Keysight.SA.Data.IParameter)(this.m_resetMeasMethod)).CustomerVisible = true;
            ((Keysight.SA.Data.IParameter<bool>)(this.m_resetMeasMethod)).DefaultValue = true;
            ((Keysight.SA.Data.IParameter)(this.m_resetMeasMethod)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(this.m_resetMeasMethod)).DisplayName = "";
            ((Keysight.SA.Data.IDataObject)(this.m_resetMeasMethod)).FormatProvider = null;
            ((Keysight.SA.Data.IParameter)(this.m_resetMeasMethod)).FormattedValue = "On";
            ((Keysight.SA.Data.ISetting)(this.m_resetMeasMethod)).Key = @"AcpResetMeasMethod";
            ((Keysight.SA.Data.ISetting)(this.m_resetMeasMethod)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            ((Keysight.SA.Data.IParameter<bool>)(this.m_resetMeasMethod)).Value = true;
            ((Keysight.SA.Data.IWrapAround)(this.m_resetMeasMethod)).WrapAround = true;

            // Has only two members, total power reference and PSD reference, both given null
            // display-name callbacks, with total power as the default.
            this.m_measType = new Keysight.SA.Data.EnumParameter<MeasurementType>(false, null);
            ((Keysight.SA.Data.IParameter)(this.m_measType)).CustomerVisible = true;
            ((Keysight.SA.Data.IDataObject)(this.m_measType)).DefaultValue = MeasurementType.TPRef;
            ((Keysight.SA.Data.IParameter)(this.m_measType)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(this.m_measType)).FormatProvider = null;
            ((Keysight.SA.Data.ISetting)(this.m_measType)).Key = @"AcpMeasurementType";
            this.m_measType.Members.Add(new Keysight.SA.Data.EnumMemberInfo(MeasurementType.TPRef, "Total Pwr Ref", null, "TPRef", 1, true, true));
            this.m_measType.Members.Add(new Keysight.SA.Data.EnumMemberInfo(MeasurementType.PSDRef, "PSD Ref", null, "PSDRef", 2, true, true));
            ((Keysight.SA.Data.ISetting)(this.m_measType)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            ((Keysight.SA.Data.IDataObject)(this.m_measType)).Value = MeasurementType.TPRef;
            ((Keysight.SA.Data.IWrapAround)(this.m_measType)).WrapAround = true;
            // Unlike most commands here, the type command gets no aliases.
            this.SetScpiCommand(this.m_measType, "[:SENSe]:ACPower:TYPE");

            ((Keysight.SA.Data.ISetting)(this.m_limitTest)).Key = @"AcpLimitTest";
            ((Keysight.SA.Data.ISetting)(this.m_limitTest)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            // The primary limit command lives under CALCulate, while both aliases live under
            // SENSe, one for ACPower and one for MCPower.
            this.SetScpiCommand(this.m_limitTest, ":CALCulate:ACPower:LIMit:STATe");
            this.SetScpiCommandAlias(this.m_limitTest, "[:SENSe]:ACPower:LIMit[:STATe]");
            this.SetScpiCommandAlias(this.m_limitTest, "[:SENSe]:MCPower:LIMit[:STATe]");

            ((Keysight.SA.Data.ISetting)(this.m_offsetMethod)).Key = @"AcpOffsetMethod";
            ((Keysight.SA.Data.ISetting)(this.m_offsetMethod)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            // Ties the offset method boolean to the RRC filter on/off state under ACPower, with
            // ACPR and MCPower aliases. Changing either alias changes this same parameter.
            this.SetScpiCommand(this.m_offsetMethod, "[:SENSe]:ACPower:FILTer[:RRC][:STATe]");
            this.SetScpiCommandAlias(this.m_offsetMethod, "[:SENSe]:ACPR:FILTer[:RRC][:STATe]");
            this.SetScpiCommandAlias(this.m_offsetMethod, "[:SENSe]:MCPower:FILTer[:RRC][:STATe]");

            ((Keysight.SA.Data.IFloatingPointParameter<double>)(this.m_offsetFilterAlpha)).Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            ((Keysight.SA.Data.ISetting)(this.m_offsetFilterAlpha)).Key = @"AcpOffsetFilterAlpha";
            ((Keysight.SA.Data.INumericParameter)(this.m_offsetFilterAlpha)).RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.01);
            ((Keysight.SA.Data.INumericParameter)(this.m_offsetFilterAlpha)).StepProvider = new AcpFilterAlphaStepProvider(this.m_offsetFilterAlpha);
            ((Keysight.SA.Data.ISetting)(this.m_offsetFilterAlpha)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            // By this point alpha is shown with two fixed decimals. The knob moves it by 0.01, and
            // step keys use AcpFilterAlphaStepProvider, which receives the parameter itself. It
            // stays bounded by the 0.01 to 1 range set in InitializeComponent.
            this.SetScpiCommand(this.m_offsetFilterAlpha, "[:SENSe]:ACPower:FILTer[:RRC]:ALPHa");
            this.SetScpiCommandAlias(this.m_offsetFilterAlpha, "[:SENSe]:ACPR:FILTer[:RRC]:ALPHa");
            this.SetScpiCommandAlias(this.m_offsetFilterAlpha, "[:SENSe]:MCPower:FILTer[:RRC]:ALPHa");

            ((Keysight.SA.Data.ISetting)(this.m_noiseCorrection)).Key = @"AcpNoiseCorrection";
            ((Keysight.SA.Data.ISetting)(this.m_noiseCorrection)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            // Noise correction gets only its primary command, with no ACPR or MCPower aliases.
            this.SetScpiCommand(this.m_noiseCorrection, "[:SENSe]:ACPower:CORRection:NOISe[:AUTO]");

            // SW/SE-16979 and SW/SE-18873: m_psdUnit must either become a member variable or we must resend ':ACPower:UNIT:POWer:PSD' whenever it changes
            this.m_psdUnit = new Keysight.SA.Data.EnumParameter<PowerSpectralDensityUnit>(true, null);
            ((Keysight.SA.Data.ISetting)(this.m_psdUnit)).Key = "PSD Unit";
            ((Keysight.SA.Data.IParameter<PowerSpectralDensityUnit>)(this.m_psdUnit)).DefaultValue = PowerSpectralDensityUnit.dBm;
            ((Keysight.SA.Data.IParameter<PowerSpectralDensityUnit>)(this.m_psdUnit)).Value = ((Keysight.SA.Data.IParameter<PowerSpectralDensityUnit>)(this.m_psdUnit)).DefaultValue;
            ((Keysight.SA.Data.ISetting)(this.m_psdUnit)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            // Unlike the others, this command sits under the UNIT tree, and its key "PSD Unit"
            // contains a space. Default and current value both start at dBm.
            this.SetScpiCommand(this.m_psdUnit, ":UNIT:ACPower:POWer:PSD");

            // Built on every instrument but enabled only when supportAtten holds; it defaults to
            // BestSpeed.
            _fpowRbwMode = new Keysight.SA.Data.EnumParameter<FpowRbwMode>(true, null);
            ((Keysight.SA.Data.IDataObject)(_fpowRbwMode)).DefaultValue = FpowRbwMode.BestSpeed;
            ((Keysight.SA.Data.IDataObject)(_fpowRbwMode)).Value = ((Keysight.SA.Data.IDataObject)(_fpowRbwMode)).DefaultValue;
            ((Keysight.SA.Data.ISetting)(_fpowRbwMode)).Key = @"FpowRbwMode";
            ((Keysight.SA.Data.ISetting)(_fpowRbwMode)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            this.SetScpiCommand(this._fpowRbwMode, "[:SENSe]:ACPower:BANDwidth[:RESolution]:FPOWer:MODE");
            // Both the default enable state and the current enabled flag are cleared, so the
            // command stays registered but the parameter is disabled, also when enable states
            // return to their defaults.
            if (!supportAtten)
            {
                ((Keysight.SA.Data.IDataObject)(_fpowRbwMode)).DefaultEnableState = false;
                ((Keysight.SA.Data.IScpiFactoryObject)(_fpowRbwMode)).Enabled = false;
            }

            //IF Gain offset is applied after measurement complete.
            _fpowIfGainOffset = new Keysight.SA.Data.RelativeAmplitudeParameter();
            ((Keysight.SA.Data.IParameter<double>)(_fpowIfGainOffset)).DefaultValue = 0.0;
            ((Keysight.SA.Data.IParameter<double>)(_fpowIfGainOffset)).Value = ((Keysight.SA.Data.IParameter<double>)(_fpowIfGainOffset)).DefaultValue;
            ((Keysight.SA.Data.INumericParameter<double>)(_fpowIfGainOffset)).MinValue = -20;
            ((Keysight.SA.Data.INumericParameter<double>)(_fpowIfGainOffset)).MaxValue = 20;
            ((Keysight.SA.Data.ISetting)(_fpowIfGainOffset)).Key = @"FpowIfGainOffset";
            ((Keysight.SA.Data.IFloatingPointParameter<double>)(_fpowIfGainOffset)).Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            ((Keysight.SA.Data.IDataObject)(_fpowIfGainOffset)).FormatString = "{0:D}dB"; //Format: 20(int), -4(int)
            ((Keysight.SA.Data.IDataObject)(_fpowIfGainOffset)).DisplayName = SoftpanelResources.IFGainOffset;
            ((Keysight.SA.Data.ISetting)(_fpowIfGainOffset)).SaveRecallType = Keysight.SA.Data.SaveRecallType.SessionWithLock;
            // The offset is limited to -20 to 20 with zero decimals and shown with the dB suffix;
            // it starts at 0.
            this.SetScpiCommand(this._fpowIfGainOffset, "[:SENSe]:ACPower:IF:GAIN:FPOWer");
            // Needs both supportAtten and IoUtils.AttenIsAvailable. For example, a licensed
            // instrument without an available attenuator still has Fast Power selectable but this
            // offset disabled.
            if (!(supportAtten && IoUtils.AttenIsAvailable))
            {
                ((Keysight.SA.Data.IDataObject)(_fpowIfGainOffset)).DefaultEnableState = false;
                ((Keysight.SA.Data.IScpiFactoryObject)(_fpowIfGainOffset)).Enabled = false;
            }

            // Each case overwrites default and value of the method, limit test, filter state and
            // alpha. Modes with no case keep IBW, limit on, filter on and alpha 0.22.
            switch (measMode)
            {
                case MeasMode.SAMS:
                {
                    ConfigureDataObjectsSAMS();
                    break;
                }
                    
                // Keeps IBW, limit on, filter on, alpha 0.22.
                case MeasMode.WCDMA:
                {
                    ConfigureDataObjectsWCDMA();
                    break;
                }
                    
                case MeasMode.TDSCDMA:
                {
                    ConfigureDataObjectsTDSCDMA();
                    break;
                }
                    
                case MeasMode.WiMAXOFDMA:
                {
                    ConfigureDataObjectsWiMAXOFDMA();
                    break;
                }
                    
                // The only mode whose defaults pick a method other than IBW.
                case MeasMode.CDMA2K:
                {
                    ConfigureDataObjectsCdma2k();
                    // ConfigureDataObjectsCdma2k defaults to RBW, but on stepped hardware without
                    // the model prefix RBW was disabled above, so this resets both default and
                    // value to IBW. The check must come after that call, or RBW would overwrite
                    // it.
                    if (supportStepped && !hardwareName.ToUpper().StartsWith("M90XA"))
                    {
                        ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
                        ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;
                    }
                    break;
                }
                    
                case MeasMode.CDMA1XEVDO:
                {
                    ConfigureDataObjectsCdma1xEVDO();
                    break;
                }
                    
                case MeasMode.DigitalVideo:
                {
                    ConfigureDataObjectsDigitalVideo();
                    break;
                }
                    
                // The only mode using alpha 0.05.
                case MeasMode.DTMB:
                {
                    ConfigureDataObjectsDTMB();
                    break;
                }
                    
                case MeasMode.ISDBT:
                {
                    ConfigureDataObjectsISDBT();
                    break;
                }
                    
                case MeasMode.CMMB:
                {
                    ConfigureDataObjectsCMMB();
                    break;
                }
                    
                // The only mode using alpha 0.15.
                case MeasMode.DigitalCATV:
                {
                    ConfigureDataObjectsDigitalCATV();
                    break;
                }
                    
                // MSR shares the FDD LTE defaults.
                case MeasMode.MSR:
                case MeasMode.FDDLTEADV:
                {
                    ConfigureDataObjectsFddLte();
                    break;
                }
                    
                // NR5G shares the TDD LTE defaults.
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                {
                    ConfigureDataObjectsTddLte();
                    break;
                }

                case MeasMode.ZigBee:
                {
                    ConfigureDataObjectsZigBee();
                    break;
                }

                case MeasMode.Vma:
                {
                    ConfigureDataObjectsVma();
                    break;
                }
            }
        }

		/// <summary>
		/// Limit test and filter off, IBW, alpha 0.22. Like every per-mode method below, it writes
		/// DefaultValue and Value as a pair, so the current value equals what a reset to default
		/// restores. None of them touch the type, noise correction, PSD unit or fast-power
		/// parameters.
		/// </summary>
		private void ConfigureDataObjectsSAMS()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW with limit test and RRC filter both on, alpha 0.22.
		/// </summary>
		private void ConfigureDataObjectsWCDMA()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = true;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// RBW with limit test on and the filter off. On stepped hardware without the model prefix,
		/// the caller replaces RBW with IBW because that member is disabled there.
		/// </summary>
		private void ConfigureDataObjectsCdma2k()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.RBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.RBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW with limit test on and the filter off, alpha 0.22.
		/// </summary>
		private void ConfigureDataObjectsCdma1xEVDO()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW with both limit test and filter off.
		/// </summary>
		private void ConfigureDataObjectsWiMAXOFDMA()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// Same values as WCDMA: IBW, limit test and filter on, alpha 0.22.
		/// </summary>
		private void ConfigureDataObjectsTDSCDMA()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = true;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW with both limit test and filter off.
		/// </summary>
		private void ConfigureDataObjectsDigitalVideo()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW with limit test and filter on and alpha 0.05, within the 0.01 to 1 range.
		/// </summary>
		private void ConfigureDataObjectsDTMB()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = true;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.05;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.05;
		}

		/// <summary>
		/// IBW with both limit test and filter off.
		/// </summary>
		private void ConfigureDataObjectsISDBT()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW with limit test on and the filter off.
		/// </summary>
		private void ConfigureDataObjectsCMMB()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// IBW, limit test off, filter on, alpha 0.15.
		/// </summary>
		private void ConfigureDataObjectsDigitalCATV()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = true;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.15;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.15;
		}

		/// <summary>
		/// Used for both FDD LTE and MSR: IBW, limit test on, filter off.
		/// </summary>
		private void ConfigureDataObjectsFddLte()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}

		/// <summary>
		/// Used for both TDD LTE and NR5G; the same values as the FDD variant.
		/// </summary>
		private void ConfigureDataObjectsTddLte()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = true;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = true;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;

        }

        /// <summary>
        /// IBW with both limit test and filter off.
        /// </summary>
        private void ConfigureDataObjectsZigBee()
        {
            ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
            ((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

            ((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
            ((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

            ((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
            ((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
            ((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
            ((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
        }

        /// <summary>
        /// IBW with both limit test and filter off, alpha 0.22.
        /// </summary>
        private void ConfigureDataObjectsVma()
		{
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).DefaultValue = MeasurementMethod.IBW;
			((Keysight.SA.Data.IDataObject)(this.m_measMethod)).Value = MeasurementMethod.IBW;

			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_limitTest)).Value = false;

			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).DefaultValue = false;
			((Keysight.SA.Data.IParameter<bool>)(this.m_offsetMethod)).Value = false;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).DefaultValue = 0.22;
			((Keysight.SA.Data.IParameter<double>)(this.m_offsetFilterAlpha)).Value = 0.22;
		}
	}
}
