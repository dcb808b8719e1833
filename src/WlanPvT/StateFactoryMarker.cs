/*
 * Sets up twelve PvT markers on the RF envelope trace and gives each marker's X value its own step
 * and knob providers, all reading the shared data dictionary. Each step press moves the marker by
 * a tenth of the capture time. Each knob tick moves it by the actual sample interval.
 */
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Physics;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Agilent.TMFramework;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
	//--------------------------------------------------------------
	//PvT
	//--------------------------------------------------------------
	#region Display Marker State Factory for PvT

	[System.ComponentModel.DesignerCategoryAttribute("")]
	public class StateFactoryMarker : CommonMarkerStateFactory
	{
		public StateFactoryMarker(MarkerDataHandler dataHandler, IDataDictionary data)
			: base("PVTime",
			12,
			typeof(ExtendedDoubleParameterArray),
			typeof(ExtendedTimeParameterArray),
			MarkerTraceType.Rfenvelope,
			dataHandler)
		{
			// The loop count matches the marker count of 12 that is passed to the base
			// constructor.
			for (int i = 0; i < 12; i++)
			{
				this.m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(data);
				this.m_markerXArray[i].StepProvider = new MarkerXStepProvider(data);
			}
		}
	}
	#endregion

	[System.ComponentModel.DesignerCategoryAttribute("")]
	public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
	{
		protected IDataDictionary m_data;
		protected int m_markerIndex;
		public MarkerXStepProvider(IDataDictionary state)
		{
			this.m_data = state;
		}
		public virtual double GetNextValue(double curVal, int stepCount)
		{
			double res = 0.0;

            //--------------------------------------------------------------
            //Capture Time / 10
            //--------------------------------------------------------------

            double captureTime = ((DicUtil.SafeBind(this.m_data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value);
            double step = captureTime / 10.0;
			double stepForScpi = step;

			// Only the sign of stepCount matters here: any positive count adds one step, and zero
			// or a negative count subtracts one. Example: a 1 ms capture time gives a 100 µs step,
			// so a marker at 2 ms with stepCount 3 moves to 2.1 ms.
			if (stepCount > 0)
			{
				res = curVal + stepForScpi;
			}
			else
			{
				res = curVal - stepForScpi;
			}
			return res;
		}
	}

	[System.ComponentModel.DesignerCategoryAttribute("")]
	public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
		protected IDataDictionary m_data;
		protected int m_markerIndex;
		public MarkerXRpgProvider(IDataDictionary state)
		{
			this.m_data = state;
		}
		public virtual double GetNextValue(double curVal, int stepCount)
		{
			double res = 0.0;

			double threshold = 0.0;
			ITimeParameter param = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
			// If the PVT_ActualSampleInterval entry is missing, the code falls back to a fixed
			// interval instead of failing.
			if (param != null)
			{
				threshold = param.Value;
			}
			else
			{
				threshold = 0.01; // 10 ms;
			}
			
            // Unlike the step provider, this one scales with stepCount. Example: with a 10 µs
            // sample interval, 5 ticks move the marker forward 50 µs, and -5 ticks move it back by
            // the same amount.
            res = curVal + (threshold) * stepCount;

            return res;
        }
    }

}
