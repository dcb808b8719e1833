/*
 * Sets up the per-marker parameters and commands for the T2EVM measurement on top of the shared
 * marker base class. The constructor first adjusts the base X positions so that their step sizes
 * come from the MarkerDataHandler. It then builds three integer arrays with one entry per marker,
 * saved with the dataset, and six array actions. Each action routes a SCPI command to a
 * peak-search method on the same handler. The two nested providers read the handler's step size on
 * every call, so stepping follows the handler's current data rather than a fixed increment.
 */
using System;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System.ComponentModel;
using System.Drawing.Design;
namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Class to control all params and settings related to Markers at measurement level
    /// </summary>
    [DesignerCategory("")]
    public class MarkerParamsStateFactory : CommonMarkerStateFactory
	{		
		/// <summary>
		/// Integer sub-carrier position for each marker, keyed by marker index and exposed through
		/// the ":X:SUBCarrier" SCPI suffix.
		/// </summary>
		private IIntParameterArray m_markerXSubCarrierArray ;
		 	
		/// <summary>
		/// Per-marker date-time value; unlike the other two arrays, its elements reject negative
		/// values.
		/// </summary>
		private IIntParameterArray m_markerXDateTimeArray ;
				
		/// <summary>
		/// Per-marker data count whose step and knob increments come from the data handler, like
		/// the X position.
		/// </summary>
		private IIntParameterArray m_markerXDateCountArray ;
		

		/// <summary>
		/// Array actions bound one-to-one to the handler's peak-search methods (max, next, left,
		/// right, min, peak-to-peak).
		/// </summary>
		private ImmediateAction m_markerMax ;
		private ImmediateAction m_markerNextLower ;
		private ImmediateAction m_markerNextLeft ;
		private ImmediateAction m_markerNextRight ;
		private ImmediateAction m_markerMin ;
		private ImmediateAction m_markerPkToPk ;
				

		/// <summary>
		/// The loop below indexes m_markerXArray from 0 to markerCount-1, so the base constructor
		/// must already have created at least markerCount entries.
		/// </summary>
		public MarkerParamsStateFactory(  string measName, T2EVMMeasurement meas, int markerCount, MarkerDataHandler dataHandler )
            : base(measName, markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray),
			MarkerTrace.MERVsCarr, dataHandler)
		{
			// Shared SCPI prefix; for measName "EVM" and markerCount 4 it reads
			// ":CALCulate:EVM:MARKer<4>".
			String markerString = ":CALCulate:" + measName  + ":MARKer" + "<"+ markerCount.ToString() + ">";

			for ( int im = 0; im < markerCount; im++ )
			{
                // Each X position starts at 0, and its step and knob providers ask dataHandler for
                // the increment at the moment of each step.
                m_markerXArray[im].DefaultValue = 0.0;
                m_markerXArray[im].Value = (double)0.0;
                m_markerXArray[im].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXArray[im].RpgProvider = new MarkerXRpgProvider(dataHandler);
                m_markerXArray[im].Accuracy = AccuracyFactory.Fixed(8);
		    }

			// The all-off command is built with "MARKer<>" instead of markerString.
			m_markerAOff = new ImmediateAction();
			m_markerAOff.CallbackDelegate = new Action( dataHandler.MarkerAllOff);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:" + measName + ":MARKer<>:AOFF");

			m_markerXSubCarrierArray = new IntParameterArray();
			m_markerXSubCarrierArray.Key ="MarkerXSubCarrier" ; 	
			m_markerXSubCarrierArray.Size = markerCount;
			m_markerXSubCarrierArray.DefaultValue = 0;
            m_markerXSubCarrierArray.SaveRecallType = SaveRecallType.AsPartOfDataset;

			for (int im = 0 ; im < markerCount ; im++)
			{
				// Element keys are the index as text, e.g. "0", "1", "2".
				m_markerXSubCarrierArray[im].Key  = "" + im ;
				m_markerXSubCarrierArray[im].DefaultValue = 0 ;
				m_markerXSubCarrierArray[ im ].MaxValue = int.MaxValue ;
				m_markerXSubCarrierArray[ im ].MinValue = int.MinValue ;
                // Both providers are built with a constant: 500 for a step and 1 for each knob
                // detent.
                m_markerXSubCarrierArray[im].StepProvider = new ConstantStepProvider(500);
                m_markerXSubCarrierArray[im].RpgProvider = new ConstantStepProvider(1);
            }
			SetScpiCommand(m_markerXSubCarrierArray, markerString +":X:SUBCarrier", false);    
			
			m_markerXDateTimeArray = new IntParameterArray();
			m_markerXDateTimeArray.Key ="MarkerXDateTime" ; 	
			m_markerXDateTimeArray.Size = markerCount;
			m_markerXDateTimeArray.DefaultValue = 0;
            m_markerXDateTimeArray.SaveRecallType = SaveRecallType.AsPartOfDataset;

			for (int im = 0 ; im < markerCount ; im++)
			{
				m_markerXDateTimeArray[im].Key  = "" + im ;
				m_markerXDateTimeArray[im].DefaultValue = 0 ;
				m_markerXDateTimeArray[ im ].MaxValue = int.MaxValue ;
				// Only this array has a lower bound of 0; the other two accept the full int range.
				m_markerXDateTimeArray[ im ].MinValue = 0 ;
			}
			SetScpiCommand(m_markerXDateTimeArray, markerString + ":X:DATetime", false);    
			
			m_markerXDateCountArray = new IntParameterArray();
			m_markerXDateCountArray.Key ="MarkerXDataCount" ; 	
			m_markerXDateCountArray.Size = markerCount;
			m_markerXDateCountArray.DefaultValue = 0;
            m_markerXDateCountArray.SaveRecallType = SaveRecallType.AsPartOfDataset;
			for (int im = 0 ; im < markerCount ; im++)
			{
				m_markerXDateCountArray[im].Key  = "" + im ;
				m_markerXDateCountArray[im].DefaultValue = 0 ;
				m_markerXDateCountArray[ im ].MaxValue = int.MaxValue ;
				m_markerXDateCountArray[ im ].MinValue = int.MinValue ;
                // Reuses the handler-driven providers from the X positions, so a step here uses
                // GetMarkerXStep() as well.
                m_markerXDateCountArray[im].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXDateCountArray[im].RpgProvider = new MarkerXRpgProvider(dataHandler);
			}
			
			// The six actions below are set up the same way and differ only in their callback and
			// SCPI suffix; IsArray is true, and each callback takes a single int index.
			m_markerMax = new ImmediateAction();
			m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
			m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
			m_markerMax.CallbackDelegate= new PeakSearchDelegate (dataHandler.PeakSearchMax); 			
			meas.ScpiExtender.SetImmediateActionCommand (m_markerMax ,markerString + ":MAXimum");			
							
			m_markerNextLower = new ImmediateAction();
			m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
			m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
			m_markerNextLower.CallbackDelegate= new PeakSearchDelegate (dataHandler.PeakSearchNext); 			
			meas.ScpiExtender.SetImmediateActionCommand (m_markerNextLower ,markerString  + ":MAXimum:NEXT");
							

			m_markerNextLeft = new ImmediateAction();
			m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
			m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
			m_markerNextLeft.CallbackDelegate= new PeakSearchDelegate (dataHandler.PeakSearchNextLeft); 			
			meas.ScpiExtender.SetImmediateActionCommand (m_markerNextLeft ,markerString  + ":MAXimum:LEFT");
						
			m_markerNextRight = new ImmediateAction();
			m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
			m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
			m_markerNextRight.CallbackDelegate= new PeakSearchDelegate (dataHandler.PeakSearchNextRight); 			
			meas.ScpiExtender.SetImmediateActionCommand (m_markerNextRight , markerString + ":MAXimum:RIGHt");
			
			m_markerMin = new ImmediateAction();
			m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
			m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
			m_markerMin.CallbackDelegate= new PeakSearchDelegate (dataHandler.PeakSearchMin); 			
			meas.ScpiExtender.SetImmediateActionCommand (m_markerMin ,markerString  + ":MINimum");
				
			m_markerPkToPk = new ImmediateAction();
			m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
			m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
			m_markerPkToPk.CallbackDelegate= new PeakSearchDelegate (dataHandler.PeakSearchPkToPk); 			
			meas.ScpiExtender.SetImmediateActionCommand (m_markerPkToPk ,markerString  + ":PTPeak");

            // Marker coupling from the base class is hidden from the customer in this measurement.
            m_markerCoupling.CustomerVisible = false;
		}

		/// <summary>
		/// Common signature of the peak-search callbacks; the int is the index passed by the array
		/// action.
		/// </summary>
		private delegate void PeakSearchDelegate (int index);

        /// <summary>
        /// Key-step provider for marker X that defers the step size to the data handler.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXStepProvider : INumericStepProvider<double>
        {
             private MarkerDataHandler m_markerDataHandler;
            public MarkerXStepProvider(MarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            /// <summary>
            /// Moves by stepCount whole steps, reading the step size on every call; curVal 10, step
            /// 2.5 and stepCount -2 give 5.
            /// </summary>
            public virtual  double GetNextValue(double curVal, int stepCount)
            {
                return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
            }
        }

        /// <summary>
        /// Knob provider for marker X; it works like MarkerXStepProvider but reads the handler's
        /// separate RPG step size.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXRpgProvider : INumericStepProvider<double>
        {
            private MarkerDataHandler m_markerDataHandler;
            public MarkerXRpgProvider(MarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                // With curVal 3, an RPG step of 0.5 and rpgCount 4, the result is 5.
                return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
            }
        }
    }
}
