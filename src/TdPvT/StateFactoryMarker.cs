/*
 * Sets up the PvT markers. Twelve markers, with amplitude Y and time X arrays on the RF envelope
 * trace, are passed to CommonMarkerStateFactory. The constructor then gives every marker X
 * parameter knob and step providers, which scale each move by the current "PVT_CaptureTime". It
 * also creates the maximum, minimum and all-off actions, whose callbacks go to the supplied
 * PvTMarkerDataHandler. The providers read the capture time at every step, so marker moves follow
 * capture-time changes without rebuilding the factory.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.TdPvT
{
	[DesignerCategory("")]
	public class StateFactoryMarker : CommonMarkerStateFactory
	{
		public const int TOTAL_MARKER_NUM = 12;

		private ImmediateAction m_markerMax;
		private ImmediateAction m_markerMin;
		private ImmediateAction m_markerAllOff;

		public StateFactoryMarker (string scpiName, PvTMarkerDataHandler markerDataHandler, IDataDictionary parentData)
			: base (scpiName, TOTAL_MARKER_NUM, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedTimeParameterArray), MarkerTraceType.Rfenvelope, markerDataHandler, parentData)
		{
			// Runs over all twelve X parameters, so every marker gets the same 160 ticks per
			// revolution and its own provider instances.
			for (int i =0; i<TOTAL_MARKER_NUM; i++)
			{
				(m_markerXArray[i] as INumericParameter).RpgTicksPerRevolution = 160;
				(m_markerXArray[i] as INumericParameter).RpgProvider = new MarkerXRpgProvider(parentData);
				(m_markerXArray[i] as INumericParameter).StepProvider = new MarkerXStepProvider(parentData);
				m_markerXArray[i].FormatString = "{0:A15}s";
			}
			

			// Command object definitions.
			m_markerMax = new ImmediateAction();
			m_markerMax.CustomerVisible = true;
			m_markerMax.DisabledErrorMessage = "";
			// Maximum and minimum are per-marker actions, so their callbacks take a marker index.
			// All-off is not an array and takes no argument.
			m_markerMax.IsArray = true;
			m_markerMin = new ImmediateAction();
			m_markerMin.CustomerVisible = true;
			m_markerMin.DisabledErrorMessage = "";
			m_markerMin.IsArray = true;
			m_markerAllOff = new ImmediateAction();
			m_markerAllOff.CustomerVisible = true;
			m_markerAllOff.DisabledErrorMessage = "";
			m_markerAllOff.IsArray = false;

			// Callback definitions.
			m_markerAllOff.CallbackDelegate = new MarkerImmDel (markerDataHandler.MarkerAllOff);
			m_markerMax.CallbackDelegate = new MarkerImmDelIndex (markerDataHandler.DoMarkerMax);
			m_markerMin.CallbackDelegate = new MarkerImmDelIndex (markerDataHandler.DoMarkerMin);

			// Command string definitions.
			string sn = scpiName;
			// For a scpiName "XYZ" this gives ":CALCulate:XYZ:MARKer<12>", which the maximum and
			// minimum commands extend.
			string markerArrayPath = ":CALCulate" + ":" + sn + ":" + "MARKer" + "<" + TOTAL_MARKER_NUM + ">";
			// The brackets are empty here, so all-off becomes ":CALCulate:XYZ:MARKer<>:AOFF".
			string markerArrayPath1 = ":CALCulate" + ":" + sn + ":" + "MARKer" + "<" + "" + ">";
			SetScpiCommand(m_markerMax, markerArrayPath + ":" + "MAXimum");
			SetScpiCommand(m_markerMin, markerArrayPath + ":" + "MINimum");
			SetScpiCommand(m_markerAllOff, markerArrayPath1 + ":" + "AOFF");
		}

		/// <summary>
		/// These signatures must match MarkerAllOff and DoMarkerMax/DoMarkerMin on the handler.
		/// </summary>
		private delegate void MarkerImmDel();
		private delegate void MarkerImmDelIndex(int indexOne);
		

		#region Marker RPG Provider class
		[DesignerCategory("")]
		public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
		{
			private IDataDictionary m_data;

			public MarkerXRpgProvider (IDataDictionary state)
			{
				m_data = state;
			}

			/// <summary>
			/// Each call moves by capture time / 48, so a 4.8 ms capture moves 0.1 ms per call.
			/// Only the sign of stepCount matters: zero or negative moves backward, and its size is
			/// ignored. The result is not clamped here.
			/// </summary>
			public double GetNextValue (double curVal, int stepCount)
			{
				double newVal = 0.0;
				int revolutions = 48;  //RPG Click count
				
				double captureTime = m_data.SafeGet<ITimeParameter> ("PVT_CaptureTime").Value;
				double resolution = captureTime / revolutions;

				double delta = resolution;//For 1 revolution of RPG, it moves to  defined step, rather than 1 step size

				//Step Decider
				if (stepCount > 0)
					newVal = curVal + delta;
				else
					newVal = curVal - delta;

				return newVal;
			}
		}
		#endregion
		

		#region Marker X array step provider
		[DesignerCategory("")]
		public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
		{
			private IDataDictionary m_data;
			public MarkerXStepProvider (IDataDictionary state)
			{
				m_data = state;
			}
			/// <summary>
			/// Same rule as the knob provider, but the step is capture time / 10, so a 4.8 ms
			/// capture moves 0.48 ms. A stepCount of zero also moves backward.
			/// </summary>
			public virtual double GetNextValue (double curVal, int stepCount)
			{
				double newVal = 0.0;

				double captureTime = ((ITimeParameter)BriroDor.Utils.DicUtil.SafeBind((IDictionary)m_data, "PVT_CaptureTime", typeof(ITimeParameter))).Value;
				double stepSize = captureTime / 10;
				double delta = stepSize;

				//Step Decider
				if (stepCount > 0)
					newVal = curVal + delta;
				else
					newVal = curVal - delta;

				return newVal;
			}
		}
		#endregion
	}
}
