using System;
using System.Globalization;

using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;

using BriroDor.InstInterfaces;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Common.Proc; // MessageService

namespace BriroDor.Measurements
{
	/// <summary>
	/// Device object for manipulating a Power Meter.
	/// </summary>
	public class PowerMeter : DeviceBase, IPowerMeter
	{
        #region Constructor
        /// <summary>
        /// The device I/O channel is supplied by the base class constructor. SetTimeout skips the
        /// timeout when the channel is null.
        /// </summary>
        public PowerMeter():base()
        {
        }

        public PowerMeter(DirectIO directIo):base(directIo)
        {
        }
		#endregion

        #region fields
        /// <summary>
        /// Power meter's read/write channel
        /// </summary>
        private IEnumParameter<PowerMeterChannel> _channel;
        
        /// <summary>
        /// Power meter resolution
        /// </summary>
        private IEnumParameter<PowerMeterResolution> _resolution;

        /// <summary>
        /// Power meter timeout
        /// </summary>
        private TimeParameter _timeout;

        /// <summary>
        /// Power meter's factory configured reference cal factor
        /// </summary>
        private DoubleParameter _refCalFactor;

        /// <summary>
        /// Cal factor the power meter will use to convert real-world 
        /// power readings to the power level detected by the power sensor.
        /// </summary>
        private DoubleParameter _activeCalFactor;

        /// <summary>
        /// The selected power meter's Model Number.
        /// This will be a parsed part of the string returned from the power meter's
        /// standard IDN? command.
        /// </summary>
        private StringParameter _selectedPwrMeterModelNumber;

        /// <summary>
        /// The selected power meter's Serial Number.
        /// This will be a parsed part of the string returned from the power meter's
        /// standard IDN? command.
        /// </summary>    
        private StringParameter _selectedPwrMeterSerialNumber;

        /// <summary>
        /// The selected power meter's Firmware Version.
        /// This will be received from the power meter's standard IDN? command.
        /// The third element's parameter value of the returned power meter's
        /// string value of parameter IDN? will be parsed to set it to the parameter. 
        /// </summary>
        private StringParameter _selectedPwrMeterFwVersion;

        /// <summary>
        /// The selected power meter's option.
        /// </summary>
        private StringParameter _selectedPwrMeterOption;

        /// <summary>
        /// Parameter indicate whether the selected power meter needs zero
        /// when power meter shows "uncalibrated sensor - zero and calibrate".
        /// </summary>
        private BooleanParameter _pwrMeterNeedsZero;

        /// <summary>
        /// Parameter indicates whether the selected power meter needs calibration
        /// when power meter shows "uncalibrated sensor - zero and calibrate" or 
        /// "uncalibrated sensor - calibrate" or "uncalibrated sensor - zero and calibrate"
        /// </summary>
        private BooleanParameter _pwrMeterNeedsCal;
        #endregion

        #region override Methods
        protected override void InitParam(IDataDictionary dic)
        {
            //get the ref to the power meter parameters
            _channel = dic.SafeGet<IEnumParameter<PowerMeterChannel>>("PowerMeterChannel");
            // The timeout parameter holds seconds. SetTimeout multiplies it by 1000 for the I/O
            // timeout in milliseconds.
            _resolution = dic.SafeGet<IEnumParameter<PowerMeterResolution>>("PowerMeterResolution");
            _timeout = dic.SafeGet<TimeParameter>("PowerMeterTimeout");
            _refCalFactor = dic.SafeGet<DoubleParameter>("PowerSensorRefCf");
            _activeCalFactor = dic.SafeGet<DoubleParameter>("PowerSensorActiveCf");
            // These hold the details of the connected meter. They are separate from the indexed
            // list entries set in InitIndexedParams and are copied from them after an IDN query.
            _selectedPwrMeterModelNumber = dic.SafeGet<StringParameter>("PowerMeterModelNumber");
            _selectedPwrMeterSerialNumber = dic.SafeGet<StringParameter>("PowerMeterSerialNumber");
            _selectedPwrMeterFwVersion = dic.SafeGet<StringParameter>("PowerMeterFwVersion");
            _selectedPwrMeterOption = dic.SafeGet<StringParameter>("PowerMeterOption");
            // The two need flags are written only by ParseError, and only when the meter reports
            // error -230 or -231.
            _pwrMeterNeedsZero = dic.SafeGet<BooleanParameter>("PowerMeterNeedsZero");
            _pwrMeterNeedsCal = dic.SafeGet<BooleanParameter>("PowerMeterNeedsCal");
        }

