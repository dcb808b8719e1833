/*
 * Builds the SCPI interface for limit lines: CALC:NFIG:LLIN[n]:DATA set and query, LLIN[n]:COUNt,
 * and CALC:CLIMits:FAIL. The LLIN numeric suffix selects a limit, and each handler turns it into a
 * zero-based index into the LimitType, LimitX, LimitUpper, LimitLower and LimitDisplay arrays of
 * the data dictionary. Over SCPI a limit is a flat list of frequency, value and segment-indicator
 * triplets. In storage it is an X list and a Y list, with gaps marked by points at a default value
 * of 1000 for upper limits or -1000 for lower. LimitDataCommand and LimitDataQuery convert between
 * the two forms.
 */
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Types;
using System.Collections;
using BriroDor.GPSA;
using BriroDor.Application;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    public class LimitScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        private NoiseFigureMeasurement m_Meas;
        public LimitScpiGenerator(BriroDor.InstInterfaces.IDataDictionary dic, NoiseFigureMeasurement theMeas)
            : base(dic)
        {
            m_Meas = theMeas;
        }


        public override void Generate(ScpiTree tree)
        {
            ScpiNode llNode = tree.FindNode(":CALC:NFIG:LLIN");
            // The LLIN node's numeric suffix is passed to both DATA and COUNt, so each one acts on
            // the limit chosen by the suffix.
            NumericSuffixDataElement numSuf = llNode.NumericSuffix;
            CommandUIAction setCommandAction;
            ScpiCommand setCommand;
            QueryUIAction getQueryAction;
            ScpiQuery getQuery;

            ListDataElement dataElem = new ListDataElement(new ListValue(new double[0]));
            // Limit list entries are parsed and printed with relative accuracy 4.
            DoubleDataElement doubleElem = new DoubleDataElement(0, AccuracyFactory.Relative(4));
            DecimalNumericParameter freqParam = new DecimalNumericParameter(doubleElem);
            ListParameter listParam = new ListParameter(dataElem);
            listParam.EnableAsciiListInput = true;
            listParam.EnableBlockInput = false;
            listParam.DoLittleEndian = false;
            listParam.OutputFormat = ListResponseFormat.Decimal;
            listParam.BlockElementType = typeof(byte);
            listParam.InputParameter = freqParam;
            listParam.OutputParameter = freqParam;

            // The set action passes the suffix value and the parsed list to LimitDataCommand, and
            // the query passes the suffix to LimitDataQuery.
            setCommandAction = new CommandUIAction((DelegateIntList)LimitDataCommand, (IScpiSetting)null, numSuf, dataElem);
            setCommand = new ScpiCommand(new ScpiParameter[] { listParam }, setCommandAction);
            getQueryAction = new QueryUIAction((ListDelegateInt)LimitDataQuery, dataElem, numSuf);
            getQuery = new ScpiQuery(null, getQueryAction, listParam);
            llNode.AddChild(new ScpiNode("DATA", setCommand, getQuery));

            // Count
            IntDataElement countElem = new IntDataElement(-1);
            CountLimitDelegate countCount = CountLimit;
            getQueryAction = new QueryUIAction(null, countCount, countElem, numSuf);
            DecimalNumericParameter<int> countParam = new DecimalNumericParameter<int>(countElem);
            // The empty parameter array means COUNt? takes no arguments and only returns the point
            // count.
            getQuery = new ScpiQuery(new ScpiParameter[0], getQueryAction, countParam);
            llNode.CustomerVisible = true;
            llNode.AddChild(new ScpiNode("COUNt", null, getQuery));

            // Fail
            BooleanDataElement failElem = new BooleanDataElement(true);
            getQueryAction = new QueryUIAction(null, (AnyLimitFailsDelegate)DoLimitsFail, failElem, null);
            BoolParameter failParam = new BoolParameter(failElem);
            getQuery = new ScpiQuery(null, getQueryAction, failParam);
            // The CLIMits node is created here under CALCulate, and FAIL has no suffix, so it
            // reports one result through the limit handler.
            ScpiNode clNode = tree.FindNode("CALCulate").AddChild(new ScpiNode("CLIMits", null));
            clNode.AddChild(new ScpiNode("FAIL", null, getQuery));

        }

        /// <summary>
        /// Turns triplets into stored points. For an upper limit, input 1e9,2,1, 2e9,3,0 gives
        /// (1e9,2), then (LastX,DefaultValue) and (2e9,DefaultValue), then (2e9,3). The resulting X
        /// and Y lists are sorted and written to the arrays.
        /// </summary>
        public void LimitDataCommand(int limitNum, ListValue lv)
        {

            IEnumParameterArray limitType = m_Data.SafeGet<IEnumParameterArray>("LimitType");
            IListParameterArray limitX = m_Data.SafeGet<IListParameterArray>("LimitX");
            IListParameterArray limitYUpper = m_Data.SafeGet<IListParameterArray>("LimitUpper");
            IListParameterArray limitYLower = m_Data.SafeGet<IListParameterArray>("LimitLower");
            IBooleanParameterArray limitDisplay = m_Data.SafeGet<IBooleanParameterArray>("LimitDisplay");

            // limitNum is the 1-based SCPI suffix, and the limit type decides whether gap
            // placeholders use 1000 or -1000.
            var isUpper = (LimitUpperLower)limitType[limitNum - 1].Value == LimitUpperLower.Upper;
            var limitPoints = new XYList(isUpper ? 1000 : -1000);
            double[] limitXY = (double[])lv.ToArray();
            // The bound admits only complete triplets, so one or two trailing values are ignored,
            // and an empty list stores empty X and Y lists.
            for (int i = 0; i < limitXY.Length - 2; i += 3)
            {
                // A zero segment indicator means invalid limits until the next non-zero segment indicator.  So add a null point at the same frequency and then
                // continue on after the next invalid segment indicator.
                if (i != 0 && limitXY[i + 2] == 0)
                {
                    // The first triplet's indicator is never checked, because i != 0 keeps a zero
                    // there from adding a gap before any point exists.
                    limitPoints.Add(new XYPair(limitPoints.LastX, limitPoints.DefaultValue));
                    limitPoints.Add(new XYPair(limitXY[i], limitPoints.DefaultValue));
                }
                limitPoints.Add(new XYPair(limitXY[i], limitXY[i + 1]));
            }
            double[] x = new double[limitPoints.Length];
            double[] y = new double[limitPoints.Length];
            for (int i = 0; i < limitPoints.Length; i++)
            {
                x[i] = limitPoints[i].X;
                y[i] = limitPoints[i].Y;
            }
            ArraySorting sorting = new ArraySorting();
            sorting.StableIncremental(x, y);

            //Fill Other limit data into arrays
            limitX[limitNum - 1].Value = new ListValue(x);
            // The same Y list goes into both the upper and lower arrays, and LimitDataQuery later
            // reads only the one that matches the limit type.
            limitYUpper[limitNum - 1].Value = new ListValue(y);
            limitYLower[limitNum - 1].Value = new ListValue(y);
            // Writing data also turns on display of that limit.
            limitDisplay[limitNum - 1].Value = true;

        }


        /// <summary>
        /// Reverses LimitDataCommand by dropping points whose Y equals the default value and giving
        /// the next kept point segment 0. The stored upper-limit points (1e9,2), (1e9,1000),
        /// (2e9,1000), (2e9,3) come back as 1e9,2,1, 2e9,3,0. A real limit value of exactly 1000
        /// (upper) or -1000 (lower) is dropped too.
        /// </summary>
        public ListValue LimitDataQuery(int limitNum)
        {
            IEnumParameterArray limitType = m_Data.SafeGet<IEnumParameterArray>("LimitType");
            IListParameterArray limitX = m_Data.SafeGet<IListParameterArray>("LimitX");
            IListParameterArray limitYUpper = m_Data.SafeGet<IListParameterArray>("LimitUpper");
            IListParameterArray limitYLower = m_Data.SafeGet<IListParameterArray>("LimitLower");
            var isUpper = (LimitUpperLower)limitType[limitNum - 1].Value == LimitUpperLower.Upper;
            var defaultValue = isUpper ? 1000 : -1000;

            ArrayList freqList = new ArrayList();
            ArrayList yList = new ArrayList();
            ArrayList seg = new ArrayList();

            var freqListParameter = limitX[limitNum - 1];
            double[] rowFreqs = (double[])freqListParameter.Value.ToArray();
            double[] rowYValues = (double[])(isUpper ? limitYUpper[limitNum - 1] : limitYLower[limitNum - 1]).Value.ToArray();
            // Starts true so the first kept point gets segment 1, even if placeholders come before
            // it.
            bool lastSegValid = true;

            // Strip out the default (1000,-1000) limits.
            for (int j = 0; j < rowFreqs.Length; j++)
            {
                if (rowYValues[j] == defaultValue)
                {
                    lastSegValid = false;
                    continue;
                }
                freqList.Add(rowFreqs[j]);
                yList.Add(rowYValues[j]);
                seg.Add(lastSegValid ? 1.0 : 0.0);
                lastSegValid = true;
            }

            // Load the Frequency, Y Value, Segment parameter triplets into one list.
            double[] limitList = new double[freqList.Count * 3];
            // Each kept point fills three slots, so point j sits at indexes 3j, 3j+1 and 3j+2.
            for (int j = 0; j < freqList.Count; j++)
            {
                limitList[3 * j] = (double)freqList[j];
                limitList[3 * j + 1] = (double)yList[j];
                limitList[3 * j + 2] = (double)seg[j];
            }
            return new ListValue(limitList);
        }


        /// <summary>
        /// Counts stored X points, placeholders included. After a gap, this can be larger than the
        /// number of triplets DATA? returns, for example 4 against 2 in the example above.
        /// </summary>
        private int CountLimit(int limitNum)
        {
            int limitIndex = limitNum - 1;
            IListParameterArray x = m_Data.SafeGet<IListParameterArray>("LimitX");
            return x[limitIndex].Value.Length;
        }


        private bool DoLimitsFail()
        {
            // Only result code 2 counts as a failure; any other code returns false.
            int anyLimitFails = m_Meas.LimitHandler.CLimit();
            if (anyLimitFails == 2) // 2 = Limits Fail
                return true;

            return false;
        }

        /// <summary>
        /// Signatures that the UI actions bind to, with the LLIN suffix arriving as an int limit
        /// number.
        /// </summary>
        private delegate bool AnyLimitFailsDelegate();
        
        // get method: returns number of points in limit x table
        private delegate int CountLimitDelegate(int limitNum);

        // set method takes in row number and list value for entire row
        private delegate void DelegateIntList(int limitNum, ListValue list);

        // get method returns list for entire row
        private delegate ListValue ListDelegateInt(int limitNum);

    }
}
