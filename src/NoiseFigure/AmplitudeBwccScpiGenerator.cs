/*
 * Registers SCPI command and query nodes that read and write Y-axis display settings for each
 * noise-figure trace data type: reference level, scale per division and reference position, plus
 * upper and lower limits in Nfa mode. Generate builds each command/query pair and attaches the
 * same pair under both DISPlay:NFIGure:TRACe:Y:[SCALe] and DISPlay:TRACe:Y:[SCALe]. When a command
 * runs, its delegate receives the data type parsed from the first SCPI parameter. GetValue and
 * SetValue turn that type into a prefix through m_AmplitudeParamTable, append a setting suffix,
 * and use the result as the key into the shared m_Data dictionary. Top and bottom limits are
 * handled by NoiseFigureAmptUtil instead.
 */
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    public class AmplitudeBwccScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        #region Fields
        /// <summary>
        /// The first parameter of each delegate receives the parsed data type, so the parameter
        /// order must match the data elements passed to the UI actions built in CreateScpiCommand,
        /// CreateScpiQuery and the RPOSition section.
        /// </summary>
        private delegate void GetAmplitudeValueDelegate(NFTraceDataType dataType, out double val);
        private delegate void GetRefPositionDelegate(NFTraceDataType dataType, out NoiseFigureEnums.RefPosition position);
        private delegate void SetAmplitudeValueDelegate(NFTraceDataType dataType, double val);
        private delegate void SetRefPositionDelegate(NFTraceDataType dataType, NoiseFigureEnums.RefPosition position);
        /// <summary>
        /// Maps each NFTraceDataType to its key prefix in m_Data; only the seven types added in the
        /// constructor have an entry, and the Hashtable indexer returns null for any other key.
        /// </summary>
        private Hashtable m_AmplitudeParamTable;

        #region parameter names
        /// <summary>
        /// Key prefixes; a prefix is joined to one of the suffixes below, so Gain with YRefValue
        /// gives the key "gainYRefValue".
        /// </summary>
        private static readonly String NoiseFigure = "noiseFigure";
        private static readonly String NoiseFactor = "noiseFactor";
        private static readonly String Gain = "gain";
        private static readonly String Yfactor = "yFactor";
        private static readonly String Teffective = "tEffective";
        private static readonly String Phot = "pHot";
        private static readonly String Pcold = "pCold";
        /// <summary>
        /// Key suffixes that pick which setting of the selected data type is read or written.
        /// </summary>
        private static readonly String YScalePerDiv = "YScalePerDiv";
        private static readonly String YRefValue = "YRefValue";
        private static readonly String RefPosition = "RefPosition";

        #endregion
        #endregion

        #region Methods

        public AmplitudeBwccScpiGenerator(IDataDictionary dic) : base(dic)
        {
            // Hashtable.Add throws on a duplicate key, so each data type can be added only once.
            m_AmplitudeParamTable = new Hashtable();

            //Add data trace types to hashtable.
            m_AmplitudeParamTable.Add(NFTraceDataType.NoiseFigure, NoiseFigure);
            m_AmplitudeParamTable.Add(NFTraceDataType.NoiseFactor, NoiseFactor);
            m_AmplitudeParamTable.Add(NFTraceDataType.Gain, Gain);
            m_AmplitudeParamTable.Add(NFTraceDataType.Yfactor, Yfactor);
            m_AmplitudeParamTable.Add(NFTraceDataType.Teffective, Teffective);
            m_AmplitudeParamTable.Add(NFTraceDataType.Phot, Phot);
            m_AmplitudeParamTable.Add(NFTraceDataType.Pcold, Pcold);
        }

        public override void Generate(ScpiTree tree)
        {
            #region DISPlay:TRACe:Y:[SCALe]:RLEVel
            //DISP:NFIG:TRAC:Y:RLEV:VALUE.
            ScpiCommand accept = CreateScpiCommand(new SetAmplitudeValueDelegate(SetYRefLevelValue));
            ScpiQuery reply = CreateScpiQuery(new GetAmplitudeValueDelegate(GetYRefLevelValue));

            // Each AddChild returns the node it added, so the chain nests Y, [SCALe], RLEVel and
            // VALue under the existing NFIGure TRACe node.
            tree.FindNode("DISPlay")
                .FindChild("NFIGure")
                .FindChild("TRACe")
                .AddChild(new ScpiNode("Y"))
                .AddChild(new ScpiNode("[SCALe]"))
                .AddChild(new ScpiNode("RLEVel"))
                .AddChild(new ScpiNode("VALue", accept, reply));

            //DISP:TRAC:Y:RLEV:VALUE.
            ScpiNode rootScaelNode = ScpiUtil.FindOrCreateChildNode(tree, "DISPlay:TRACe:Y:[SCALe]");

            // Separate node objects are built for the second path, but they reuse the same accept
            // and reply.
            ScpiNode valueNode = new ScpiNode("VALue", accept, reply);
            ScpiNode rlevelNode = new ScpiNode("RLEVel");
            rlevelNode.AddChild(valueNode);
            rootScaelNode.AddChild(rlevelNode);

            #endregion

            #region DISPlay:TRACe:Y:[SCALe]:PDIVision
            // Same pattern as RLEVel, but bound to the scale-per-division handlers.
            accept = CreateScpiCommand(new SetAmplitudeValueDelegate(SetYScaleValue));
            reply = CreateScpiQuery(new GetAmplitudeValueDelegate(GetYScaleValue));

            //DISP:NFIG:TRAC:Y:[SCALe]:PDIV:VALue
            foreach (ScpiNode node in tree.FindNode("DISPlay").Children)
            {
                // The NFIGure child is found by its bracketed text, and the loop stops at the
                // first match.
                if (node.ToString() == "[NFIGure]")
                {
                    ScpiNode traceNode = node.FindChild("TRACe");
                    ScpiNode yNode = traceNode.FindChild("Y");
                    ScpiNode scaleNode = yNode.FindChild("SCALe");
                    // PDIVision has no handlers of its own; in SCPI notation the brackets around
                    // [VALue] mark it as an optional keyword.
                    ScpiNode pdiv = new ScpiNode("PDIVision", (ScpiCommand)null, (ScpiQuery)null);
                    ScpiNode value = new ScpiNode("[VALue]", accept, reply);
                    pdiv.CustomerVisible = true;
                    value.CustomerVisible = true;
                    scaleNode.AddChild(pdiv).AddChild(value);
                    break;
                }
            }
            
            //DISP:TRAC:Y:[SCALe]:PDIV:VALue
            ScpiNode valuesNode = new ScpiNode("[VALue]", accept, reply);
            ScpiNode pdivNode = new ScpiNode("PDIVision", (ScpiCommand)null, (ScpiQuery)null);
            valuesNode.CustomerVisible = true;
            pdivNode.CustomerVisible = true;
            rootScaelNode.AddChild(pdivNode).AddChild(valuesNode);
            #endregion

            #region DISPlay:TRACe:Y:[SCALe]:RPOSition
            // The command reads two parameters, data type then position, in the same order as
            // SetRefPosition's arguments. The query reads only the data type and returns the
            // position.
            EnumDataElement eData = new EnumDataElement(NFTraceDataType.NoiseFigure);
            EnumDataElement refData = new EnumDataElement(NoiseFigureEnums.RefPosition.Ctr);

            CommandUIAction positionAccept = new CommandUIAction(new SetRefPositionDelegate(SetRefPosition), null, eData, refData);
            QueryUIAction positionReply = new QueryUIAction(new GetRefPositionDelegate(GetRefPosition), null, eData, refData);

            EnumParameter eParam = new EnumParameter(eData);
            EnumParameter refParam = new EnumParameter(refData);
            accept = new ScpiCommand(new ScpiParameter[] { eParam, refParam }, positionAccept);
            // The data type is the query's input and refParam is its output, which is filled from
            // GetRefPosition's out argument.
            reply = new ScpiQuery(new ScpiParameter[] { eParam }, positionReply, new ScpiParameter[] { refParam });

            //DISP:NFIG:TRAC:Y:[SCALe]:RPOSition
            foreach (ScpiNode node in tree.FindNode("DISPlay").Children)
            {
                if (node.ToString() == "[NFIGure]")
                {
                    ScpiNode traceNode = node.FindChild("TRACe");
                    ScpiNode yNode = traceNode.FindChild("Y");
                    ScpiNode scaleNode = yNode.FindChild("SCALe");
                    scaleNode.AddChild(new ScpiNode("RPOSition", accept, reply));
                    break;
                }
            }
          
            //DISP:TRAC:Y:[SCALe]:RPOSition
            ScpiNode refPosNode = new ScpiNode("RPOSition", accept, reply);
            rootScaelNode.AddChild(refPosNode);
  
            #endregion

            //When the measurement mode is Nfa, it needs to add new scpi nodes.
            if (NoiseFigureFunctions.IsNfa(m_Data))
            {
                // This must run after rootScaelNode has been created above, because
                // AddTopBottomValues looks that node up with FindNode rather than creating it.
                AddTopBottomValues(tree);
            }
        }

        /// <summary>
        /// In Nfa Mode, there are LOWer and UPPer nodes for the scpi DISP:TRAC:Y:[SCALe].
        /// </summary>
        private void AddTopBottomValues(ScpiTree tree)
        {
            //DISP:TRAC:Y:[SCALe]:UPPER.
            ScpiCommand accept = CreateScpiCommand(new SetAmplitudeValueDelegate(SetYTopValue));
            ScpiQuery reply = CreateScpiQuery(new GetAmplitudeValueDelegate(GetYTopValue));

            // Relies on Generate having already created this node with FindOrCreateChildNode.
            ScpiNode rootScaelNode = tree.FindNode("DISPlay:TRACe:Y:[SCALe]");
            rootScaelNode.AddChild(new ScpiNode("UPPer", accept, reply));

            //DISP:TRAC:Y:[SCALe]:LOWer.
            accept = CreateScpiCommand(new SetAmplitudeValueDelegate(SetYBottomValue));
            reply = CreateScpiQuery(new GetAmplitudeValueDelegate(GetYBottomValue));
            rootScaelNode.AddChild(new ScpiNode("LOWer", accept, reply));
        }

        #region Get methods

        /// <summary>
        /// The value is read from the "&lt;prefix&gt;YScalePerDiv" entry for the data type.
        /// </summary>
        public void GetYScaleValue(NFTraceDataType dataType, out double val)
        {
            GetValue(dataType, YScalePerDiv, out val);
        }

        public void GetYRefLevelValue(NFTraceDataType dataType, out double val)
        {
            GetValue(dataType, YRefValue, out val);
        }

        /// <summary>
        /// GetTopBottomValues returns both limits at once, so the lower one is discarded here.
        /// </summary>
        public void GetYTopValue(NFTraceDataType dataType, out double val)
        {
            double lower;
            NoiseFigureAmptUtil.GetTopBottomValues(m_Data, dataType, out lower, out val);
        }

        /// <summary>
        /// Mirror of GetYTopValue; here the upper limit is discarded.
        /// </summary>
        public void GetYBottomValue(NFTraceDataType dataType, out double val)
        {
            double upper;
            NoiseFigureAmptUtil.GetTopBottomValues(m_Data, dataType, out val, out upper);
        }
        #endregion

        #region Set methods

        public void SetYScaleValue(NFTraceDataType dataType, double val)
        {
            SetValue(dataType, YScalePerDiv, val);
        }

        public void SetYRefLevelValue(NFTraceDataType dataType, double val)
        {
            SetValue(dataType, YRefValue, val);
        }

        /// <summary>
        /// Limits go through NoiseFigureAmptUtil instead of the prefix table.
        /// </summary>
        public void SetYTopValue(NFTraceDataType dataType, double val)
        {
            NoiseFigureAmptUtil.SetYScaleMax(m_Data, dataType, val);
        }

        public void SetYBottomValue(NFTraceDataType dataType, double val)
        {
            NoiseFigureAmptUtil.SetYScaleMin(m_Data, dataType, val);
        }

        public void GetRefPosition(NFTraceDataType dataType, out NoiseFigureEnums.RefPosition position)
        {
            GetValue(dataType, RefPosition, out position);
        }

        public void SetRefPosition(NFTraceDataType dataType, NoiseFigureEnums.RefPosition position)
        {
            SetValue(dataType, RefPosition, position);
        }

        #endregion

        #region UIAction methods

        /// <summary>
        /// Each call creates fresh data elements, so commands never share parsed values with
        /// queries or with each other. The enum parameter defaults to NoiseFigure and the double to
        /// 0.0. The parameters are passed in the same order as the delegate arguments: data type,
        /// then value.
        /// </summary>
        private ScpiCommand CreateScpiCommand(Delegate del)
        {
            EnumDataElement eData = new EnumDataElement(NFTraceDataType.NoiseFigure);
            DoubleDataElement YAxisData = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));

            CommandUIAction accept = new CommandUIAction(del, null, eData, YAxisData);

            EnumParameter eParam = new EnumParameter(eData);
            ScpiNumericParameter YAxisParam = new ScpiNumericParameter(YAxisData);

            return new ScpiCommand(new ScpiParameter[] { eParam, YAxisParam }, accept);
        }

        /// <summary>
        /// The query takes only the data type as input, and YAxisParam carries the delegate's out
        /// value back as the reply.
        /// </summary>
        private ScpiQuery CreateScpiQuery(Delegate del)
        {
            EnumDataElement eData = new EnumDataElement(NFTraceDataType.NoiseFigure);
            DoubleDataElement YAxisData = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));

            QueryUIAction reply = new QueryUIAction(del, null, eData, YAxisData);

            EnumParameter eParam = new EnumParameter(eData);
            ScpiNumericParameter YAxisParam = new ScpiNumericParameter(YAxisData);

            return new ScpiQuery(new ScpiParameter[] { eParam }, reply, new ScpiParameter[] { YAxisParam });
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Builds the key from the prefix and parameterName, so NoiseFigure with YScalePerDiv gives
        /// "noiseFigureYScalePerDiv". If that entry is not an IDoubleParameter, the as cast yields
        /// null and the assignment throws NullReferenceException.
        /// </summary>
        private void SetValue(NFTraceDataType dataType, string parameterName, double val)
        {
            String dataTypeStr = m_AmplitudeParamTable[dataType] as String;
            String parameString = dataTypeStr + parameterName;

            IDoubleParameter dataParam = m_Data[parameString] as IDoubleParameter;
            dataParam.Value = val;
        }

        /// <summary>
        /// Same key scheme as the double overload, but the value is written to an enum parameter.
        /// </summary>
        private void SetValue(NFTraceDataType dataType, string parameterName, NoiseFigureEnums.RefPosition position)
        {
            String dataTypeStr = m_AmplitudeParamTable[dataType] as String;
            String parameString = dataTypeStr + parameterName;

            IEnumParameter dataParam = m_Data[parameString] as IEnumParameter;
            dataParam.Value = position;
        }

        /// <summary>
        /// Reads back the entry that the matching SetValue writes.
        /// </summary>
        private void GetValue(NFTraceDataType dataType, string parameterName, out double val)
        {
            String dataTypeStr = m_AmplitudeParamTable[dataType] as String;
            String parameString = dataTypeStr + parameterName;

            IDoubleParameter dataParam = m_Data[parameString] as IDoubleParameter;
            val = dataParam.Value;
        }

        private void GetValue(NFTraceDataType dataType, string parameterName, out NoiseFigureEnums.RefPosition position)
        {
            String dataTypeStr = m_AmplitudeParamTable[dataType] as String;
            String parameString = dataTypeStr + parameterName;

            IEnumParameter dataParam = m_Data[parameString] as IEnumParameter;
            // Value is cast back from the stored enum to RefPosition.
            position = (NoiseFigureEnums.RefPosition)dataParam.Value;
        }

        #endregion

        #endregion
    }
}