        /// <summary>
        /// The index selects one row of the parallel device lists, so all four arrays must be at
        /// least index + 1 long.
        /// </summary>
        public override void InitIndexedParams(BriroDor.InstInterfaces.IDataDictionary dic, int index)
        {
            _manufacturer = dic.SafeGet<StringParameterArray>("PowerMeterManufacturerList")[index];
            _model = dic.SafeGet<StringParameterArray>("PowerMeterModelList")[index];
            _serialNumber = dic.SafeGet<StringParameterArray>("PowerMeterSerialNumberList")[index];
            _address = dic.SafeGet<StringParameterArray>("PowerMeterAddressList")[index];
        }

        protected override string GetConnectingToDeviceMsg()
        {
            return ApplicationResourceHelper.GetMessage(CommonResources.connecting_to_power_meter);
        }

        protected override string GetDeviceNotRespondingMsg()
        {
            return ApplicationResourceHelper.GetMessage(CommonResources.pwr_mtr_not_responding);
        }

        public override void Connect()
        {
            // The timeout is applied after the base connect, because the I/O channel may only
            // exist once the connection is made.
            base.Connect();
            SetTimeout();
        }

        protected  override void UpdateDeviceInfoFromIdn(string idn)
        {
            // The base call fills _model and _serialNumber, which are then copied to the
            // selected-meter fields, so it must run first.
            base.UpdateDeviceInfoFromIdn(idn);
            //Update the three additional lines of info for the connected PM.
            _selectedPwrMeterModelNumber.Value = _model.Value;
            _selectedPwrMeterSerialNumber.Value = _serialNumber.Value;
            // The firmware version is the fourth comma-separated field of the IDN reply. For
            // example, "Vendor,Model,SN,A1.02" yields "A1.02". A reply with fewer than four fields
            // throws here.
            string[] strings = idn.Split(',');
            _selectedPwrMeterFwVersion.Value = strings[3].Trim(); 
        }

        public override void UpdateIdnInfo()
        {
            base.UpdateIdnInfo();
            // The option query runs after the base IDN update. If it fails, only a warning is
            // posted and the rest of the identity information is kept.
            try
            {
                // update option information
                WriteCommond("*OPT?");
                _selectedPwrMeterOption.Value = Read();
            }
            catch (VisaException)
            {
                // post a warning
                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                    _deviceNotRespondingMsg);
            }
        }
        
