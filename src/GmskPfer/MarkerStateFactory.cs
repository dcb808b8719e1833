using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// The subclass of CommonMarkerStateFactory for pfer
    /// </summary>
    [DesignerCategory("")]
    public class MarkerStateFactory : CommonMarkerStateFactory
    {
        #region Constructors

        /// <summary>
        /// Standard constructor for the pfer marker state factory.
        /// </summary>
        /// <param name="scpiNode">The scpi node for this state factory.</param>
        /// <param name="markerCount">The number of markers.</param>
        /// <param name="theMeas">The host Pfer measurement.</param>
        /// <param name="dataHandler">The pfer-specific data handler for driving the markers.</param>
        public MarkerStateFactory(string scpiNode, int markerCount, PferMeas theMeas, PferMarkerDataHandler dataHandler)
            : base(scpiNode, markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.PhaseError, dataHandler)
        {
            // Every marker index up to markerCount gets the same X stepping, so the count must not
            // exceed the size of the base marker arrays.
            for (int i = 0; i < markerCount; i++)
            {
                // Step keys move a marker 10 units at a time and the knob moves it by 1; the
                // suffix marks these units as bits.
                m_markerXArray[i].StepProvider = new ConstantStepProvider(10);
                m_markerXArray[i].RpgProvider = new ConstantStepProvider(1);
                m_markerXArray[i].FormattedValueSuffix = "bits";
            }
        }
        #endregion
    }
}
