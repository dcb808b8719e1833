/*
 * Builds the power-meter state parameters for the measurement application: four 100-entry string
 * lists with a count and a selected index, the connection addresses, channel, resolution and
 * timeout settings, the meter identity strings, and two need-zero and need-cal flags. The
 * constructor runs ConfigureComponent once. That method creates each parameter, gives it a key and
 * a save/recall category, sets its default and then copies the default into Value. It binds some
 * of the parameters to SCPI commands through the inherited SetScpiCommand.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Data;


namespace BriroDor.Measurements
{
	[DesignerCategory("")]
	public class PowerMeterStateFactory : BriroDor.Application.StateFactoryBase
	{

        /// <summary>
        /// Each of the four string lists is sized to 100 entries in ConfigureComponent, the same as
        /// the upper bound of _pwrMtrCount, and every entry starts as an empty string.
        /// </summary>
        private IStringParameterArray _pwrMtrAddressList;
        private IStringParameterArray _pwrMtrManufacturerList;
        private IStringParameterArray _pwrMtrSerialNumList;
        private IStringParameterArray _pwrMtrModelList;
        /// <summary>
        /// The count ranges from 0 to 100 and the selected index from -1 to 100. The selected index
        /// is the only parameter in this class saved as AppGlobalData.
        /// </summary>
        private IIntParameter _pwrMtrCount;
        private IIntParameter _selectedPwrMtr;
        private IStringParameter _lanAddressSpecified;
        private IStringParameter _gpipAddressSpecified;
        private IStringParameter _pwrMtrAddress;
        private IEnumParameter _channel;
		private IEnumParameter _resolution;
		private ITimeParameter _timeout;
		private IStringParameter _modelNumber;
		private IStringParameter _serialNumber;
		private IStringParameter _fwVersion;
		private IStringParameter _option;
        /// <summary>
        /// Both flags use the PowerMeterSettings save/recall category rather than the per-slot
        /// category used by the connection data.
        /// </summary>
        private IBooleanParameter _pwrMtrNeedsZero;
        private IBooleanParameter _pwrMtrNeedsCal;
		

		/// <summary>
		/// Every field is assigned during construction, so the parameters exist as soon as the
		/// object is built.
		/// </summary>
		public PowerMeterStateFactory() : base("PowerMeterStateFactory")
		{
			ConfigureComponent();
		}

        /// <summary>
        /// Each block follows the same order: create, key, save/recall type, default, then Value
        /// copied from the default. The default must be set before that copy or Value would not
        /// pick it up.
        /// </summary>
        private void ConfigureComponent()
        {            
            // pmeter address list for PowerMeter Connection Configuration
            _pwrMtrAddressList = new StringParameterArray();
            _pwrMtrAddressList.Key = "PowerMeterAddressList";
            _pwrMtrAddressList.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            // Size must be set before the loop because the loop uses it as its bound. With Size at
            // 100, elements 0 through 99 each get an empty Value and DefaultValue.
            _pwrMtrAddressList.Size = 100;
            for (var i = 0; i < _pwrMtrAddressList.Size; i++)
            {
                _pwrMtrAddressList[i].Value = string.Empty;
                _pwrMtrAddressList[i].DefaultValue = string.Empty;
            }

            // pmeter manufacturer details list for PowerMeter Connection Configuration
            _pwrMtrManufacturerList = new StringParameterArray();
            _pwrMtrManufacturerList.Key = "PowerMeterManufacturerList";
            _pwrMtrManufacturerList.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            // This list uses the same 100-entry layout and clearing loop as the address list.
            _pwrMtrManufacturerList.Size = 100;
            for (var i = 0; i < _pwrMtrManufacturerList.Size; i++)
            {
                _pwrMtrManufacturerList[i].Value = string.Empty;
                _pwrMtrManufacturerList[i].DefaultValue = string.Empty;
            }

            //pmeter Serial num details list for PowerMeter Connection Configuration
            _pwrMtrSerialNumList = new StringParameterArray();
            _pwrMtrSerialNumList.Key = "PowerMeterSerialNumberList";
            _pwrMtrSerialNumList.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            // This list uses the same 100-entry layout and clearing loop as the lists above.
            _pwrMtrSerialNumList.Size = 100;
            for (var i = 0; i < _pwrMtrSerialNumList.Size; i++)
            {
                _pwrMtrSerialNumList[i].Value = string.Empty;
                _pwrMtrSerialNumList[i].DefaultValue = string.Empty;
            }

            // pmeter model num details list for PowerMeter Connection Configuration
            _pwrMtrModelList = new StringParameterArray();
            _pwrMtrModelList.Key = "PowerMeterModelList";
            _pwrMtrModelList.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            _pwrMtrModelList.Size = 100;
            for (var i = 0; i < _pwrMtrModelList.Size; i++)
            {
                _pwrMtrModelList[i].Value = string.Empty;
                _pwrMtrModelList[i].DefaultValue = string.Empty;
            }

            // pmeter connected count
            _pwrMtrCount = new IntParameter();
            _pwrMtrCount.Key = "PowerMeterCount";
            _pwrMtrCount.DefaultValue = 0;
            _pwrMtrCount.Value = 0;
            // MaxValue 100 equals the number of entries in each list.
            _pwrMtrCount.MaxValue = 100;
            _pwrMtrCount.MinValue = 0;
            _pwrMtrCount.SaveRecallType = SaveRecallTypes.AppPerSlotData;

            // selected pmeter index which is active
            _selectedPwrMtr = new IntParameter();
            _selectedPwrMtr.Key = "SelectedPowerMeterIndex";
            // The default of -1 is below every list position (0 through 99), so by default no
            // entry is selected.
            _selectedPwrMtr.DefaultValue = -1;
            _selectedPwrMtr.Value = _selectedPwrMtr.DefaultValue;
            _selectedPwrMtr.MaxValue = 100;
            _selectedPwrMtr.MinValue = -1;
            // This parameter is saved as AppGlobalData, unlike the per-slot lists and count above.
            _selectedPwrMtr.SaveRecallType = SaveRecallTypes.AppGlobalData;

            // lan address of connected pmeter
            _lanAddressSpecified = new StringParameter();
            _lanAddressSpecified.Key = "PowerMeterLanAddress";
            _lanAddressSpecified.DefaultValue = "0.0.0.0";
            _lanAddressSpecified.Value = _lanAddressSpecified.DefaultValue;
            _lanAddressSpecified.SaveRecallType = SaveRecallTypes.AppPerSlotData;

            // gpib address of connected pmeter
            _gpipAddressSpecified = new StringParameter();
            _gpipAddressSpecified.Key = "PowerMeterGpibAddress";
            _gpipAddressSpecified.DefaultValue = "13";
            _gpipAddressSpecified.Value = _gpipAddressSpecified.DefaultValue;
            _gpipAddressSpecified.SaveRecallType = SaveRecallTypes.AppPerSlotData;

            // address of connected pmeter with resource names
            _pwrMtrAddress = new StringParameter();
            // From here on, parameters are marked CustomerVisible and bound to SCPI commands. The
            // lists, count, index and the LAN and GPIB strings above have neither.
            _pwrMtrAddress.CustomerVisible = true;
            _pwrMtrAddress.Key = "PowerMeterAddress";
            _pwrMtrAddress.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            _pwrMtrAddress.DefaultValue = string.Empty;
            _pwrMtrAddress.Value = _pwrMtrAddress.DefaultValue;
            _pwrMtrAddress.TrimWhitespace = true;
            SetScpiCommand(_pwrMtrAddress, ":SYSTem:COMMunicate:PMETer:ADDRess");
	
            // default(PowerMeterChannel) is the enum value 0, and that value is also copied into
            // Value.
            _channel = new EnumParameter<PowerMeterChannel>(true, null);
	        _channel.CustomerVisible = true;
	    	_channel.DefaultValue = default(PowerMeterChannel);
	    	_channel.Value = _channel.DefaultValue;
	    	_channel.DisabledErrorMessage = "";
            _channel.Key = "PowerMeterChannel";
            _channel.SaveRecallType = SaveRecallTypes.AppPerSlotData;
	    	SetScpiCommand(_channel, ":SYSTem:COMMunicate:PMETer:CHANnel:SELect");

            // Resolution is set up in the same way as the channel, with the enum value 0 as its
            // default.
            _resolution = new EnumParameter<PowerMeterResolution>(true, null);
            _resolution.CustomerVisible = true;
            _resolution.DefaultValue = default(PowerMeterResolution);
            _resolution.Value = _resolution.DefaultValue;
            _resolution.DisabledErrorMessage = "";
            _resolution.Key = "PowerMeterResolution";
            _resolution.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            SetScpiCommand(_resolution, ":SYSTem:COMMunicate:PMETer:RESolution");

            _timeout = new TimeParameter();
            _timeout.CustomerVisible = true;
            // The default equals MinValue, so the timeout starts at the low end of its 80 to 120
            // range.
            _timeout.DefaultValue = 80.0;
            _timeout.Value = _timeout.DefaultValue;
            _timeout.MinValue = 80.0;
            _timeout.MaxValue = 120.0;
            _timeout.DisabledErrorMessage = "";
            _timeout.FormatString = "{0:A3}s";
            _timeout.FormattedValue = "100 ms";
            _timeout.Key = "PowerMeterTimeout";
            _timeout.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            // The RPG increment of 0.01 is ten times finer than the step increment of 0.1.
            _timeout.RpgProvider = new FixedProvider(.01, true);
            _timeout.StepProvider = new FixedProvider(.1, true);
            SetScpiCommand(_timeout, ":SYSTem:COMMunicate:PMETer:TCONnect:TOUT");

            _modelNumber = new StringParameter();
            _modelNumber.CustomerVisible = true;
            _modelNumber.Key = "PowerMeterModelNumber";
            _modelNumber.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            _modelNumber.DefaultValue = string.Empty;
            _modelNumber.Value = _modelNumber.DefaultValue;
            _modelNumber.TrimWhitespace = true;
            // The model, serial, firmware and option strings and the two flags below use the
            // four-argument SetScpiCommand with false and true. The address, channel, resolution
            // and timeout use the two-argument form.
            SetScpiCommand(_modelNumber, ":SYSTem:COMMunicate:PMETer:MODel", false, true);

            _serialNumber = new StringParameter();
            _serialNumber.CustomerVisible = true;
            _serialNumber.Key = "PowerMeterSerialNumber";
            _serialNumber.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            _serialNumber.DefaultValue = string.Empty;
            _serialNumber.Value = _serialNumber.DefaultValue;
            _serialNumber.TrimWhitespace = true;
            SetScpiCommand(_serialNumber, ":SYSTem:COMMunicate:PMETer:SNUMber", false, true);

            _fwVersion = new StringParameter();
            _fwVersion.CustomerVisible = true;
            _fwVersion.Key = "PowerMeterFwVersion";
            _fwVersion.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            _fwVersion.DefaultValue = string.Empty;
            _fwVersion.Value = _fwVersion.DefaultValue;
            _fwVersion.TrimWhitespace = true;
            SetScpiCommand(_fwVersion, ":SYSTem:COMMunicate:PMETer:FW:VERSion", false, true);

            _option = new StringParameter();
            _option.CustomerVisible = true;
            _option.Key = "PowerMeterOption";
            _option.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            _option.DefaultValue = string.Empty;
            _option.Value = _option.DefaultValue;
            _option.TrimWhitespace = true;
            SetScpiCommand(_option, ":SYSTem:COMMunicate:PMETer:OPTions", false, true);

            _pwrMtrNeedsZero = new BooleanParameter();
            _pwrMtrNeedsZero.CustomerVisible = true;
            _pwrMtrNeedsZero.DisabledErrorMessage = "";
            _pwrMtrNeedsZero.DisplayName = "";
            _pwrMtrNeedsZero.DefaultValue = false;
            _pwrMtrNeedsZero.Value = _pwrMtrNeedsZero.DefaultValue;
            _pwrMtrNeedsZero.WrapAround = true;
            _pwrMtrNeedsZero.Key = "PowerMeterNeedsZero";
            _pwrMtrNeedsZero.DisabledErrorMessage = "";
            // This flag is stored with the power-meter settings rather than the per-slot data.
            _pwrMtrNeedsZero.SaveRecallType = SaveRecallTypes.PowerMeterSettings;
            SetScpiCommand(_pwrMtrNeedsZero, ":CALibration:PMETer:NZERo", false, true);

            _pwrMtrNeedsCal = new BooleanParameter();
            _pwrMtrNeedsCal.CustomerVisible = true;
            _pwrMtrNeedsCal.DisabledErrorMessage = "";
            _pwrMtrNeedsCal.DisplayName = "";
            _pwrMtrNeedsCal.DefaultValue = false;
            _pwrMtrNeedsCal.Value = _pwrMtrNeedsCal.DefaultValue;
            _pwrMtrNeedsCal.WrapAround = true;
            _pwrMtrNeedsCal.Key = "PowerMeterNeedsCal";
            _pwrMtrNeedsCal.DisabledErrorMessage = "";
            _pwrMtrNeedsCal.SaveRecallType = SaveRecallTypes.PowerMeterSettings;
            // This flag is built the same way as the need-zero flag and differs only in its key
            // and SCPI command.
            SetScpiCommand(_pwrMtrNeedsCal, ":CALibration:PMETer:NCAL", false, true);

        }

	}

}
