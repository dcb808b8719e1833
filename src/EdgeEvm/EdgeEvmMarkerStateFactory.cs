/*
 * Sets up the EEVM measurement's markers, with an EVM trace and an extended list array and an
 * extended double array, through the base factory constructor. It then tunes the X parameter of
 * each marker for whole-symbol stepping. It also builds three settings of its own: a display
 * symbol offset, a display symbol interval and an interpolation on/off flag.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EdgeEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class EdgeEvmMarkerStateFactory : CommonMarkerStateFactory
    {
        #region Private member variables

        private IIntParameter m_dispSymbolOffset;
        private IIntParameter m_dispSymbolInterval;
        private IBooleanParameter m_interpolationOn;

        #endregion

        public EdgeEvmMarkerStateFactory(string scpiMeasNode, int markerCount, EdgeEvmMeasurement theMeas, EdgeEvmMarkerDataHandler dataHandler) :
            base("EEVM", markerCount, typeof(ExtendedListParameterArray), typeof(ExtendedDoubleParameterArray), MarkerTrace.EVM, dataHandler)
        {
            // Uses m_markerXArray from the base class and assumes it holds at least markerCount
            // entries; a shorter array would throw IndexOutOfRangeException.
            for (int i = 0; i < markerCount; i++)
            {
                m_markerXArray[i].RpgProvider = new ConstantStepProvider(1.0);
                m_markerXArray[i].StepProvider = new ConstantStepProvider(10);
                m_markerXArray[i].FormattedValueSuffix = "symbols";
            }
          
            m_dispSymbolOffset = new Keysight.SA.Data.IntParameter();
            m_dispSymbolOffset.DefaultValue = 0;
            m_dispSymbolOffset.Value = 0;
            // Offset spans 0 to 141 and interval spans 1 to 142. Nothing here ties the two
            // together, so offset 141 with interval 142 are each accepted.
            m_dispSymbolOffset.MaxValue = 141;
            m_dispSymbolOffset.MinValue = 0;
            m_dispSymbolOffset.Key = "DispSymbolOffset";
            m_dispSymbolOffset.FormatString = "{0:D}";
            m_dispSymbolOffset.DisplayName = "Symbol Offset";
            m_dispSymbolOffset.FormattedValueSuffix = "symbols";
            m_dispSymbolOffset.StepProvider = new ConstantStepProvider(10);
            m_dispSymbolOffset.RpgProvider = new ConstantStepProvider(1);

            m_dispSymbolInterval = new Keysight.SA.Data.IntParameter();
            // The default interval equals its maximum, 142, so the full range of symbols is the
            // starting value.
            m_dispSymbolInterval.DefaultValue = 142;
            m_dispSymbolInterval.Value = 142;
            m_dispSymbolInterval.MaxValue = 142;
            m_dispSymbolInterval.MinValue = 1;
            m_dispSymbolInterval.FormatString = "{0:D}";
            m_dispSymbolInterval.Key = "DispSymbolInterval";
            m_dispSymbolInterval.DisplayName = "I/Q Symbols";
            m_dispSymbolInterval.FormattedValueSuffix = "symbols";
            m_dispSymbolInterval.StepProvider = new ConstantStepProvider(10);
            m_dispSymbolInterval.RpgProvider = new ConstantStepProvider(1);

            m_interpolationOn = new BooleanParameter();
            m_interpolationOn.DisabledErrorMessage = "";
            m_interpolationOn.FormatProvider = null;
            // The initial formatted text "Off" agrees with the false Value set below.
            m_interpolationOn.FormattedValue = "Off";
            m_interpolationOn.Key = "InterpolationOn";
            ((ISetting)m_interpolationOn).SaveRecallType = Keysight.SA.Data.SaveRecallType.Marker;
            m_interpolationOn.DefaultValue = false;
            m_interpolationOn.Value = false;
            m_interpolationOn.WrapAround = true;
        }
    }
}
