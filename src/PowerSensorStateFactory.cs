/*
 * Builds the power-sensor state parameters: model, option and serial strings, a calibration date
 * and time, a separate formatted date/time string, a reference cal factor, a pair of cal-factor
 * frequency and data lists, and an active cal factor. The constructor runs ConfigureComponent
 * once. That method creates each parameter, sets its key, save/recall category and default, copies
 * the default into Value, and binds most of the parameters to SCPI commands. The two lists share a
 * 5000-point limit and start empty.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements
{
	[DesignerCategory("")]
	public class PowerSensorStateFactory : StateFactoryBase
	{

		IStringParameter _modelNumber;
		IStringParameter _option;
		IStringParameter _serialNumber;
        /// <summary>
        /// _calDate holds a date packed into a single integer, while _calTime is a time-of-day
        /// parameter whose default is packed the same way.
        /// </summary>
        IIntParameter _calDate;
        ITimeOfDayParameter _calTime;
		IStringParameter _calDateTime;
		IDoubleParameter _powerSensorRefCf;
		IListParameter _calFactorFreq;
		IListParameter _calFactorData;
        IDoubleParameter _powerSensorActiveRef;

		/// <summary>
		/// All parameters are created before the constructor returns.
		/// </summary>
		public PowerSensorStateFactory() : base("PowerSensorStateFactory")
		{
			ConfigureComponent();
		}

		void ConfigureComponent()
		{
			//-------------------------------------------------------------
			// model number of power sensor
			//-------------------------------------------------------------
			_modelNumber = new StringParameter();
			_modelNumber.CustomerVisible = true;
			_modelNumber.Key = "PowerSensorModelNumber";
			_modelNumber.SaveRecallType = SaveRecallTypes.AppPerSlotData;
			_modelNumber.DefaultValue = "";
			_modelNumber.Value = _modelNumber.DefaultValue;
			_modelNumber.TrimWhitespace = true;
			SetScpiCommand(_modelNumber, ":SYSTem:PSENsor:MNUMber");

			//-----------------------------------------------------
			// option
			//-----------------------------------------------------
			_option = new StringParameter();
			_option.CustomerVisible = true;
			_option.Key = "PowerSensorOption";
			_option.SaveRecallType = SaveRecallTypes.AppPerSlotData;
			_option.DefaultValue = "";
			_option.Value = _option.DefaultValue;
			_option.TrimWhitespace = true;
			SetScpiCommand(_option, ":SYSTem:PSENsor:OPTion");

			//-------------------------------------------------------------
			// serial number of power sensor
			//-------------------------------------------------------------
			_serialNumber = new StringParameter();
			_serialNumber.CustomerVisible = true;
			_serialNumber.Key = "PowerSensorSerialNumber";
			_serialNumber.SaveRecallType = SaveRecallTypes.AppPerSlotData;
			_serialNumber.DefaultValue = "";
			_serialNumber.Value = _serialNumber.DefaultValue;
			_serialNumber.TrimWhitespace = true;
			SetScpiCommand(_serialNumber, ":SYSTem:PSENsor:SNUMber");

            //-------------------------------------------------------------
            // cal date
            //-------------------------------------------------------------
            _calDate = new IntParameter();
            // The date is packed as year*10000 + month*100 + day, because 10E3 is 10000 and 10E1
            // is 100. For DateTime.MaxValue this gives 9999*10000 + 12*100 + 31 = 99991231, well
            // inside the 0 to int.MaxValue range set below.
            _calDate.DefaultValue = System.DateTime.MaxValue.Year * System.Convert.ToInt32(10E3) +
                System.DateTime.MaxValue.Month * System.Convert.ToInt32(10E1) + System.DateTime.MaxValue.Day;
            _calDate.MaxValue = int.MaxValue;
            _calDate.MinValue = 0;
            _calDate.Value = _calDate.DefaultValue;
            _calDate.Key = "PowerSensorCalDate";
            _calDate.SaveRecallType = SaveRecallTypes.AppPerSlotData;
            SetScpiCommand(_calDate, ":SYSTem:PSENsor:DDATe");

			//--------------------------------------------------------
			// cal time
			//-------------------------------------------------------
            _calTime = new TimeOfDayParameter(false, true);
            // The time uses the same packing on DateTime.MinValue: 0*10000 + 0*100 + 0 = 0.
            _calTime.DefaultValue = System.DateTime.MinValue.Hour * System.Convert.ToInt32(10E3) +
                System.DateTime.MinValue.Minute * System.Convert.ToInt32(10E1)+System.DateTime.MinValue.Second;
            _calTime.MaxValue = int.MaxValue;
            _calTime.MinValue = 0;
            _calTime.Value = _calTime.DefaultValue;
            _calTime.Key = "PowerSensorCalTime";
            // No SCPI command is bound to the cal time, unlike the cal date.
            _calTime.SaveRecallType = SaveRecallTypes.AppPerSlotData;

			//-----
			// Ugly but it is a requested format
			//-----
			_calDateTime = new StringParameter();
			_calDateTime.CustomerVisible = true;
			_calDateTime.Key = "PowerSensorCalDateTime";
			_calDateTime.SaveRecallType = SaveRecallTypes.AppPerSlotData;
			_calDateTime.DefaultValue = "";
			_calDateTime.Value = _calDateTime.DefaultValue;
			_calDateTime.TrimWhitespace = true;
			// This string has its own key and is not derived from _calDate or _calTime here. It is
			// the only sensor parameter bound with the four-argument SetScpiCommand using false
			// and true.
			SetScpiCommand(_calDateTime, ":SYSTem:PSENsor:DDATe:STRing", false, true);

			//-----------------------------------------------------
			// reference cal factor
			// The cal factor at the reference frequency the power sensor, specified by the manufacturer
			// as a percentage from 0% to 100%, inclusive. This is used by the measurement application to
			// compute the calibrated power reading. Most power sensors have a cal factor of 100%
			//-----------------------------------------------------
			_powerSensorRefCf = new DoubleParameter();
			_powerSensorRefCf.CustomerVisible = false;
			_powerSensorRefCf.Key = "PowerSensorRefCf";
			_powerSensorRefCf.MinValue = 0.0;
			_powerSensorRefCf.MaxValue = 100.0;
			_powerSensorRefCf.DefaultValue = 100.0;
			_powerSensorRefCf.Value = _powerSensorRefCf.DefaultValue;
			// Over the 0 to 100 range, the RPG increment of 1e-6 is a thousand times finer than
			// the step increment of 1e-3.
			_powerSensorRefCf.RpgProvider = new FixedProvider(1.0E-6, true);
			_powerSensorRefCf.StepProvider = new FixedProvider(1.0E-3, true);
			_powerSensorRefCf.SaveRecallType = SaveRecallTypes.AppPerSlotData;
			SetScpiCommand(_powerSensorRefCf, ":SYSTem:PSENsor:RCF");

		    //----------------------------------------------------------
			// Calibration Factor Frequency List
            // Arbitrary frequency list created for calibration factor correction 
		    //-----------------------------------------------------------
		    _calFactorFreq = new ListParameter();
		    _calFactorFreq.Key = "PowerSensorCfFreq";
		    _calFactorFreq.SaveRecallType = SaveRecallTypes.AppPerSlotData;

		    // This parameter becomes the list's ElementType, so its format string, increments and
		    // 24 ticks per revolution describe each frequency entry.
		    var freq = new FrequencyParameter();
		    freq.FormatString = "{0:A15} Hz";
		    freq.RpgProvider = new FixedProvider(1.0E3, true);
		    freq.StepProvider = new FixedProvider(1.0E5, true);
		    freq.RpgTicksPerRevolution = 24;

		    _calFactorFreq.ElementType = freq;
		    _calFactorFreq.MaxLength = 5000;
            // The default is an empty ListValue, so the list starts with zero points and can grow
            // to MaxLength 5000.
            _calFactorFreq.DefaultValue = new ListValue(new double[] { });
            _calFactorFreq.Value = _calFactorFreq.DefaultValue;
		    SetScpiCommand(_calFactorFreq, ":SYSTem:CFACtor:FREQuency");

            //----------------------------------------------------------
            // Calibration Factor List
            // Data points corresponding to frequency list for calibration factor correction 
            //-----------------------------------------------------------
            _calFactorData = new ListParameter();
            _calFactorData.Key = "PowerSensorCfData";
            _calFactorData.SaveRecallType = SaveRecallTypes.AppPerSlotData;

            // Each data entry is a double with the same increments and ticks as the frequency
            // entries but a different format string.
            var cfData = new DoubleParameter();
            cfData.FormatString = "{0:A4}";
            cfData.RpgProvider = new FixedProvider(1.0E3, true);
            cfData.StepProvider = new FixedProvider(1.0E5, true);
            cfData.RpgTicksPerRevolution = 24;

            _calFactorData.ElementType = cfData;
            _calFactorData.MaxLength = 5000;
            _calFactorData.DefaultValue = new ListValue(new double[] { });
            _calFactorData.Value = _calFactorData.DefaultValue;
            // In SCPI notation, [:DATA] marks an optional node, so this binding covers both
            // :SYSTem:CFACtor and :SYSTem:CFACtor:DATA.
            SetScpiCommand(_calFactorData, ":SYSTem:CFACtor[:DATA]");

            //------------------------------------------------
            // powersensor ref cf
            //------------------------------------------------
            _powerSensorActiveRef = new DoubleParameter();
            // This parameter has the same range, default and increments as _powerSensorRefCf, but
            // it is hidden, saved under PowerMeterSettings, and has no SCPI command bound.
            _powerSensorActiveRef.CustomerVisible = false;
            _powerSensorActiveRef.Key = "PowerSensorActiveCf";
            _powerSensorActiveRef.MinValue = 0.0;
            _powerSensorActiveRef.MaxValue = 100.0;
            _powerSensorActiveRef.DefaultValue = 100.0;
            _powerSensorActiveRef.Value = _powerSensorActiveRef.DefaultValue;
            _powerSensorActiveRef.RpgProvider = new FixedProvider(1.0E-6, true);
            _powerSensorActiveRef.StepProvider = new FixedProvider(1.0E-3, true);
            _powerSensorActiveRef.SaveRecallType = SaveRecallTypes.PowerMeterSettings;

        }
	}

}