        /// <summary>
        /// Do power meter's zero action.
        /// </summary>
        /// <returns>Return 1 if failed, otherwise return 0.</returns>
        public int Zero()
        {
            // 0 is returned on a passing path and also after a lost connection, because the I/O
            // exception handler does not change ret.
            int ret = 0;
            try
            {
                //clear status registry
                ClearStatus();
                //set resolution
                SetResolution();
                //enable Z & C lock
                EnableZCalLock();
                //do zero action
                PerformZero();
                //parse error
                PowerMeterError err = ParseZeroCalError();
                // The error queue is read after the zero action, so the outcome depends on what
                // the meter reported afterwards rather than on the *OPC? reply.
                switch (err)
                {
                    case PowerMeterError.None:
                    case PowerMeterError.NeedsZero:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_zero_error);
                        break;
                    // A combined zero-and-cal error is not expected after a zero alone, so it only
                    // raises a debug assertion and posts nothing to the user.
                    case PowerMeterError.NeedsZeroAndCalibrationParsed:
                        AssertUtil.DebugAssert(GetType().Name, false, err.ToString() + ": not expected");
                        break;
                    case PowerMeterError.NeedsCalibration:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_cal_error);
                        ret = 1;
                        break;
                    default:
                        ret = 1;
                        break;
                }
            }
            catch (VisaException)
            {
                // post a warning
                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                    _deviceNotRespondingMsg);
                // Re-establish communication with the device.
                Connect();
            }
            return ret;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Do power meter's calibration action.
        /// </summary>
        /// <returns>Return 1 if failed, otherwise return 0.</returns>
        public int Cal()
        {
            // This follows the same pattern as Zero, but also sends the reference cal factor
            // before the calibration runs.
            int ret = 0;
            try
            {
                //clear status registry
                ClearStatus();
                //set resolution
                SetResolution();
                //enable Z & C lock
                EnableZCalLock();
                //set ref cal factor
                SetRefCalFactor();
                //do cal action
                PerformCal();
                //parse error
                PowerMeterError err = ParseZeroCalError();
                switch (err)
                {
                    case PowerMeterError.None:
                    case PowerMeterError.NeedsCalibration:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_cal_error2);
                        break;
                    case PowerMeterError.NeedsZeroAndCalibrationParsed:
                        AssertUtil.DebugAssert(GetType().Name, false, err.ToString() + ": not expected");
                        break;
                    case PowerMeterError.NeedsZero:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                          CommonResources.pwr_mtr_zero_error2);
                        ret = 1;
                        break;
                    default:
                        ret = 1;
                        break;
                }
            }
            catch (VisaException)
            {
                // post a warning
                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                    _deviceNotRespondingMsg);
                // Re-establish communication with the device.
                Connect();
            }
            return ret;
        }

        /// <summary>
        /// Do power meter's zero and cal actions.
        /// </summary>
        /// <returns>List value containing/indicating the status of the zero and cal actions.</returns>
        public ListValue ZeroAndCal()
        {
            // status[0] is the calibration flag and status[1] is the zero flag. Both stay 0 on a
            // lost connection.
            int[] status = new int[2];      // First element is Calibration status, second is Zero.
            try
            {
                //clear status registry
                ClearStatus();
                //set resolution
                SetResolution();
                //enable Z & C lock
                EnableZCalLock();
                //set ref cal factor
                SetRefCalFactor();
                //do zero and cal actions
                PerformZeroAndCal();
                //parse error 
                switch (ParseZeroCalError())
                {
                    // The switch operates on a fresh error query taken after the combined zero and
                    // calibration.
                    case PowerMeterError.None:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_zero_error);
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                          CommonResources.pwr_mtr_cal_error2);
                        break;
                    case PowerMeterError.NeedsZero:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_zero_error);
                        status[0] = 1;
                        break;
                    case PowerMeterError.NeedsCalibration:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                          CommonResources.pwr_mtr_cal_error2);
                        status[1] = 1;
                        break;
                    case PowerMeterError.NeedsZeroAndCalibrationParsed:
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_zero_error);
                        _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                          CommonResources.pwr_mtr_cal_error2);
                        break;
                    default:
                        // Any other error sets both flags, for example {1, 1}.
                        status[0] = 1;
                        status[1] = 1;
                        break;
                }
            }
            catch (VisaException)
            {
                // post a warning
                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                    _deviceNotRespondingMsg);
                // Re-establish communication with the device.
                Connect();
            }

            ListValue ret = new SAListValue((System.Array)status);
            return ret;
        }

        /// <summary>
        /// Read power meter data.
        /// </summary>
        /// <param name="reading">Power meter reading.</param>
        /// <returns>Return true on success, false on failure.</returns>
        public bool Read(out double reading)
        {
            //Initial to NaN
            reading = Double.NaN;
            //boolean for status of read
            bool readStatus = false;

            // The order of steps matters: the status is cleared first, units and the cal factor
            // are set before the measurement, and the error queue is read only after the fetch.
            try
            {
                //clear status registry
                ClearStatus();
                //set unit power to DBM
                WriteCommond("UNIT:POW DBM");
                //set active cal factor
                SetActiveCalFactor();
                //set trigger average count = 1
                WriteCommond(":SENS:AVER:COUN 1");
                //set resolution
                SetResolution();
                //set format to ascii
                WriteCommond(":FORM ASC");
                //measure power
                reading = Convert.ToDouble(MeasPower(), CultureInfo.InvariantCulture);
                //parse error
                PowerMeterError err = ParseReadError();
                switch (err)
                {
                    case PowerMeterError.NeedsCalibration:
                        {
                            _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_cal_error);
                            break;
                        }
                    case PowerMeterError.NeedsZero:
                        {
                            _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_zero_error2);
                            break;
                        }
                    case PowerMeterError.NeedsZeroAndCalibrationParsed:
                        {
                            _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                            CommonResources.pwr_mtr_zero_cal_error);
                            break;
                        }
                    case PowerMeterError.None:
                        {
                            break;
                        }
                    default:
                        {
                            readStatus = true;
                            break;
                        }
                }
            }
            catch (VisaException)
            {
                // post a warning
                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SYSTEM_ERROR,
                    _deviceNotRespondingMsg);
                // Re-establish communication with the device.
                Connect();
            }
            
            // This is false whenever the I/O exception handler runs. reading may still hold NaN if
            // the failure happened before the fetch.
            return readStatus;
        }

        #endregion public methods
        #region private

        /// <summary>
        /// Sets the Timeout property for the DirectIO device in milliseconds.
        /// </summary>
        public void SetTimeout()
        {
            // The lock serialises the timeout change with other users of _directIO that share
            // _syncRoot.
            lock (_syncRoot)
            {
                if (_directIO != null)
                {
                    // For example, a timeout of 2.5 s becomes 2500 ms. Fractions of a millisecond
                    // are truncated by the int cast.
                    _directIO.Timeout = (int)(_timeout.Value * 1000);
                }
            }
        }

        /// <summary>
        /// Clear power meter status registry
        /// </summary>
        private void ClearStatus()
        {
            WriteCommond("*CLS");
        }

        /// <summary>
        /// Parse the power meter cal and zero error
        /// </summary>
        /// <returns>PowerMeterError.</returns>
        private PowerMeterError ParseZeroCalError()
        {
            //Query power meter's error
            string resultString = QueryError();
            //Splite it 
            string[] strings = resultString.Split(',');
            //Parse the error
            if (strings[0] == "-241")
            {
                // Error -241 is reported to the user here as a hardware-missing message, then
                // passed on to ParseError, which maps it to None.
                _messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.HARDWARE_MISSING, 
                    CommonResources.pwr_mtr_fw_read_error);
            }

            // ParseError reads strings[1] for -230 and -231, so those replies must contain a
            // comma.
            return ParseError(strings);
        }

        /// <summary>
        /// Parse the power meter read error
        /// </summary>
        /// <returns>PowerMeterError.</returns>
        private PowerMeterError ParseReadError()
        {
            //Query power meter's error
            string resultString = QueryError();
            //Splite it 
            string[] strings = resultString.Split(',');
            //Parse the error
            return ParseError(strings);
        }

        /// <summary>
        /// Parse the error string
        /// </summary>
        /// <param name="strings"></param>
        /// <returns>PowerMeterError.</returns>
        private PowerMeterError ParseError(string[] strings)
        {
            // The first field is the SCPI error number, matched as exact text. Only -241, -230 and
            // -231 are recognised; anything else is Other.
            PowerMeterError err;
            if (strings[0] == "-241")
            {
                err = PowerMeterError.None;
            }
            else if (strings[0] == "-230" || strings[0] == "-231")
            {
                // Record whether the power meter requires further actions.
                _pwrMeterNeedsCal.Value = strings[1].Contains("calibrate");
                // Both flags are set before the classification below, so they hold even when the
                // result is Other.
                _pwrMeterNeedsZero.Value = strings[1].Contains("zero");
                // The combined check has to come first, because a message containing both words
                // would otherwise match "calibrate" alone.
                if (strings[1].Contains("calibrate") && strings[1].Contains("zero"))
                {
                    err = PowerMeterError.NeedsZeroAndCalibrationParsed;
                }
                else if (strings[1].Contains("calibrate"))
                {
                    err = PowerMeterError.NeedsCalibration;
                }
                else if (strings[1].Contains("zero"))
                {
                    err = PowerMeterError.NeedsZero;
                }
                else err = PowerMeterError.Other;
            }
            else
            {
                err = PowerMeterError.Other;
            }
            return err;
        }

        /// <summary>
        /// Query power meter's error
        /// </summary>
        /// <returns>Power meter's error string</returns>
        private string QueryError()
        {
            //Query power meter's error
            WriteCommond("SYST:ERR?");
            // The reply is normally "number,message", and the callers split it on commas.
            return Read();
        }

           /// <summary>
        /// Set power meter resolution
        /// </summary>
        private void SetResolution()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel 1
            if (channel == PowerMeterChannel.Channel1)
            {
                switch (_resolution.Value)
                {
                    case PowerMeterResolution.Normal:
                        // Channel 1 and channel 2 send the same CONF1 command, differing only in
                        // the (@n) channel list. The third argument sets the resolution: 3 for
                        // Normal, 4 for High.
                        WriteCommond("CONF1:POW:AC DEF,3,(@1)");
                        break;
                    case PowerMeterResolution.High:
                        WriteCommond("CONF1:POW:AC DEF,4,(@1)");
                        break;
                    // Any other resolution value sends nothing, leaving the meter's current
                    // resolution unchanged.
                    default:
                        break;
                }
            }
                //Channel 2
            else
            {
                switch (_resolution.Value)
                {
                    case PowerMeterResolution.Normal:
                        WriteCommond("CONF1:POW:AC DEF,3,(@2)");
                        break;
                    case PowerMeterResolution.High:
                        WriteCommond("CONF1:POW:AC DEF,4,(@2)");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Set reference cal factor
        /// </summary>
        private void SetRefCalFactor()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel is 1
            if (channel == PowerMeterChannel.Channel1)
            {
                // The value is appended using invariant number formatting.
                WriteCommond("CAL:RCF " + _refCalFactor.Value.ToString(CultureInfo.InvariantCulture));
            }
                //Channel is 2
            else
            {
                WriteCommond("CAL2:RCF " + _refCalFactor.Value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Set active cal factor
        /// </summary>
        private void SetActiveCalFactor()
        {
           WriteCommond("SENS:CORR:CFAC " + _activeCalFactor.Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Enable zero cal lock
        /// </summary>
        private void EnableZCalLock()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel 1
            if (channel == PowerMeterChannel.Channel1)
            {
                // *CLS is sent together with the lock, so the status is cleared again right after
                // the lock is enabled.
                WriteCommond("CAL1:RCAL 1;*CLS");
            }
                //Channel 2
            else
            {
                WriteCommond("CAL2:RCAL 1;*CLS");
            }
        }

        /// <summary>
        /// Measure the power
        /// </summary>
        /// <returns>Power value</returns>
        private string MeasPower()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel 1
            if (channel == PowerMeterChannel.Channel1)
            {
                // The abort, configure and initiate commands are sent before waiting, and the
                // fetch is sent only after the condition register reports completion.
                WriteCommond("ABORT");
                WriteCommond("CONF");
                WriteCommond("INIT");
                WaitForMeasComplete();
                WriteCommond("FETCH?");
                return Read();

            }                 //Channel 2
            else
            {
                WriteCommond("ABORT2");
                WriteCommond("CONF2");
                WriteCommond("INIT2");
                WaitForMeasComplete();
                WriteCommond("FETCH2?");
                return Read();
            }
        }

        /// <summary>
        /// Wait for measurement complete
        /// </summary>
        private void WaitForMeasComplete()
        {
            bool measComplete = false;
            do
            {
                //Check if measure complete
                WriteCommond("STAT:OPER:MEAS:SUMM:COND?");
                //Get the check result
                string result = Read();

                // The reply is treated as complete when it contains a "0" anywhere. Between polls
                // the loop sleeps for 300 ms.
                if (result.Contains("0"))
                {
                    measComplete = true;
                }
                else
                {
                    System.Threading.Thread.Sleep(300);
                }
            }
            while (measComplete == false);

        }

        /// <summary>
        /// Perform calibration action
        /// </summary>
        /// <returns>Calibration status.</returns>
        private string PerformCal()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel 1
            if (channel == PowerMeterChannel.Channel1)
            {
                // *OPC? makes the following Read wait until the calibration finishes, so the error
                // query in Cal sees its result.
                WriteCommond("CAL:AUTO ONCE; *OPC?");
                return Read();
            }
                //Channel 2
            else
            {
                WriteCommond("CAL2:AUTO ONCE; *OPC?");
                return Read();
            }

        }

        /// <summary>
        /// Perform zero action
        /// </summary>
        /// <returns>Zero status.</returns>
        private string PerformZero()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel 1
            if (channel == PowerMeterChannel.Channel1)
            {
                // Zeroing on channel 2 uses the CAL2 prefix, in the same pattern as PerformCal.
                WriteCommond("CAL:ZERO:AUTO ONCE; *OPC?");
                return Read();

            }                //Channel 2
            else
            {
                WriteCommond("CAL2:ZERO:AUTO ONCE; *OPC?");
                return Read();
            }

        }
        /// <summary>
        /// Driver do not have the interface to perform zero&cal,we will send "CAL:ALL" command to PM
        /// </summary>
        /// <returns>Return PM's zero&cal status. Return 1 if pass, else return 0.</returns>
        private string PerformZeroAndCal()
        {
            //Get selected power meter channel
            PowerMeterChannel channel = _channel.Value;

            //Channel 1
            if (channel == PowerMeterChannel.Channel1)
            {
                // CAL:ALL combines zeroing and calibration in one command, and *OPC? blocks the
                // Read until both have finished.
                WriteCommond("CAL:ALL; *OPC?");
                return Read();
            }
                //Channel 2
            else
            {
                WriteCommond("CAL2:ALL; *OPC?");
                return Read();
            }
        }
        #endregion
    }
}
