using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Utils;
using Command = Keysight.Ccl.Api.UI.Scpi.ScpiCommand;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.Ccl.Api.UI;
using Query = Keysight.Ccl.Api.UI.Scpi.ScpiQuery;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// Routes each SCPI query variant into one of three command delegates, passing its selection
    /// only through the four shared integer parameters.
    /// </summary>
    internal class FlexCapMeasReadFetch : MeasReadFetch
    {
        /// <summary>
        /// The four delegate shapes match the four query node layouts. Each takes the fetch suffix
        /// index first, then whichever of acquisition number, step number and bitmap that layout
        /// carries.
        /// </summary>
        public delegate ListValue MeasReadFetchAcqAndStepAverageNumDelegate(int index, int acqNumber, int stepNumber);
        public delegate ListValue MeasReadFetchAcqAndStepDelegate(int index, int acqNumber, int stepNumber, int measBitmap);
        public delegate ListValue MeasReadFetchAcqDelegate(int index, int acqNumber, int measBitmap);
        public delegate ListValue MeasReadFetchAllDelegate(int index, int measBitmap);

        /// <summary>
        /// Each event is subscribed once in ConnectScpi and passed to a query node as that node's
        /// callback.
        /// </summary>
        public event MeasReadFetchAcqAndStepDelegate OnMeasureAcqAndStep;
        public event MeasReadFetchAcqAndStepDelegate OnReadAcqAndStep;
        public event MeasReadFetchAcqAndStepDelegate OnFetchAcqAndStep;

        public event MeasReadFetchAcqAndStepDelegate OnMeasureBasicIQIAmp;
        public event MeasReadFetchAcqAndStepDelegate OnReadBasicIQIAmp;
        public event MeasReadFetchAcqAndStepDelegate OnFetchBasicIQIAmp;

        public event MeasReadFetchAcqAndStepDelegate OnMeasureBasicIQQPhase;
        public event MeasReadFetchAcqAndStepDelegate OnReadBasicIQQPhase;
        public event MeasReadFetchAcqAndStepDelegate OnFetchBasicIQQPhase;

        public event MeasReadFetchAcqAndStepAverageNumDelegate OnMeasureAcqAndStepAverageNum;
        public event MeasReadFetchAcqAndStepAverageNumDelegate OnReadAcqAndStepAverageNum;
        public event MeasReadFetchAcqAndStepAverageNumDelegate OnFetchAcqAndStepAverageNum;

        public event MeasReadFetchAcqDelegate OnMeasureAcq;
        public event MeasReadFetchAcqDelegate OnReadAcq;
        public event MeasReadFetchAcqDelegate OnFetchAcq;


        public event MeasReadFetchAllDelegate OnMeasureAll;
        public event MeasReadFetchAllDelegate OnReadAll;
        public event MeasReadFetchAllDelegate OnFetchAll;


        /// <summary>
        /// These three delegates produce the query results. Every handler sets the shared selection
        /// parameters before calling one of them.
        /// </summary>
        private readonly ListValueQueryDelagate _measCommand;
        private readonly ListValueQueryDelagate _readCommand;
        private readonly ListValueQueryDelagate _fetchCommand;


        /// <summary>
        /// The three suffix elements are single instances shared by every node built here, so all
        /// keyword variants read the same suffix storage.
        /// </summary>
        private SANumericSuffixDataElement m_AcquisitionNumericSuffix = new SANumericSuffixDataElement(false, 135, false);
        private SANumericSuffixDataElement m_AnalysisStepNumericSuffix = 
                      new SANumericSuffixDataElement(false, 405, false);
        private SANumericSuffixDataElement m_FetchSuffix = 
                      new SANumericSuffixDataElement(false, 3, false);

        /// <summary>
        /// These parameters are looked up once by name in the constructor and written on every
        /// query through UpdateMeasReadFetchParameter.
        /// </summary>
        private IMeasurement m_theMeas = null;
        private IIntParameter m_MeasReadFetchAcqNumber = null;
        private IIntParameter m_MeasReadFetchStepNumber = null;
        private IIntParameter m_MeasReadFetchType = null;
        private IIntParameter m_MeasReadFecthMeasBitmap = null;

        /// <summary>
        /// Passes the measurement's SCPI name and the update delegate to the base class, which
        /// supplies _nodeName. The other three delegates are kept for the handlers.
        /// </summary>
        public FlexCapMeasReadFetch(IMeasurement meas, ListValueQueryDelagate update, ListValueQueryDelagate measCommand, ListValueQueryDelagate readCommand, ListValueQueryDelagate fetchCommand)
            : base(meas.ScpiName, 3, false, update)
        {
            this.m_theMeas = meas;
            this.m_MeasReadFetchAcqNumber = meas.DataDictionary.SafeGet<IIntParameter>("MeasReadFetchAcquisitionNumber");
            this.m_MeasReadFetchStepNumber = meas.DataDictionary.SafeGet<IIntParameter>("MeasReadFetchAnalysisStepNumber");
            this.m_MeasReadFetchType = meas.DataDictionary.SafeGet<IIntParameter>("MeasReadFetchBasicIQBinary");
            this.m_MeasReadFecthMeasBitmap = meas.DataDictionary.SafeGet<IIntParameter>("MeasReadFetchMeasBitmap");
            
            // No SCPI nodes exist yet; ConnectScpi must be called to register them.
            this._measCommand = measCommand;
            this._readCommand = readCommand;
            this._fetchCommand = fetchCommand;
        }

        /// <summary>
        /// The events must be subscribed before the CreateXxxScpiNode calls below. Reading an event
        /// inside the class yields the delegate instance at that moment, so reversing the order
        /// would give each node null.
        /// </summary>
        public override void ConnectScpi(ScpiTree theTree)
        {
            this.OnMeasureAcq += this.FlexCapMeasReadFetch_OnMeasrueAcq;
            this.OnReadAcq += this.FlexCapMeasReadFetch_OnReadAcq;
            this.OnFetchAcq += this.FlexCapMeasReadFetch_OnFetchAcq;

            this.OnMeasureAcqAndStepAverageNum += this.FlexCapMeasReadFetch_OnMeasreAcqAndStepAverageNum;
            this.OnReadAcqAndStepAverageNum += this.FlexCapMeasReadFetch_OnReadAcqAndStepAverageNum;
            this.OnFetchAcqAndStepAverageNum += this.FlexCapMeasReadFetch_OnFetchAcqAndStepAverageNum;

            this.OnMeasureAcqAndStep += this.FlexCapMeasReadFetch_OnMeasrueAcqAndStep;
            this.OnReadAcqAndStep += this.FlexCapMeasReadFetch_OnReadAcqAndStep;
            this.OnFetchAcqAndStep += this.FlexCapMeasReadFetch_OnFetchAcqAndStep;

            this.OnMeasureBasicIQIAmp += this.FlexCapMeasReadFetch_OnMeasrueBasicIQIAmp;
            this.OnReadBasicIQIAmp += this.FlexCapMeasReadFetch_OnReadBasicIQIAmp;
            this.OnFetchBasicIQIAmp += this.FlexCapMeasReadFetch_OnFetchBasicIQIAmp;

            this.OnMeasureBasicIQQPhase += this.FlexCapMeasReadFetch_OnMeasureBasicIQQPhase;
            this.OnReadBasicIQQPhase += this.FlexCapMeasReadFetch_OnReadBasicIQQPhase;
            this.OnFetchBasicIQQPhase += this.FlexCapMeasReadFetch_OnFetchBasicIQQPhase;

            this.OnMeasureAll += this.FlexCapMeasReadFetch_OnMeasureAll;
            this.OnReadAll += this.FlexCapMeasReadFetch_OnReadAll;
            this.OnFetchAll += this.FlexCapMeasReadFetch_OnFetchAll;

            // Builds nodes of the form MEASure:<name>, with the fetch suffix on the <name> level
            // and an optional bitmap argument.
            this.CreateScpiNode(theTree, "MEASure:" + this._nodeName, this.OnMeasureAll);
            this.CreateScpiNode(theTree, "READ:" + this._nodeName, this.OnReadAll);
            this.CreateScpiNode(theTree, "FETCh:" + this._nodeName, this.OnFetchAll);

            // Builds the :ACQuire variants, with an acquisition suffix on ACQuire and the fetch
            // suffix one level up on <name>.
            this.CreateAcqScpiNode(theTree, "MEASure:" + this._nodeName + ":ACQuire", this.OnMeasureAcq);
            this.CreateAcqScpiNode(theTree, "READ:" + this._nodeName + ":ACQuire", this.OnReadAcq);
            this.CreateAcqScpiNode(theTree, "FETCh:" + this._nodeName + ":ACQuire", this.OnFetchAcq);

            // Builds the :ACQuire:ASTep variants, which carry three numeric suffixes and an
            // optional bitmap argument.
            this.CreateAcqAndStepScpiNode(theTree, "MEASure:" + this._nodeName + ":ACQuire:ASTep", this.OnMeasureAcqAndStep);
            this.CreateAcqAndStepScpiNode(theTree, "READ:" + this._nodeName + ":ACQuire:ASTep", this.OnReadAcqAndStep);
            this.CreateAcqAndStepScpiNode(theTree, "FETCh:" + this._nodeName + ":ACQuire:ASTep", this.OnFetchAcqAndStep);

            // Builds the binary BIQData nodes. IAMPlitude handlers send type 1 and QPHase handlers
            // send type 2.
            this.CreateAcqAndStepBinaryScpiNode(theTree, "MEASure:" + this._nodeName + ":ACQuire:ASTep:BIQData:IAMPlitude", this.OnMeasureBasicIQIAmp);
            this.CreateAcqAndStepBinaryScpiNode(theTree, "READ:" + this._nodeName + ":ACQuire:ASTep:BIQData:IAMPlitude", this.OnReadBasicIQIAmp);
            this.CreateAcqAndStepBinaryScpiNode(theTree, "FETCh:" + this._nodeName + ":ACQuire:ASTep:BIQData:IAMPlitude", this.OnFetchBasicIQIAmp);

            this.CreateAcqAndStepBinaryScpiNode(theTree, "MEASure:" + this._nodeName + ":ACQuire:ASTep:BIQData:QPHase", this.OnMeasureBasicIQQPhase);
            this.CreateAcqAndStepBinaryScpiNode(theTree, "READ:" + this._nodeName + ":ACQuire:ASTep:BIQData:QPHase", this.OnReadBasicIQQPhase);
            this.CreateAcqAndStepBinaryScpiNode(theTree, "FETCh:" + this._nodeName + ":ACQuire:ASTep:BIQData:QPHase", this.OnFetchBasicIQQPhase);

            // Builds the :AVERage leaves, which take no argument; their handlers always send
            // bitmap int.MaxValue and type 3.
            this.CreateAcqAndStepAverageNumScpiNode(theTree, "MEASure:" + this._nodeName + ":ACQuire:ASTep:AVERage", this.OnMeasureAcqAndStepAverageNum);
            this.CreateAcqAndStepAverageNumScpiNode(theTree, "READ:" + this._nodeName + ":ACQuire:ASTep:AVERage", this.OnReadAcqAndStepAverageNum);
            this.CreateAcqAndStepAverageNumScpiNode(theTree, "FETCh:" + this._nodeName + ":ACQuire:ASTep:AVERage", this.OnFetchAcqAndStepAverageNum);
        }

        /// <summary>
        /// Unlike the other suffixed handlers, the average handlers do not check index. They pass
        /// it straight to the command delegate.
        /// </summary>
        private ListValue FlexCapMeasReadFetch_OnMeasreAcqAndStepAverageNum(int index, int acqNumber, int stepNumber)
        {
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, int.MaxValue, 3);
            return this._measCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnReadAcqAndStepAverageNum(int index, int acqNumber, int stepNumber)
        {
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, int.MaxValue, 3);
            return this._readCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnFetchAcqAndStepAverageNum(int index, int acqNumber, int stepNumber)
        {
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, int.MaxValue, 3);
            return this._fetchCommand(index);
        }

        private void UpdateMeasReadFetchParameter(int acqNum, int stepNum, int measBitmap, int type)
        {
            m_MeasReadFetchAcqNumber.Value = acqNum;
            m_MeasReadFetchStepNumber.Value = stepNum;
            m_MeasReadFecthMeasBitmap.Value = measBitmap;
            m_MeasReadFetchType.Value = type;
        }

        /// <summary>
        /// Answers only when the fetch suffix index is 1. Any other index gets an empty byte list,
        /// and the shared parameters and command are left alone.
        /// </summary>
        private ListValue FlexCapMeasReadFetch_OnFetchBasicIQQPhase(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new byte[] { });
            }
            else
            {
                // Type 2 marks a Q phase request, for example
                // FETCh:<name>1:ACQuire3:ASTep2:BIQData:QPHase?, which sets acquisition 3 and step
                // 2.
                UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 2);
                return this._fetchCommand(index);
            }
        }

        private ListValue FlexCapMeasReadFetch_OnReadBasicIQQPhase(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new byte[] { });
            }
            else
            {
                UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 2);
                return this._readCommand(index);
            }
        }

        private ListValue FlexCapMeasReadFetch_OnMeasureBasicIQQPhase(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new byte[] { });
            }
            else
            {
                UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 2);
                return this._measCommand(index);
            }
        }

        /// <summary>
        /// Per-acquisition queries with an index other than 1 return an empty float list, which
        /// suits the CSV output format.
        /// </summary>
        private ListValue FlexCapMeasReadFetch_OnFetchAcq(int index, int acqNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new float[] { });
            }
            // The step number is forced to 0 because this node has no step suffix.
            UpdateMeasReadFetchParameter(acqNumber, 0, measBitmap, 0);
            return this._fetchCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnReadAcq(int index, int acqNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new float[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, 0, measBitmap, 0);
            return this._readCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnMeasrueAcq(int index, int acqNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new float[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, 0, measBitmap, 0);
            return this._measCommand(index);
        }

        /// <summary>
        /// Whole-result queries reset acquisition and step to 0 and take any index. The bitmap is
        /// int.MaxValue unless the optional argument supplies one.
        /// </summary>
        private ListValue FlexCapMeasReadFetch_OnFetchAll(int index, int measBitmap)
        {
            UpdateMeasReadFetchParameter(0, 0, measBitmap, 0);
            return this._fetchCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnReadAll(int index, int measBitmap)
        {
            UpdateMeasReadFetchParameter(0, 0, measBitmap, 0);
            return this._readCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnMeasureAll(int index, int measBitmap)
        {
            UpdateMeasReadFetchParameter(0, 0, measBitmap, 0);
            return this._measCommand(index);
        }

        /// <summary>
        /// The acquisition-and-step CSV queries also use type 0, like the acquisition-only and
        /// whole-result ones, and differ only in the step number sent.
        /// </summary>
        private ListValue FlexCapMeasReadFetch_OnFetchAcqAndStep(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new float[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 0);
            return this._fetchCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnReadAcqAndStep(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new float[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 0);
            return this._readCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnMeasrueAcqAndStep(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new float[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 0);
            return this._measCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnFetchBasicIQIAmp(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new byte[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 1);
            return this._fetchCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnReadBasicIQIAmp(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new byte[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 1);
            return this._readCommand(index);
        }

        private ListValue FlexCapMeasReadFetch_OnMeasrueBasicIQIAmp(int index, int acqNumber, int stepNumber, int measBitmap)
        {
            if (index != 1)
            {
                return new ListValue(new byte[] { });
            }
            UpdateMeasReadFetchParameter(acqNumber, stepNumber, measBitmap, 1);
            return this._measCommand(index);
        }

        /// <summary>
        /// Resets the output format of the shared ScpiListQuery.ListQueryParameter to big-endian
        /// ASCII CSV, then builds a query that uses that shared parameter. Every CSV node created
        /// afterwards overwrites these same settings.
        /// </summary>
        private ScpiNode CreateScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAllDelegate listQuery)
        {
            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.AsciiCsv;
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;
            // A fresh bitmap element per node starts at int.MaxValue. It is the value sent when
            // the query gives no argument.
            IntDataElement measBitmap = new IntDataElement(int.MaxValue);

            // The settings line up in order with the delegate's parameters: fetch suffix as index,
            // then bitmap.
            var setting = new DataElement[] { m_FetchSuffix, measBitmap };
            var action = new QueryUIAction(listQuery, ScpiListQuery.ListQueryParameter.DataElement, setting);
            // The bitmap is the query's only argument and is optional, so for example
            // FETCh:<name>? and FETCh:<name>? 5 both work.
            var query = new Query(new ScpiParameter[] { new DecimalNumericParameter<int>(measBitmap) { IsOptional = true } }, action, ScpiListQuery.ListQueryParameter);

            var node = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null as Command, query);
            // The suffix goes on the leaf, so FETCh:<name>2? sets m_FetchSuffix to 2 before the
            // handler reads it as index.
            node.NumericSuffix = m_FetchSuffix;
            return node;
        }

        /// <summary>
        /// Same as CreateScpiNode, except that the acquisition suffix sits on the leaf and the
        /// fetch suffix moves to its parent.
        /// </summary>
        private ScpiNode CreateAcqScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqDelegate listQuery)
        {
            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.AsciiCsv;
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;
            IntDataElement measBitmap = new IntDataElement(int.MaxValue);

            var setting = new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, measBitmap };
            var action = new QueryUIAction(listQuery, ScpiListQuery.ListQueryParameter.DataElement, setting);
            var query = new Query(new ScpiParameter[] { new DecimalNumericParameter<int>(measBitmap) { IsOptional = true } }, action, ScpiListQuery.ListQueryParameter);

            var node = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null as Command, query);
            // Counting up from ACQuire, the parent is the <name> level that the CreateScpiNode
            // call already created with the same suffix element.
            node.Parent.NumericSuffix = m_FetchSuffix;
            node.NumericSuffix = m_AcquisitionNumericSuffix;
            return node;
        }

        /// <summary>
        /// Uses the shared CSV list parameter but takes no argument. The settings hold only the
        /// three suffixes, matching the three-integer delegate. The bitmap element created here is
        /// not placed in the settings.
        /// </summary>
        private ScpiNode CreateAcqAndStepAverageNumScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqAndStepAverageNumDelegate listQuery)
        {
            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.AsciiCsv;
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;
            IntDataElement measBitmap = new IntDataElement(int.MaxValue);

            var setting = new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix };
            var action = new QueryUIAction(listQuery, ScpiListQuery.ListQueryParameter.DataElement, setting);
            // A null parameter array leaves the AVERage query without arguments.
            var query = new Query(null, action, ScpiListQuery.ListQueryParameter);

            var node = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null as Command, query);
            // From AVERage, one level up is ASTep (step suffix), two is ACQuire (acquisition) and
            // three is <name> (fetch).
            node.Parent.Parent.Parent.NumericSuffix = m_FetchSuffix;
            node.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            node.Parent.NumericSuffix = m_AnalysisStepNumericSuffix;
            return node;
        }

        /// <summary>
        /// Places the step suffix on the ASTep leaf and the acquisition and fetch suffixes on the
        /// two levels above it. The optional bitmap argument follows the same pattern as the other
        /// CSV nodes.
        /// </summary>
        private ScpiNode CreateAcqAndStepScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqAndStepDelegate listQuery) 
        {
            ScpiListQuery.ListQueryParameter.OutputFormat = ListResponseFormat.AsciiCsv;
            ScpiListQuery.ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            ScpiListQuery.ListQueryParameter.DoLittleEndian = false;
            IntDataElement measBitmap = new IntDataElement(int.MaxValue); 

            var setting = new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, measBitmap };
            var action = new QueryUIAction(listQuery, ScpiListQuery.ListQueryParameter.DataElement, setting);
            var query = new Query(new ScpiParameter[] { new DecimalNumericParameter<int>(measBitmap) { IsOptional = true } }, action, ScpiListQuery.ListQueryParameter);

            var node = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null as Command, query);
            node.Parent.Parent.NumericSuffix = m_FetchSuffix;
            node.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            node.NumericSuffix = m_AnalysisStepNumericSuffix; 
            return node;
        }

        /// <summary>
        /// Builds a binary query with its own list parameter rather than the shared CSV one, so it
        /// does not disturb the CSV settings.
        /// </summary>
        private ScpiNode CreateAcqAndStepBinaryScpiNode(ScpiTree theTree, string mnemonic, MeasReadFetchAcqAndStepDelegate listQuery) 
        {
            // The data element starts as an empty byte list and matches the byte-typed empty
            // results the binary handlers return.
            ListDataElement dataElement = new ListDataElement(new byte[0]);
            ListParameter binaryFormat = new ListParameter(dataElement);
            // Output is sent as a 32-bit float binary block.
            binaryFormat.OutputFormat = ListResponseFormat.Binary32Float;

            // No SCPI parameter is bound to this bitmap, so in this code it keeps int.MaxValue
            // when passed to the handler.
            IntDataElement measBitmap = new IntDataElement(int.MaxValue); 
            var setting = new DataElement[] { m_FetchSuffix, m_AcquisitionNumericSuffix, m_AnalysisStepNumericSuffix, measBitmap };
            var action = new QueryUIAction(listQuery, binaryFormat.DataElement, setting);
            var query = new Query(null, action, binaryFormat);

            var node = ScpiUtil.CreateOrUpdateNode(theTree, mnemonic, null as Command, query);
            // Counting up from the IAMPlitude or QPHase leaf, levels two, three and four are
            // ASTep, ACQuire and <name>, which get the step, acquisition and fetch suffixes.
            node.Parent.Parent.Parent.Parent.NumericSuffix = m_FetchSuffix;
            node.Parent.Parent.Parent.NumericSuffix = m_AcquisitionNumericSuffix;
            node.Parent.Parent.NumericSuffix = m_AnalysisStepNumericSuffix;
            return node;
        }
    }
}
