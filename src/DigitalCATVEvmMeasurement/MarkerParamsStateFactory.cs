/*
 * Sets up the EVM measurement's marker parameters by extending the common marker factory. The base
 * constructor receives the marker count, the EVM trace and the shared MarkerDataHandler. The
 * constructor then sets up the inherited per-marker X arrays, adds an integer X-symbol array and
 * registers seven immediate actions. Those actions are all-off plus six searches, and each calls a
 * method on the same handler and is bound to a SCPI command. The two nested providers ask the
 * handler for its step size on every step. A step size changed in the handler therefore applies to
 * the next key or knob step without rebuilding any parameter.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class MarkerParamsStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Key-step provider for marker X. Each call reads the current step from the handler and
        /// moves by stepCount whole steps, so a negative count moves down. Example: curVal 10.0,
        /// handler step 0.5, stepCount -3 gives 10.0 + (-3 × 0.5) = 8.5.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private MarkerDataHandler m_markerDataHandler;

            public MarkerXStepProvider(MarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            public virtual double GetNextValue(double curVal, int stepCount)
            {
                return curVal + stepCount * m_markerDataHandler.GetMarkerXStep();
            }
        }
        
        /// <summary>
        /// Knob (RPG) provider for marker X. It works the same way as the key-step provider but
        /// multiplies rpgCount by the handler's RPG step instead. Example: curVal 2.0, RPG step
        /// 0.01, rpgCount 5 gives 2.05.
        /// </summary>
        [DesignerCategory("")]
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private MarkerDataHandler m_markerDataHandler;

            public MarkerXRpgProvider(MarkerDataHandler markerDataHandler)
            {
                m_markerDataHandler = markerDataHandler;
            }

            public virtual double GetNextValue(double curVal, int rpgCount)
            {
                return curVal + rpgCount * m_markerDataHandler.GetMarkerXRpgStep();
            }
        }

        /// <summary>
        /// Integer X position per marker, one element per marker, keyed by the marker index as a
        /// string.
        /// </summary>
        private IIntParameterArray m_markerXSymbolArray;
        /// <summary>
        /// The six search actions below are all array actions whose callbacks receive a marker
        /// index.
        /// </summary>
        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerPkToPk;
        /// <summary>
        /// m_markerXArray, m_markerAOff and m_markerCoupling are not declared here and come from
        /// the base class, which must already have created them from markerCount before this body
        /// runs.
        /// </summary>
        public MarkerParamsStateFactory(DigitalCATVEvmMeasurement meas, int markerCount, MarkerDataHandler dataHandler)
            : base("EVM", markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.EVM, dataHandler)
        {
            // markerCount is written inside the brackets. For example, 4 markers give
            // ":CALCulate:EVM:MARKer<4>", and every per-marker command below is appended to this
            // prefix.
            string markerPath = ":CALCulate:EVM:MARKer<" + markerCount + ">";

            //Marker X
            for (int i = 0; i < markerCount; i++)
            {
                // Each marker X starts at 0.0 and is shown with fixed 8-digit accuracy. Each
                // element gets its own provider instances, but all of them share the one handler.
                m_markerXArray[i].DefaultValue = 0.0;
                m_markerXArray[i].Value = 0.0;
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(dataHandler);
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider( dataHandler);
                m_markerXArray[i].Accuracy = AccuracyFactory.Fixed(8);
            }

            //Marker AOff
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new System.Action(dataHandler.MarkerAllOff);
            // This command uses empty brackets rather than markerPath, so it is registered apart
            // from the per-marker prefix.
            meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:EVM:MARKer<>:AOFF");

            //Marker X Symbol
            m_markerXSymbolArray = new IntParameterArray();
            // The array's key is the shared constant from NameStrings, and the array is marked for
            // instrument-state and recent-state save/recall.
            m_markerXSymbolArray.Key = NameStrings.MarkerXSymbol;
            m_markerXSymbolArray.Size = markerCount;
            m_markerXSymbolArray.DefaultValue = 0;
            m_markerXSymbolArray.SaveRecallType = SaveRecallType.InstrumentStateAndRecentStateArchive;
            for (int i = 0; i < markerCount; i++)
            {
                m_markerXSymbolArray[i].Key = i.ToString();
                m_markerXSymbolArray[i].DefaultValue = 0;
                // The full int range is allowed, so no clamping applies. A key step moves 500
                // symbols and a knob click moves 1.
                m_markerXSymbolArray[i].MaxValue = int.MaxValue;
                m_markerXSymbolArray[i].MinValue = int.MinValue;
                m_markerXSymbolArray[i].StepProvider = new ConstantStepProvider(500);
                m_markerXSymbolArray[i].RpgProvider = new ConstantStepProvider(1);
            }
            SetScpiCommand(m_markerXSymbolArray, markerPath + ":X:SYMBol", false);

            // Marker Search
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMax);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMax, markerPath + ":MAXimum");

            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            m_markerNextLower.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNext);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLower, markerPath + ":MAXimum:NEXT");

            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextLeft);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextLeft, markerPath + ":MAXimum:LEFT");

            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchNextRight);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerNextRight, markerPath + ":MAXimum:RIGHt");

            m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchMin);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerMin, markerPath + ":MINimum");

            m_markerPkToPk = new ImmediateAction();
            m_markerPkToPk.CustomerVisible = true;
            m_markerPkToPk.DisabledErrorMessage = "";
            m_markerPkToPk.IsArray = true;
            m_markerPkToPk.MethodParameters = null;
            m_markerPkToPk.ScpiParameters = null;
            m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(dataHandler.PeakSearchPkToPk);
            meas.ScpiExtender.SetImmediateActionCommand(m_markerPkToPk, markerPath + ":PTPeak");

            // Coupling stays in the base marker set but is hidden from the user for this
            // measurement.
            m_markerCoupling.CustomerVisible = false;
        }

        /// <summary>
        /// The signature every search callback must match: the handler methods take the index of
        /// the marker to move.
        /// </summary>
        private delegate void PeakSearchDelegate(int index);
    }
}
