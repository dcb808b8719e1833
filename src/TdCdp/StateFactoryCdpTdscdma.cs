/*
 * Builds the state for TD-SCDMA code domain power: the constructor creates each mode parameter
 * with its range, default and display settings, and binds the SCPI command, or alias, that sets it
 * remotely. The platform table is stored first because the info bandwidth upper limit is read from
 * it. Every parameter the constructor creates is kept in a private field of the factory, and the
 * base class is given the factory's own name.
 */
namespace BriroDor.Measurements.TdCdp
{
    using System.Collections;
	using System.ComponentModel;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Data;
	using BriroDor.InstInterfaces;
    using BriroDor.MacUtilities;
    using BriroDor.Types;
    using InternalSource;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using Keysight.SA.Hooks;



	/// <summary>
	/// <para attrib="key">key@Factory State HelpTDSCDMA CDP Button</para>
	/// </summary>
	[DesignerCategory("")]
	public class StateFactoryCdpTdscdma : StateFactoryBase
	{
		#region Constructor

		/// <param name="platform">Platform hash</param>
		/// <param name="data">DataDictionary</param>
		public StateFactoryCdpTdscdma(Hashtable platform, IDataDictionary data)
			: base("StateFactoryCdpTdscdma")
		{
		    // Must be assigned before the info bandwidth parameter below, whose maximum comes from
		    // InfoBwUtils.GetMaxInfoBW on this table.
		    _platform = platform;
		    // The subframe index runs from 0 to 11 and is saved and recalled with the mode; both
		    // value and default start at 0.
		    _analysisSubframe = new IntParameter { Key = "Analysis Subframe", MaxValue = 11, MinValue = 0, DefaultValue = 0, Value = 0, SaveRecallType = SaveRecallType.Mode, DisplayName = "Analysis Subframe"};
		    SetScpiCommand(_analysisSubframe, @"[:SENSe]:CDPower:ANALysis:SUBFrame");

		    // Lower limit is 1000 and default 1.5E6, while the upper limit comes from the platform
		    // table; a fixed accuracy of 0 is used for both the display and the entry quantizer.
		    _mInfoBw = new FrequencyParameter { Key = "InfoBw", FormatString = "{0:A5}Hz", MaxValue = InfoBwUtils.GetMaxInfoBW(_platform), MinValue = 1000, DefaultValue = 1.5E6, Value = 1.5E6, Accuracy = AccuracyFactory.Fixed(0), DisplayName = SoftpanelResources.InfoBw, EntryQuantizer = new FixedAccuracyQuantizer(0) };

		    // IF gain starts off, and its formatted value is set to match.
		    _mIfGainOnOff = new BooleanParameter
		        {
		            DisabledErrorMessage = "",
		            FormatProvider = null,
		            FormattedValue = "Off",
		            Key = "IFGain",
                    DefaultValue = false,
		            Value = false
		        };

		    // Automatic IF gain starts on, and its formatted value is set to match.
		    _mIfGainAutoMan = new BooleanParameter
		        {
		            DisabledErrorMessage = "",
		            FormatProvider = null,
		            FormattedValue = "On",
		            Key = "IFGainAuto",
                    DefaultValue = true,
		            Value = true
		        };

		    _mInternalPreamp = new BooleanParameter
		        {
		            Key = "Internal Preamp",
		            DefaultValue = false,
                    Value = false
		        };

		    // The enum starts empty; the Low and Full members are added next, and only then are
		    // the default and current value set to Full.
		    _mInternalPreampBand = new EnumParameter<PreampBand>(false)
		        {
		            Key = "Internal Preamp Band"
		        };
		    _mInternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
		    _mInternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
		    _mInternalPreampBand.DefaultValue = PreampBand.Full;
		    _mInternalPreampBand.Value = PreampBand.Full;

            // Result length counts subframes from 1 to 12 and is saved and recalled with the mode.
            _resultInterval = new IntParameter
                {
                    Key = "Result Length",
                    MaxValue = 12,
                    MinValue = 1,
                    DefaultValue = 1,
                    Value = 1,
                    SaveRecallType = SaveRecallType.Mode,
                    DisplayName = "Result Length",
                    FormattedValueSuffix = "subframes",
                };
			SetScpiCommand( _resultInterval, @"[:SENSe]:CDPower:RINTerval");
            // The same parameter also answers to CINTerval, so either command reaches it.
            SetScpiCommandAlias(_resultInterval, @"[:SENSe]:CDPower:CINTerval");

            // Spread code length runs from 1 to 16 and defaults to 16; it uses its own RPG and
            // step providers instead of a constant step.
            _spreadCodeLength = new IntParameter
            {
                Key = "Cdp Spread Code Len",
                MaxValue = 16,
                MinValue = 1,
                DefaultValue = 16,
                Value = 16,
                RpgProvider = new SpreadCodeLengthRpgProvider(),
                StepProvider = new SpreadCodeLengthStepProvider(),
                SaveRecallType = SaveRecallType.Mode,
                DisplayName = "Spread Code Length"
            };
            SetScpiCommand( _spreadCodeLength, @"[:SENSe]:CDPower:SCLength");

            // Code channel runs from 0 to 15; the RPG provider steps by 1 and the step provider
            // steps by 2.
            _codeChannel = new IntParameter
            {
                Key = "Cdp Code Channel",
                MaxValue =15,
                MinValue = 0,
                DefaultValue = 0,
                Value = 0,
                RpgProvider = new ConstantStepProvider(1),
                StepProvider = new ConstantStepProvider(2),
                SaveRecallType = SaveRecallType.Mode,
                DisplayName = "Code Channel"
            };
		    SetScpiCommand( _codeChannel, @"[:SENSe]:CDPower:CDCHannel");

            // ADC dither starts enabled and has no SCPI binding here.
            _adcDitherState = new BooleanParameter
                {
                    Key = "TD Cdp AdcDitherState",
                    DefaultValue = true,
                    Value = true
                };
        }

		#endregion

		#region Data Members

		private IIntParameter _analysisSubframe;
        private readonly IFrequencyParameter _mInfoBw;
        private IBooleanParameter _mIfGainOnOff;
        private IBooleanParameter _mIfGainAutoMan;
	    private IBooleanParameter _mInternalPreamp;
        private IEnumParameter _mInternalPreampBand;
        private IIntParameter _resultInterval;
        private IIntParameter _spreadCodeLength;
        private IIntParameter _codeChannel;
        private IBooleanParameter _adcDitherState;

        /// <summary>
        /// Platform table kept from the constructor, where it sets the info bandwidth limit.
        /// </summary>
        private Hashtable _platform;
	    #endregion
	}
}
