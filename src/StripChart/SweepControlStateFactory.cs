/*
 * Provides the strip chart start/stop action and two state flags. The action is added to the
 * shared dictionary under NameStrings.StartStop; its bool callback stops the measurement when true
 * and restarts it when false. The continuous flag defaults to true and the stop flag to false, and
 * both are saved and recalled with the measurement.
 */
namespace BriroDor.Measurements.StripChart
{
	using System.ComponentModel;
	using System.Xml.Serialization;

	using Keysight.SA.Data;
	using BriroDor.Application;
    using BriroDor.InstInterfaces;

	[DesignerCategory("")]
	public class SweepControlStateFactory : StateFactoryBase
	{
		#region State Members

		private ImmediateAction m_startStop;
		private IDataDictionary m_data;
		private StripChartMeasurement m_theMeas;
		private IBooleanParameter m_stripChartCont;
		private IBooleanParameter m_isStop;

		#endregion

		#region Constructors

		public SweepControlStateFactory(IDataDictionary data, string measNode, IMeasurement meas)
			: base("SweepControlStateFactory")
		{
			m_data = data;
			m_theMeas = meas as StripChartMeasurement;

			this.m_startStop = new ImmediateAction();
			this.m_data.Add(NameStrings.StartStop, m_startStop);
			// The callback takes a bool, so the action's argument alone decides between stop and
			// restart.
			this.m_startStop.CallbackDelegate = new StartStopActionDelegate(this.DoStopOrStart);

			this.m_stripChartCont = new BooleanParameter();
			this.m_stripChartCont.Key = NameStrings.StripChartCont;
			this.m_stripChartCont.SaveRecallType = SaveRecallType.Meas;
			this.m_stripChartCont.Value = this.m_stripChartCont.DefaultValue = true;

			this.m_isStop = new BooleanParameter();
			this.m_isStop.Key = NameStrings.IsStop;
			this.m_isStop.SaveRecallType = SaveRecallType.Meas;
			this.m_isStop.Value = this.m_isStop.DefaultValue = false;
		}
		#endregion

		#region Callback Delegates and Methods

		public delegate void StartStopActionDelegate(bool soStop);

		public void DoStopOrStart(bool doStop)
		{
		    if (doStop)
		    {
		        this.m_theMeas.DoStop();
		    }
		    else
		    {
		        this.m_theMeas.DoRestart();
		    }
		}
		#endregion
	}
}
