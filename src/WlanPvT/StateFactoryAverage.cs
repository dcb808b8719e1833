/*
 * Configures the PvT averaging parameters inherited from AverageStateFactory: hold number default
 * 10 with a maximum of 10000, averaging off, and exponential mode. It also adds an average-type
 * enum that defaults to RMS. Initialize must run before SetupScpi, because SetupScpi binds
 * _averageType, which Initialize creates.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
	[DesignerCategory("")]
	public class StateFactoryAverage : AverageStateFactory
	{
		public StateFactoryAverage(IDataDictionary data, string measNode) : base(data, measNode, null)
		{
			Initialize();
			SetupScpi(measNode);
		}

		private void Initialize()
		{
			_averageNumber.DisplayName = "Avg/Hold Number";
			_averageNumber.MaxValue = 10000;

			_averageNumber.DefaultValue = 10;
			_averageNumber.Value = _averageNumber.DefaultValue;
			_averageState.DefaultValue = false;
			_averageState.Value = _averageState.DefaultValue;
			_averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
			_averageMode.Value = _averageMode.DefaultValue;

			_averageType = new EnumParameter<AverageTypePvT>(true);
			_averageType.Key = NameStringAvg.AverageType;
			_averageType.DefaultValue = AverageTypePvT.Rms;
			_averageType.Value = _averageType.DefaultValue;
			_averageType.SaveRecallType = SaveRecallType.RestartSetting | SaveRecallType.InstrumentSettingOnly;
		}


		private void SetupScpi(string measNode)
		{
			var sensDd = "[:SENSe]:";
			// For example, measNode "PVTime" gives "[:SENSe]:PVTime:AVERage:TYPE", where the
			// brackets mark SENSe as optional in SCPI syntax.
			var temp = sensDd + measNode;
			SetScpiCommand(_averageType, temp + ":AVERage:TYPE");
		}
	}
}
