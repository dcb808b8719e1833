/*
 * Replaces the noise figure marker Y branch of a SCPI tree with a query-only node that answers
 * with trace values from the marker data handler. ConnectSpidermanStandard needs
 * CALCulate:NFIGure:MARKer to exist already, because it looks those nodes up by name and deletes
 * the existing Y child before adding its own. The marker's numeric suffix is passed to
 * QueryMarkerValue, which returns one or two values depending on the marker Y type setting.
 */
using System.Text;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureMarkerScpiShim
    {
        private IOnOffParameter _markerYType;
        private NoiseFigureMarkerDataHandler _markerHandler;

        public NoiseFigureMarkerScpiShim(InstInterfaces.IDataDictionary data, NoiseFigureMarkerDataHandler mkrHandler)
        {
            _markerYType = data.SafeGet<IOnOffParameter>(NameStrings.MarkerYType);
            _markerHandler = mkrHandler;
        }
        private delegate ListValue ListDelegate(int number);
        public void ConnectSpidermanStandard(ScpiTree tree)
        {
            // The query replies with an ASCII list whose elements go through the decimal numeric
            // parameter. ASCII list input is enabled and block input is off.
            ListDataElement markerList = new ListDataElement(new ListValue(new double[0]));
            DoubleDataElement markerValue = new DoubleDataElement(0, AccuracyFactory.Relative(4));
            DecimalNumericParameter numScpiParam = new DecimalNumericParameter(markerValue);
            ListParameter listScpiParamQ = new ListParameter(markerList);
            listScpiParamQ.EnableAsciiListInput = true;
            listScpiParamQ.EnableBlockInput = false;
            listScpiParamQ.DoLittleEndian = false;
            listScpiParamQ.OutputFormat = ListResponseFormat.Ascii;
            listScpiParamQ.BlockElementType = typeof(byte);
            listScpiParamQ.InputParameter = numScpiParam;
            listScpiParamQ.OutputParameter = numScpiParam;

            ScpiNode calculate = tree.Root.FindChild("CALCulate");
            ScpiNode nFig = calculate.FindChild("NFIGure");
            ScpiNode marker = nFig.FindChild("MARKer");
            ScpiNode markerY = marker.FindChild("Y");
            marker.DeleteGrandchild(markerY);

            // The n of MARKer<n> arrives in QueryMarkerValue as its number argument.
            NumericSuffixDataElement numSuffix = marker.NumericSuffix;

            ListDelegate getYValue = QueryMarkerValue;
            QueryUIAction markerQueryAction = new QueryUIAction(getYValue, markerList, numSuffix);
            // Passing null for the command makes the new Y node answer only queries.
            ScpiQuery getYQuery = new ScpiQuery(null, markerQueryAction, listScpiParamQ);
            marker.AddChild("Y", null, getYQuery);
        }
        private ListValue QueryMarkerValue(int number)
        {
            // When the Y type is on, the reply holds two values, trace 0 then trace 1. Otherwise
            // it holds one value from the selected trace.
            if (_markerYType.Value == OnOffValue.On)
            {
                double[] yValue = new double[2];
                yValue[0] = _markerHandler.GetTraceValues(number, 0);
                yValue[1] = _markerHandler.GetTraceValues(number, 1);
                return new ListValue(yValue);
            }
            else
            {
                double[] yValue = new double[1];
                yValue[0] = _markerHandler.GetSelectedTraceValue(number);
                return new ListValue(yValue);
            }
        }
    }
}
