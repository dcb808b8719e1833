/*
 * Builds the IF-path settings for the spectrum measurement as parameter objects: IF and
 * channel-filter bandwidths, filter shape, alpha and ratio, IF gain, flatness and pre-ADC and
 * anti-alias filter settings. The constructor reads limits and a bandwidth table from the
 * ActiveIFDatabase held in the data dictionary. It decides enablement and stepping once, from
 * flags in that dictionary, and then binds every parameter to SCPI commands under
 * "[:SENSe]:SPECtrum". Construction order matters: the channel-filter bandwidth copies the IF
 * bandwidth's limits and value, and the SCPI setup must run after all fields exist.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.IO;
using System.Xml.Serialization;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        #region ** Member data

        /// <summary>
        /// Each parameter field is created and configured once, in the constructor, and every one
        /// is saved and recalled as GraphAttributes.
        /// </summary>
        private IBooleanParameter _IFFlatnessOnOff;
        private IBooleanParameter _ExtendIfFlatness;
        private IFrequencyParameter _IFBw;
        private IBooleanParameter _IFBwAutoMan;
        private IFrequencyParameter _ChannelFilterBw;
        private IBooleanParameter _ChannelFilterBwAuto;
        private IDoubleParameter _ChannelFilterBwRatio;
        private IEnumParameter _IFGainState;
        private IBooleanParameter _IFGainHW;
        private IBooleanParameter _IFGainAuto;
        private IRelativeAmplitudeParameter _IFGainOffset;
        private IEnumParameter _IFFilterShape;
        private IEnumParameter _IFFilterShapeBwcc;
        private IFrequencyParameter _PreAdcFilterBw;
        private IBooleanParameter _PreAdcFilterOnOff;
        private IEnumParameter _AnalogFilterBwccState;
        private IBooleanParameter _AnalogFilterBwccAuto;
        private IDoubleParameter _FilterAlpha;

        /// <summary>
        /// A static value shared by all instances, used as the ticks per knob revolution for the IF
        /// bandwidth, channel-filter bandwidth and channel-filter ratio.
        /// </summary>
        private static int _RpgRate = 24;

        // pull constants from IF Path Controls - NACore object
        // (don't set these constants - just used to pull display data, all changes should be made through the appropriate relationship)
        private Utils.ActiveIFDatabase _ActiveIFDB;

        #endregion

        #region ** Constructor

        /// <summary>
        /// The dictionary must hold an "ActiveIFDB" entry. The constructor reads that database's
        /// PDB table and current path directly, so it has to be available before anything else
        /// runs.
        /// </summary>
        public StateFactoryIF(IDataDictionary data)
            : base("StateFactoryIF")
        {
            // The database is fetched first because the BBIQ table extension and the IF bandwidth
            // maximum both read it.
            _ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            // Expand the flattop table for BBIQ

            double[] bbiqRbwTable = InfoBwUtils.ExtendSequenceForBBIQ((double[])_ActiveIFDB.PDB["RbwFlattopTable"], _ActiveIFDB,
                                                                      _ActiveIFDB.PDB,
                CommonPPDSequence.sixPPD,
                true);

            // One provider wraps the extended table. When the arbitrary sample rate is off, it
            // serves as step provider, knob provider and entry quantizer, so stepped, knob-turned
            // and typed values all come from the same table.
            ExplicitSequenceProviderNH b = new ExplicitSequenceProviderNH(new ExplicitSequenceNH(bbiqRbwTable));

            // Pre-FFT IF Bw
            // Spectrum uses the pre-FFT BW as the IF BW
            this._IFBw = new FrequencyParameter();
            this._IFBw.Key = "SPEC_Pre-FFT BW";
            this._IFBw.DisplayName = "Digital IF BW";
            this._IFBw.FormatString = "{0:A5}Hz";
            this._IFBw.FormattedValue = "1.0000 MHz";

            this._IFBw.MinValue = 10; // For SCPI chars/limit tests
            // The two limits come from different sources: the maximum from the active IF database,
            // the minimum from the data dictionary. The second MinValue assignment replaces the 10
            // set just above.
            this._IFBw.MaxValue = InfoBwUtils.GetMaxInfoBW(_ActiveIFDB);
            this._IFBw.MinValue = InfoBwUtils.GetMinInfoBW(data);

            // Without an arbitrary sample rate, values follow the BBIQ table. With one, generic
            // six-per-decade steps and 24-per-decade knob steps are used, and this branch assigns
            // no entry quantizer.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
            {
                // choose the bandwidth values equal to a ppd sequence within this range
                this._IFBw.StepProvider = b;
                this._IFBw.RpgProvider = b;
                this._IFBw.EntryQuantizer = b;
            }
            else
            {
                // choose the bandwidth values equal to a ppd sequence within this range
                this._IFBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                this._IFBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            }
            // The default IF bandwidth is 8e6, or 1.85e9 when IoUtils.IsIfioAsRfio is true. The
            // factor of 1 leaves that value unchanged.
            double prefftWideMin = 8e6;
            if (IoUtils.IsIfioAsRfio == true)
                prefftWideMin = 1.85e9;

            this._IFBw.Value = 1 * prefftWideMin;
            // The default is copied from whichever value was chosen above, so a preset returns to
            // the bandwidth selected at construction.
            this._IFBw.DefaultValue = this._IFBw.Value;
            this._IFBw.RpgTicksPerRevolution = _RpgRate;
            this._IFBw.SaveRecallType = SaveRecallType.GraphAttributes;

            // Pre-FFT IF Auto/Man
            this._IFBwAutoMan = new BooleanParameter();
            this._IFBwAutoMan.Key = "SPEC_IFBWAutoMan";
            this._IFBwAutoMan.DefaultValue = true;
            this._IFBwAutoMan.Value = this._IFBwAutoMan.DefaultValue;
            this._IFBwAutoMan.SaveRecallType = SaveRecallType.GraphAttributes;

            // IF Gain State
            this._IFGainState = new EnumParameter<AutoIfGainState>(true, null);
            this._IFGainState.Key = "SPEC_IFGainState";
            this._IFGainState.DefaultValue = AutoIfGainState.Low;
            // DefaultValue is cast back to the enum type so that Value gets a typed member, here
            // Low.
            this._IFGainState.Value = (AutoIfGainState)_IFGainState.DefaultValue;
            this._IFGainState.SaveRecallType = SaveRecallType.GraphAttributes;

            // IF Gain Auto
            this._IFGainAuto = new BooleanParameter();
            // This key, like "IFGainOffset" and "FilterAlpha", has no "SPEC_" prefix. Keep it
            // exactly as written if other code looks it up.
            this._IFGainAuto.Key = "IFGainAuto";
            this._IFGainAuto.DefaultValue = true;
            this._IFGainAuto.Value = this._IFGainAuto.DefaultValue;
            this._IFGainAuto.SaveRecallType = SaveRecallType.GraphAttributes;

            // IF Gain Uses Hardware
            this._IFGainHW = new BooleanParameter();
            this._IFGainHW.Key = "SPEC_IFGainHW";
            this._IFGainHW.DefaultValue = false;
            this._IFGainHW.Value = this._IFGainHW.DefaultValue;
            this._IFGainHW.SaveRecallType = SaveRecallType.GraphAttributes;

            // Channel Filter shape
            this._IFFilterShape = new EnumParameter<ChannelFilterType>(true, null);
            this._IFFilterShape.Key = "SPEC_IFFilterShape";
            this._IFFilterShape.DisplayName = "Filter Shape";
            this._IFFilterShape.DefaultValue = ChannelFilterType.Flat;
            this._IFFilterShape.Value = (ChannelFilterType)_IFFilterShape.DefaultValue;
            this._IFFilterShape.SaveRecallType = SaveRecallType.GraphAttributes;

            // initialize members and define enabled, disabled states
            EnumMemberInfo[] enumMemberArray = _IFFilterShape.Members.GetEnumMemberInfo();
            // Member enablement is worked out once, here, from the data dictionary; later changes
            // to those flags are not re-evaluated by this class.
            foreach (EnumMemberInfo enumMember in enumMemberArray)
            {
                // With no channel filter active, every shape except Flat and None is disabled and
                // carries the 10/25 MHz IF path message. For example, Flat remains selectable
                // while any other shape is rejected.
                if (!IFPathStateHelpers.IsChannelFilterActive(data))
                {
                    if ((ChannelFilterType)enumMember.EnumValue != ChannelFilterType.Flat
                        && (ChannelFilterType)enumMember.EnumValue != ChannelFilterType.None)
                    {
                        enumMember.Enabled = false;
                        enumMember.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
                    }
                }
                else if (IFPathStateHelpers.IsWBDIFAvailable(data)) 
                {
                    // On the 510 MHz wideband or 1 GHz auxiliary path, shapes other than Flat
                    // receive the "above 255 MHz" message, but this branch sets only the message,
                    // not Enabled. If a channel filter is active and no wideband IF is present,
                    // members are left untouched.
                    if (IFPathStateHelpers.IsWBDIF510MHz(data) ||
                        IFPathStateHelpers.IsAuxWbDIF1GHz(data))
                    {
                        if ((ChannelFilterType)enumMember.EnumValue != ChannelFilterType.Flat)
                        {
                            enumMember.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableAbove255MHz();
                        }
                    }
                }
            }

            // Channel Filter BwccShape
            this._IFFilterShapeBwcc = new EnumParameter<ChannelFilterTypeBwcc>(true, null);
            this._IFFilterShapeBwcc.Key = "SPEC_IFFilterShapeBwcc";
            this._IFFilterShapeBwcc.DisplayName = "Filter Shape";
            // The BWCC shape is a separate enum parameter with its own default. It is bound to
            // SCPI only when BWCC SCPI is enabled.
            this._IFFilterShapeBwcc.DefaultValue = ChannelFilterTypeBwcc._640MHzSharpCutoffAbove255MHz;
            this._IFFilterShapeBwcc.Value = (ChannelFilterTypeBwcc)_IFFilterShapeBwcc.DefaultValue;
            this._IFFilterShapeBwcc.SaveRecallType = SaveRecallType.GraphAttributes;

            // Channel Filter type: Gaussian or Flat (ANDing with IFFilterShape)
            this._IFFlatnessOnOff = new BooleanParameter();
            this._IFFlatnessOnOff.Key = "SPEC_IFFlatnessOnOff";
            this._IFFlatnessOnOff.DefaultValue = true;
            this._IFFlatnessOnOff.Value = this._IFFlatnessOnOff.DefaultValue;
            this._IFFlatnessOnOff.SaveRecallType = SaveRecallType.GraphAttributes;

            // Extended flatness defaults to off, and its command sits under a diagnostic path
            // rather than the measurement node.
            this._ExtendIfFlatness = new BooleanParameter();
            this._ExtendIfFlatness.Key = "SPEC_ExtendIfFlatness";
            this._ExtendIfFlatness.DefaultValue = false;
            this._ExtendIfFlatness.Value = this._ExtendIfFlatness.DefaultValue;
            this._ExtendIfFlatness.SaveRecallType = SaveRecallType.GraphAttributes;

            // ADC Filter BW
            this._PreAdcFilterBw = new FrequencyParameter();
            this._PreAdcFilterBw.Key = "SPEC_PreAdcFilterBw";
            this._PreAdcFilterBw.FormatString = "{0:A4}Hz";
            this._PreAdcFilterBw.FormattedValue = "1.875 MHz";
            // The cast from the database entry is an unboxing conversion, so "MaxIFBw" must be
            // stored as a boxed double or it throws InvalidCastException. The default equals this
            // maximum, while the minimum is fixed at 2500.
            this._PreAdcFilterBw.MaxValue = (double)this._ActiveIFDB.CurrentPath["MaxIFBw"];
            this._PreAdcFilterBw.MinValue = 2500;
            this._PreAdcFilterBw.DefaultValue = this._PreAdcFilterBw.MaxValue;
            this._PreAdcFilterBw.Value = this._PreAdcFilterBw.DefaultValue;
            this._PreAdcFilterBw.SaveRecallType = SaveRecallType.GraphAttributes;

            // ADC Filter OnOff
            this._PreAdcFilterOnOff = new BooleanParameter();
            this._PreAdcFilterOnOff.Key = "SPEC_PreAdcFilterState";
            this._PreAdcFilterOnOff.DefaultValue = true;
            // Value is assigned the literal true, which matches the default on the line above.
            this._PreAdcFilterOnOff.Value = true;
            this._PreAdcFilterOnOff.SaveRecallType = SaveRecallType.GraphAttributes;

            // AntiAlias Filter - 80MHz or 160MHz filter
            this._AnalogFilterBwccState = new EnumParameter<AnalogFilterBwcc>(true, null);
            this._AnalogFilterBwccState.Key = "SPEC_AnalogFilterBwccState";
            this._AnalogFilterBwccState.DisplayName = "AntiAlias Filter";
            // The anti-alias filter defaults to F80, and its auto flag below defaults to true.
            this._AnalogFilterBwccState.DefaultValue = AnalogFilterBwcc.F80;
            this._AnalogFilterBwccState.Value = (AnalogFilterBwcc)_AnalogFilterBwccState.DefaultValue;
            this._AnalogFilterBwccState.SaveRecallType = SaveRecallType.GraphAttributes;

            // AntiAlias Filter Auto
            this._AnalogFilterBwccAuto = new BooleanParameter();
            this._AnalogFilterBwccAuto.Key = "SPEC_AnalogFilterBwccAuto";
            this._AnalogFilterBwccAuto.DefaultValue = true;
            this._AnalogFilterBwccAuto.Value = this._AnalogFilterBwccAuto.DefaultValue;
            this._AnalogFilterBwccAuto.SaveRecallType = SaveRecallType.GraphAttributes;
            
            // Channel Filter BW
            this._ChannelFilterBw = new FrequencyParameter();
            this._ChannelFilterBw.Key = "SPEC_ChannelFilterBw";
            this._ChannelFilterBw.DisplayName = "Filter BW";
            this._ChannelFilterBw.FormatString = "{0:A5}Hz";
            this._ChannelFilterBw.FormattedValue = "1.0000 MHz";
            // The limits and value are copied from the IF bandwidth, so this block must come after
            // that one. In the non-arbitrary case with IsIfioAsRfio false, both start at 8e6.
            // Changes made later to the IF bandwidth are not copied again.
            this._ChannelFilterBw.MaxValue = this._IFBw.MaxValue;
            this._ChannelFilterBw.MinValue = this._IFBw.MinValue;
            // The chained assignment sets DefaultValue first and then Value to the same number.
            this._ChannelFilterBw.Value = this._ChannelFilterBw.DefaultValue = this._IFBw.Value;

            // Unlike the IF bandwidth's table path, this bandwidth always uses generic per-decade
            // steps and has no entry quantizer.
            this._ChannelFilterBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            this._ChannelFilterBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            this._ChannelFilterBw.RpgTicksPerRevolution = _RpgRate;
            // The bandwidth and its auto flag share the flattop message shown when they are
            // disabled.
            this._ChannelFilterBw.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithFlattop();
            this._ChannelFilterBw.SaveRecallType = SaveRecallType.GraphAttributes;

            // Channel Filter BW Auto
            this._ChannelFilterBwAuto = new BooleanParameter();
            this._ChannelFilterBwAuto.Key = "SPEC_ChannelFilterBwAuto";
            this._ChannelFilterBwAuto.DefaultValue = true;
            this._ChannelFilterBwAuto.Value = this._ChannelFilterBwAuto.DefaultValue;
            this._ChannelFilterBwAuto.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithFlattop();
            this._ChannelFilterBwAuto.SaveRecallType = SaveRecallType.GraphAttributes;

            // Channel Filter BW Ratio
            this._ChannelFilterBwRatio = new DoubleParameter();
            this._ChannelFilterBwRatio.Key = "SPEC_ChannelFilterBwRatio";
            this._ChannelFilterBwRatio.DisplayName = "Filter BW Ratio";
            // The ratio ranges from 0.01 to 1.0, is kept to two decimals and defaults to 0.8.
            this._ChannelFilterBwRatio.MaxValue = 1.0;
            this._ChannelFilterBwRatio.MinValue = 0.01;
            this._ChannelFilterBwRatio.Accuracy = AccuracyFactory.Fixed(2);
            this._ChannelFilterBwRatio.Value = this._ChannelFilterBwRatio.DefaultValue = 0.8;

            this._ChannelFilterBwRatio.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            this._ChannelFilterBwRatio.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            this._ChannelFilterBwRatio.RpgTicksPerRevolution = _RpgRate;
            this._ChannelFilterBwRatio.SaveRecallType = SaveRecallType.GraphAttributes;
            
            // Channel Filter Alpha
            this._FilterAlpha = new DoubleParameter();
            // Alpha ranges from 0.01 to 1.0 and defaults to 0.2. The step key moves it by 0.1 and
            // the knob by 0.01, so one step up from 0.2 gives 0.3.
            this._FilterAlpha.Key = "FilterAlpha";
            this._FilterAlpha.FormatString = "{0:F2}";
            this._FilterAlpha.DisplayName = "Filter Alpha";
            this._FilterAlpha.MaxValue = 1.0;
            this._FilterAlpha.MinValue = 0.01;
            this._FilterAlpha.Value = this._FilterAlpha.DefaultValue = 0.2;
            this._FilterAlpha.Accuracy = AccuracyFactory.Fixed(2);

            this._FilterAlpha.StepProvider = StepFactory.Fixed(0.1);
            this._FilterAlpha.RpgProvider = StepFactory.Fixed(.01);

            this._FilterAlpha.SaveRecallType = SaveRecallType.GraphAttributes;
            this._FilterAlpha.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();

            // IF Gain Offset
            this._IFGainOffset = new RelativeAmplitudeParameter();
            this._IFGainOffset.Key = "IFGainOffset";
            this._IFGainOffset.FormatString = "{0:D}dB";
            this._IFGainOffset.DisplayName = "IF Gain Offset";
            this._IFGainOffset.Accuracy = AccuracyFactory.Fixed(0);

            // Entry, step and knob each get a separate LinearSequenceProvider instance built with
            // the same argument.
            this._IFGainOffset.EntryQuantizer = new LinearSequenceProvider(2);
            this._IFGainOffset.StepProvider = new LinearSequenceProvider(2);
            this._IFGainOffset.RpgProvider = new LinearSequenceProvider(2);

            // The offset ranges from -6 to 6 dB, defaults to 0 and is kept to whole units.
            this._IFGainOffset.MaxValue = 6;
            this._IFGainOffset.MinValue = -6;

            this._IFGainOffset.Value = this._IFGainOffset.DefaultValue = 0;
            this._IFGainOffset.SaveRecallType = SaveRecallType.GraphAttributes;
            // Enablement is fixed at construction from the data dictionary. Whether the SCPI
            // commands exist is decided separately, by IoUtils.IFGainIsAvailable in
            // SetupScpiCommand.
            this._IFGainOffset.Enabled = IFPathStateHelpers.IsIFGainOffsetActive(data);

            this._IFGainOffset.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();

            // Set up the SCPI string
            this.SetupScpiCommand("[:SENSe]:SPECtrum", data);
        }

        #endregion

        #region ** Member functions
        /// <summary>
        /// Each parameter gets one primary command via SetScpiCommand, followed by any aliases,
        /// with the same two flags every time. For example, with node "[:SENSe]:SPECtrum", the IF
        /// bandwidth's primary command is "[:SENSe]:SPECtrum:DIF:BANDwidth". The method is
        /// protected, so a derived class can call it with another node.
        /// </summary>
        protected void SetupScpiCommand(string node, IDataDictionary data)
        {
            // IF Bandwidth
            this.SetScpiCommand(this._IFBw, node + ":DIF:BANDwidth", true, true);
            // The four aliases cover the BANDwidth and BWIDth spellings with IF and PFFT, and all
            // of them map to the same IF bandwidth parameter.
            this.SetScpiCommandAlias(this._IFBw, node + ":BANDwidth:IF[:SIZE]", true, true);
            this.SetScpiCommandAlias(this._IFBw, node + ":BWIDth:IF[:SIZE]", true, true);
            this.SetScpiCommandAlias(this._IFBw, node + ":BANDwidth:PFFT[:SIZE]", true, true);
            this.SetScpiCommandAlias(this._IFBw, node + ":BWIDth:PFFT[:SIZE]", true, true);
            // IF Auto/Man
            this.SetScpiCommand(this._IFBwAutoMan, node + ":DIF:BANDwidth:AUTO", true, true);
            this.SetScpiCommandAlias(this._IFBwAutoMan, node + ":BANDwidth:IF:AUTO", true, true);
            this.SetScpiCommandAlias(this._IFBwAutoMan, node + ":BWIDth:IF:AUTO", true, true);
            this.SetScpiCommandAlias(this._IFBwAutoMan, node + ":BANDwidth:PFFT:AUTO", true, true);
            this.SetScpiCommandAlias(this._IFBwAutoMan, node + ":BWIDth:PFFT:AUTO", true, true);
            // Channel Filter BW
            this.SetScpiCommand(this._ChannelFilterBw, node + ":DIF:FILTer:BANDwidth", true, true);
            // Channel Filter BW Auto
            this.SetScpiCommand(this._ChannelFilterBwAuto, node + ":DIF:FILTer:BANDwidth:AUTO", true, true);
            // Channel Filter BW Ratio
            if (ScpiUtil.IsScpiBwccEnabled(data))
            {
                // The ratio command and its alias exist only when BWCC SCPI is enabled. The BWCC
                // shape below is gated by the same check.
                this.SetScpiCommand(this._ChannelFilterBwRatio, node + ":WBIF:FILTer:BANDwidth", true, true);
                this.SetScpiCommandAlias(this._ChannelFilterBwRatio, node + ":WBIF:FILTer:BWIDth", true, true);
            }
            // Channel Filter Shape
            this.SetScpiCommand(this._IFFilterShape, node + ":DIF:FILTer:TYPE", true, true);
            this.SetScpiCommandAlias(this._IFFilterShape, node + ":BANDwidth:IF:SHAPe", true, true);
            this.SetScpiCommandAlias(this._IFFilterShape, node + ":BWIDth:IF:SHAPe", true, true);
            this.SetScpiCommandAlias(this._IFFilterShape, node + ":BANDwidth:PFFT:TYPE", true, true);
            this.SetScpiCommandAlias(this._IFFilterShape, node + ":BWIDth:PFFT:TYPE", true, true);
            // BWCC Filter type Bwcc
            if (ScpiUtil.IsScpiBwccEnabled(data))
            {
                this.SetScpiCommand(this._IFFilterShapeBwcc, node + ":WBIF:FILTer[:TYPE]", true, true);
            }
            // BWCC Alpha
            this.SetScpiCommand(this._FilterAlpha, node + ":DIF:FILTer:ALPHa", true, true);
            // Alpha answers both under DIF and under WBIF, because both paths map to one
            // parameter.
            this.SetScpiCommandAlias(this._FilterAlpha, node + ":WBIF:FILTer:ALPHa", true, true);
            // BWCC Flatness On/Off
            this.SetScpiCommand(this._IFFlatnessOnOff, node + ":IF:FLATness", true, true);
            this.SetScpiCommandAlias(this._IFFlatnessOnOff, node + ":BANDwidth:IF:FLATness", true, true);
            this.SetScpiCommandAlias(this._IFFlatnessOnOff, node + ":BWIDth:IF:FLATness", true, true);
            this.SetScpiCommandAlias(this._IFFlatnessOnOff, node + ":WBIF:FLATness", true, true);
            // Analog Filter On/Off
            this.SetScpiCommand(this._PreAdcFilterOnOff, node + ":BANDwidth:PADC", true, true);
            this.SetScpiCommandAlias(this._PreAdcFilterOnOff, node + ":BWIDth:PADC", true, true);
            // BWCC State
            this.SetScpiCommand(this._AnalogFilterBwccState, node + ":AFILter", true, true);
            // BWCC Auto
            this.SetScpiCommand(this._AnalogFilterBwccAuto, node + ":AFILter:AUTO", true, true);
            // IF Gain Enabled
            if (IoUtils.IFGainIsAvailable)
            {
                // The gain state, auto and offset commands are registered only when
                // IoUtils.IFGainIsAvailable is true.
                this.SetScpiCommand(this._IFGainState, node + ":IF:GAIN[:STATe]", true, true);
                this.SetScpiCommand(this._IFGainAuto, node + ":IF:GAIN:AUTO[:STATe]", true, true);
                this.SetScpiCommand(this._IFGainOffset, node + ":IF:GAIN:OFFSet", true, true);
            }
            // IF Flatness Extended
            this.SetScpiCommand(this._ExtendIfFlatness, ":DIAGnostic:SPECtrum:EXTend:IF", true, true);
        }
        #endregion
    }
}
