/*
 * Defines the Bluetooth mode settings: channel number, acquisition time, radio standard, LE PHY,
 * device power class, low/mid/high channel, geography and sweep count. The constructor creates
 * each parameter and sets its limits, default and current value. It marks each one for
 * per-measurement save/recall, binds it to a SCPI path through the base class and stores it under
 * a key from BTModeNamestrings. The nested enums supply SCPI tokens and GUI labels for the choice
 * parameters, and Constants holds the channel and frequency plan numbers.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using System.ComponentModel;
using BriroDor.Types;
using BriroDor.Instrument.Shared;
using BriroDor.LogicalLicenseInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Do not delete this comment/Dev
    /// </summary>
    [DesignerCategory("")]
    public class BtModeStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Channel plan numbers. Starting at MIN_CENTER_FREQUENCY 2.402e9 and stepping by
        /// FREQUENCY_STEP 1e6, channel 78 lands at 2.402e9 + 78 × 1e6 = 2.480e9, which equals
        /// MAX_CENTER_FREQUENCY, so MAX_CHANNEL_NUM agrees with both frequency bounds.
        /// </summary>
        [DesignerCategory("")]
        public class Constants
        {
            public const Double MIN_CENTER_FREQUENCY = 2.402e9;
            /// <summary>
            /// Sits 52 FREQUENCY_STEP increments above MIN_CENTER_FREQUENCY: (2.454e9 − 2.402e9) /
            /// 1e6 = 52.
            /// </summary>
            public const Double MIN_FRANCE_CENTER_FREQUENCY = 2.454e9;
            public const Double FREQUENCY_STEP = 1.0e6;
            /// <summary>
            /// With this step the same span holds half as many steps: (2.480e9 − 2.402e9) / 2e6 =
            /// 39.
            /// </summary>
            public const Double FREQUENCY_STEP_LE = 2.0e6;
            /// <summary>
            /// Being a Double, it is assigned directly as the channel parameter's MaxValue in the
            /// constructor.
            /// </summary>
            public const Double MAX_CHANNEL_NUM = 78;
            public const Double MAX_CENTER_FREQUENCY = 2.480e9;

            public Constants()
            {

            }
        }
        #region DataMembers
        IDoubleParameter _channelNum;
        ITimeParameter _btModeAcqTime;
        IEnumParameter _radioStd;
        IEnumParameter _devideType;
        IEnumParameter _lmhChannel;
        IEnumParameter _geographyType;
        IIntParameter _sweepNum;
        IEnumParameter _LEPhy;

        /// <summary>
        /// ScpiName gives the token used over SCPI and GuiName the label shown to the user. The
        /// explicit 0 makes Basic the first value, and later members follow in declaration order,
        /// so reordering them changes their numeric values.
        /// </summary>
        public enum RadioStd
        {
            [ScpiName("BASic")]
            [GuiName("Basic")]
            Basic = 0,

            [ScpiName("EDR")]
            [GuiName("EDR")]
            EDR,

            [ScpiName("LENergy")]
            [GuiName("Low Energy")]
            LowEnergy
        }

        /// <summary>
        /// Power classes 1 to 3 in the same attribute form; PC1 is the constructor's default and
        /// starting value.
        /// </summary>
        public enum DeviceType
        {
            [ScpiName("PC1")]
            [GuiName("Power Class 1")]
            PC1 = 0,

            [ScpiName("PC2")]
            [GuiName("Power Class 2")]
            PC2,

            [ScpiName("PC3")]
            [GuiName("Power Class 3")]
            PC3,            
        }

        /// <summary>
        /// Shortcut channel choices whose labels name channels 0, 39 and 78: the bottom, middle and
        /// top of the 0 to MAX_CHANNEL_NUM range.
        /// </summary>
        public enum LMHChannel
        {
            [ScpiName("LOW")]
            [GuiName("Low(0)")]
            Low = 0,
            [ScpiName("MID")]
            [GuiName("Mid(39)")]
            Mid,
            [ScpiName("HIGH")]
            [GuiName("High(78)")]
            High
        }

        /// <summary>
        /// Geography choices for the Geography parameter, which starts at Others.
        /// </summary>
        public enum Geography
        {
            [ScpiName("FRANce")]
            [GuiName("France")]
            France=0,

            [ScpiName("OTHers")]
            [GuiName("Others")]
            Others,

            UnitedStatesCanadaAustralia
        }
        /// <summary>
        /// LE PHY choices; the LE PHY parameter starts at LE1M.
        /// </summary>
        public enum LEPhyEnum
        {
            [ScpiName("LE1M")]
            [GuiName("LE 1M")]
            LE1M = 0,

            [ScpiName("LE2M")]
            [GuiName("LE 2M")]
            LE2M,

            [ScpiName("LECoded")]
            [GuiName("LE Coded")]
            LECoded,
        }

        #endregion

        #region CTORS
        /// <summary>
        /// Each region below follows one pattern: create the parameter, set its display data,
        /// limits and default, copy the default into Value and then bind its SCPI path.
        /// </summary>
        public BtModeStateFactory(IDataDictionary data)
            : base("BtModeParameterStateFactory")
        {
            #region Channel Number
            _channelNum = new DoubleParameter();
            _channelNum.CustomerVisible = true;
            _channelNum.DefaultValue = 0;
            _channelNum.DisplayName = "Channel";
            _channelNum.Enabled = true;
            _channelNum.Key = BTModeNamestrings.ChannelNum;
            // The 0 to 78 range matches the channel span worked out in Constants, with 0 as both
            // default and starting value.
            _channelNum.MaxValue = Constants.MAX_CHANNEL_NUM;
            _channelNum.MinValue = 0;
            _channelNum.FormatString = "{0:D}";
            _channelNum.FormattedValue = "0";
            _channelNum.SaveRecallType = SaveRecallType.SpecificMeasurement;

            _channelNum.Value = 0;
            SetScpiCommand(_channelNum, "[:SENSe]:CHANnel[:NUMBer]");
            #endregion

            #region Bt Mode Acquisition Time 
            _btModeAcqTime = new TimeParameter();
            _btModeAcqTime.Key = BTModeNamestrings.BTModeAcqTime;
            _btModeAcqTime.CustomerVisible = true;
            _btModeAcqTime.DefaultValue = 0.003; // 3 ms
            _btModeAcqTime.DisabledErrorMessage = "";
            _btModeAcqTime.DisplayName = "Acquisition time";
            _btModeAcqTime.Enabled = true;
            _btModeAcqTime.FormatString = "{0:A3}s";
            _btModeAcqTime.FormattedValue = "3.0 ms";
            // The range runs from 0.0001 to 100 seconds, that is 0.1 ms to 100 s, and contains the
            // 0.003 default. FormattedValue is preset to the text of that default.
            _btModeAcqTime.MinValue = 0.0001;
            _btModeAcqTime.MaxValue = 100;
            _btModeAcqTime.SaveRecallType = SaveRecallType.SpecificMeasurement;
            _btModeAcqTime.Value = _btModeAcqTime.DefaultValue;
            SetScpiCommand(_btModeAcqTime, "[:SENSe]:ACQuisition:TIME");
            #endregion

            #region Radio Standard
            // Built with (true, null), like the other enum parameters here; Basic is both the
            // default and the current value.
            _radioStd = new EnumParameter<RadioStd>(true, null);
            _radioStd.CustomerVisible = true;
            _radioStd.DisabledErrorMessage = "";
            _radioStd.Enabled = true;
            _radioStd.Key = BTModeNamestrings.RadioMode;
            _radioStd.DefaultValue = RadioStd.Basic;
            _radioStd.Value = RadioStd.Basic;
            _radioStd.DisplayName = "Radio Std";
            _radioStd.SaveRecallType = SaveRecallType.SpecificMeasurement;

            SetScpiCommand(_radioStd, "[:SENSe]:RADio:STANdard");
            #endregion
            
            #region LE Phy
            _LEPhy = new EnumParameter<LEPhyEnum>(true, null);
            _LEPhy.CustomerVisible = true;
            _LEPhy.DisabledErrorMessage = "";
            _LEPhy.Enabled = true;
            _LEPhy.Key = BTModeNamestrings.LEPhy;            
            _LEPhy.DefaultValue = LEPhyEnum.LE1M;
            _LEPhy.Value = _LEPhy.DefaultValue;
            _LEPhy.SaveRecallType = SaveRecallType.SpecificMeasurement;
            // LE PHY starts disabled: DefaultEnableState is false, and this assignment overrides
            // the Enabled = true set earlier in the block.
            _LEPhy.DefaultEnableState = false;
            _LEPhy.Enabled = false;
            // The SCPI path is bound only when BluetoothLowEnergyTrans is licensed. Without that
            // license the parameter is still created but has no SCPI command.
            if (BluetoothUtilities.IsLicensed(BluetoothType.BluetoothLowEnergyTrans))
                SetScpiCommand(_LEPhy, "[:SENSe]:RADio:LE:PHY");
            #endregion

            #region Device
            _devideType = new EnumParameter<DeviceType>(true, null);
            _devideType.CustomerVisible = true;
            _devideType.DisabledErrorMessage = "";
            _devideType.Enabled = true;
            _devideType.Key = BTModeNamestrings.DeviceType;
            _devideType.DefaultValue = DeviceType.PC1;
            _devideType.Value = DeviceType.PC1;            
            _devideType.DisplayName = "Device";
            _devideType.SaveRecallType = SaveRecallType.SpecificMeasurement;
            
            SetScpiCommand(_devideType, "[:SENSe]:RADio:DEVice");
            #endregion

            #region LMHChannel
            _lmhChannel = new EnumParameter<LMHChannel>(true, null);
            _lmhChannel.CustomerVisible = true;
            _lmhChannel.DisabledErrorMessage = "";
            _lmhChannel.Enabled = true;
            _lmhChannel.Key = BTModeNamestrings.LMHChannel;
            _lmhChannel.DefaultValue = BriroDor.Measurements.BtModeStateFactory.LMHChannel.Low;
            _lmhChannel.Value = BriroDor.Measurements.BtModeStateFactory.LMHChannel.Low;
            _lmhChannel.DisplayName = "LMHChannel";
            _lmhChannel.SaveRecallType = SaveRecallType.SpecificMeasurement;

            // Two SCPI paths reach the same parameter: the CHANnel form is the main command and
            // the FREQuency form is registered as its alias.
            SetScpiCommand(_lmhChannel, "[:SENSe]:CHANnel:LMH");
            SetScpiCommandAlias(_lmhChannel, "[:SENSe]:FREQuency:LMH");
            #endregion

            #region Geography
            _geographyType = new EnumParameter<Geography>(true, null);
            _geographyType.CustomerVisible = true;
            _geographyType.DisabledErrorMessage = "";
            _geographyType.Enabled = true;
            _geographyType.Key = BTModeNamestrings.Geography;
            // Others is both the default and the starting value; France is the other labeled
            // choice.
            _geographyType.DefaultValue = BriroDor.Measurements.BtModeStateFactory.Geography.Others;
            _geographyType.Value = BriroDor.Measurements.BtModeStateFactory.Geography.Others;
            _geographyType.SaveRecallType = SaveRecallType.SpecificMeasurement;

            SetScpiCommand(_geographyType, "[:SENSe]:FREQuency:GEOGraphy");
            #endregion
            #region SweepNum
            // The sweep count is an integer parameter from 1 to 10000 that starts at 10, unlike
            // the double-valued channel number.
            _sweepNum = new IntParameter();
            _sweepNum.CustomerVisible = true;
            _sweepNum.DefaultValue = 10;
            _sweepNum.DisplayName = "Sweep Num";
            _sweepNum.Enabled = true;
            _sweepNum.Key = BriroDor.Measurements.BTModeNamestrings.SweepNum;
            _sweepNum.MaxValue = 10000;
            _sweepNum.MinValue = 1;
            _sweepNum.SaveRecallType = SaveRecallType.SpecificMeasurement;
            _sweepNum.Value = 10;
            SetScpiCommand(_sweepNum, "[:SENSe]:SWEep:NUMBer");
            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Do not delete this comment/Dev
    /// </summary>
    [DesignerCategory("")]
    public class BTModeNamestrings
    {
        /// <summary>
        /// Each constant's text equals its name. Because these are const, editing a string changes
        /// the key at every place that uses the constant once that code is rebuilt.
        /// </summary>
        public const string ChannelNum = "ChannelNum";
        public const string BTModeAcqTime = "BTModeAcqTime";
        public const string RadioMode = "RadioMode";
        public const string LEPhy = "LEPhy";
        public const string DeviceType = "DeviceType";
        public const string LMHChannel = "LMHChannel";
        public const string Geography = "Geography";
        public const string SweepNum = "SweepNum";
    }   
}
