/*
 * Builds the result parameters of an RF power measurement: absolute power, log and linear power
 * ratios, and a measuring flag. Each numeric result starts at INVALID_RESULT and accepts NaN or
 * any double; the flag starts false.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.RfPower
{
	/// <summary>
	/// A class to manage the construction and initialiazation of the step's measurement results.
	/// </summary>
	class ResultStateFactory : StateFactoryBase
	{
        /// <summary>
        /// -999 marks a result not yet measured; the limits span the full double range so no
        /// measured value is clamped.
        /// </summary>
        public const double INVALID_RESULT = -999;
        public const double MAX_RESULT = Double.MaxValue;
        public const double MIN_RESULT = Double.MinValue;

		private IAmplitudeParameter _rfPower;
        private IRelativeAmplitudeParameter _rfLogRatioPower;
        private IDoubleParameter _rfLinRatioPower;
        private IBooleanParameter _rfPowerMeasuring;

		/// <summary>
		/// All parameters are built inside the constructor.
		/// </summary>
		public ResultStateFactory(IDataDictionary data, String measNode) : base("ResultStateFactory")
		{
			ConfigureComponent(data, measNode);
		}

		#region Private and Protected Methods
		private void ConfigureComponent(IDataDictionary data, String measNode)
        {
            // Power is held internally in dBm; its display unit and impedance are taken from the
            // dictionary's "Y Axis Unit" and "Impedance" parameters.
            _rfPower = new AmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = INVALID_RESULT,
                Value = INVALID_RESULT,
                MaxValue = MAX_RESULT,
                MinValue = MIN_RESULT,
                NanAllowed = true,
                InternalUnit = AntennaAmplitudeUnit.DBM,
                AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                Impedance = data.SafeGet<IImpedanceParameter>("Impedance"),
                Key = "RfPower",
				SaveRecallType = 0
			};

            _rfLogRatioPower = new RelativeAmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = INVALID_RESULT,
                FormatString = "{0:F3} dB",
                Value = INVALID_RESULT,
                MaxValue = MAX_RESULT,
                MinValue = MIN_RESULT,
                NanAllowed = true,
                Key = "RfPowerRatioLog",
				SaveRecallType = 0
			};

            // The linear ratio is shown with a "%" suffix.
            _rfLinRatioPower = new DoubleParameter()
            {
                CustomerVisible = true,
                FormatString = "{0:A6}",
                FormattedValueSuffix = "%",
                Key = "RfPowerRatioLin",
                MaxValue = MAX_RESULT,
                MinValue = MIN_RESULT,
                NanAllowed = true,
                DefaultValue = INVALID_RESULT,
                Value = INVALID_RESULT,
				SaveRecallType = 0
			};

            _rfPowerMeasuring = new BooleanParameter()
            {
				CustomerVisible = true,
                DefaultValue = false,
                Value = false,
                Key = "RfPowerMeasuring",
				SaveRecallType = 0
			};
		}
		#endregion
	}
}
