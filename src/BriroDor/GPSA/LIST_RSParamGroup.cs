/*
 * Exposes a list power-sweep measurement's settings over SCPI and feeds SCPI-supplied sweep
 * entries into the list parameters. RSParamGroup owns the detector, trigger and gate parameters,
 * and builds or reuses the [:SENSe]:LIST:POWer subtree in AddScpi. Under that subtree it adds a
 * [SEQuence] node and a SET node. A [SEQuence] command or query first copies every entry's
 * frequency, attenuations, filter, bandwidths and time into the ListParamGroup lists. The command
 * then restarts the measurement on a pool thread, and the query returns the measurement's read
 * result. PowerSetScpiNode parses the seven SET values into its own data elements and a callback
 * writes them into RSParamGroup's parameters.
 */
using System;
using BriroDor.AppCommon;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.SmiTools;
using BriroDor.Hooks;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Types;
using BriroDor.Measurements;
using System.Threading;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.GPSA
{
    public class PowerSetScpiNode
    {
        /// <summary>
        /// The parameter order mirrors the element order passed to CommandUIAction in GetCmd and
        /// held in m_scpiDataBase, so all three must be kept in step when a field is added or
        /// reordered.
        /// </summary>
        private delegate void CmdDelegate(RSOnOff pkOn, 
                                            RSOnOff rmsOn, 
                                            RSOnOff avgOn,
                                            RSTrigSource trigSource,
                                            Slope trigSlope,
                                            double trigOffset,
                                            double gateLength);

        private RSParamGroup m_param;
        private string m_scpiText;

        /// <summary>
        /// These elements are the parse targets for SET and carry their own starting values. Here
        /// the average detector starts on, while RSParamGroup starts all three detectors off.
        /// </summary>
        private EnumDataElement m_peakDetOn;
        private EnumDataElement m_rmsDetOn;
        private EnumDataElement m_avgDetOn;
        private EnumDataElement m_trigSource;
        private EnumDataElement m_trigSlope;
        private TimeDataElement m_trigOffset;
        private TimeDataElement m_gateLength;

        /// <summary>
        /// Used by both the query and the command, so the query reports the same seven elements, in
        /// the same order, that the command accepts.
        /// </summary>
        ScpiParameter[] m_scpiDataBase;

        public PowerSetScpiNode(
            RSParamGroup theParam,
            string scpiText)
        {
            m_param = theParam;
            m_scpiText = scpiText;

            m_peakDetOn = new EnumDataElement(RSOnOff.Off);
            m_rmsDetOn = new EnumDataElement(RSOnOff.Off);
            m_avgDetOn = new EnumDataElement(RSOnOff.On);
            m_trigSource = new EnumDataElement(RSTrigSource.FreeRun);
            m_trigSlope = new EnumDataElement(Slope.Positive);
            // Trigger offset and gate length start at zero as time values shown with six fixed
            // digits, and no numeric constraint is applied here.
            m_trigOffset = new TimeDataElement(0,
                AccuracyFactory.Fixed(6),
                NumericConstraint.None,
                100.0);
            m_gateLength = new TimeDataElement(0,
                AccuracyFactory.Fixed(6),
                NumericConstraint.None,
                100.0);

            m_scpiDataBase = new ScpiParameter[]
            {
                new EnumParameter(m_peakDetOn),
                new EnumParameter(m_rmsDetOn),
                new EnumParameter(m_avgDetOn),
                new EnumParameter(m_trigSource),
                new EnumParameter(m_trigSlope),
                new ScpiNumericParameter(m_trigOffset),
                new ScpiNumericParameter(m_gateLength)
            };
        }

        /// <summary>
        /// The query takes no input parameters and uses an empty query action. It answers with the
        /// same elements the command writes, not with RSParamGroup's parameters.
        /// </summary>
        private ScpiQuery GetQuery()
        {
            ScpiQuery query = new ScpiQuery(
                (ScpiParameter[]) null,
                QueryUIAction.Empty,
                m_scpiDataBase );

            return query;
        }
      
        /// <summary>
        /// Any value other than Off counts as on.
        /// </summary>
        private bool BoolVal(RSOnOff scpiVal)
        {
            return scpiVal != RSOnOff.Off;
        }


        /// <summary>
        /// Pushes each parsed value into the matching RSParamGroup parameter, converting the three
        /// detector values to booleans. For example, ON,OFF,OFF sets peak true, RMS false and
        /// average false.
        /// </summary>
        private void CmdCallBack(RSOnOff pkOn, 
                                RSOnOff rmsOn, 
                                RSOnOff avgOn,
                                RSTrigSource trigSource,
                                Slope trigSlope,
                                double trigOffset,
                                double gateLength)
        {
            m_param.PeakDetectorState.Value = BoolVal(pkOn);
            m_param.RMSDetectorState.Value = BoolVal(rmsOn);
            m_param.AvgDetectorState.Value = BoolVal(avgOn);
            m_param.TrigSource.Value = trigSource;
            m_param.TrigSlope.Value = trigSlope;
            m_param.TrigOffset.Value = trigOffset;
            m_param.GateLength.Value = gateLength;
        }
    
        /// <summary>
        /// Binds the seven elements to CmdCallBack in delegate order, and the action name is left
        /// null.
        /// </summary>
        private ScpiCommand GetCmd()
        {
            CommandUIAction commandAction = new CommandUIAction( 
                new CmdDelegate( CmdCallBack ), 
                null,  // actionName
                m_peakDetOn, 
                m_rmsDetOn,
                m_avgDetOn,
                m_trigSource,
                m_trigSlope,
                m_trigOffset,
                m_gateLength
                );

            ScpiCommand command = new ScpiCommand( m_scpiDataBase,
                commandAction );

            return command;
        }

        /// <summary>
        /// Builds a fresh query and command on each call and adds one child named by m_scpiText
        /// under the given parent; AddScpi uses "SET" under POWer.
        /// </summary>
        public void AddNode(ScpiNode parent)
        {
            ScpiQuery query = GetQuery();
            ScpiCommand command = GetCmd();

            ScpiNode subNode = new ScpiNode(
                m_scpiText, command, query);

            parent.AddChild( subNode );
        }


    }

    /// <summary>
    /// Holds the detector, trigger and gate settings for the list power sequence. It also holds
    /// reusable arrays that collect per-entry sweep settings before they are published to the
    /// ListParamGroup.
    /// </summary>
    public class RSParamGroup:DataGroup
    {
        private IBooleanParameter m_peakDetOn;
        private IBooleanParameter m_rmsDetOn;
        private IBooleanParameter m_avgDetOn;
        private IEnumParameter<RSTrigSource> m_trigSource;
        private SlopeEnumParam m_trigSlope;
        private IDoubleParameter m_trigOffset;
        private IDoubleParameter m_gateLength;
        private IBooleanParameter m_measState;

        private ListParamGroup m_listParam;
        private ListSweepMeasurement m_meas;
        
        /// <summary>
        /// Parallel arrays indexed by entry. They are reallocated only when the entry count
        /// changes, so calls with an equal count reuse and overwrite the same arrays.
        /// </summary>
        private double[] m_freqList;
        private double[] m_mAttList;
        private double[] m_eAttList;
        private double[] m_rbwList;
        private double[] m_vbwList;
        private double[] m_swpTimeList;
        private RbwShape[] m_rbwTypeList;

        private PowerSetScpiNode m_powerSetScpi;

        public RSParamGroup(ListParamGroup theList, IDataDictionary state, ListSweepMeasurement theMeas)
            : base("RSParamGroup")
        {
            m_listParam = theList;
            m_meas = theMeas;

            // Each parameter's DefaultValue is set from its starting value: detectors off,
            // free-run trigger, positive slope, and zero offset and gate. Only the measurement
            // state starts true.
            m_peakDetOn = new BooleanParameter();
            m_peakDetOn.Key = "RSPeakState";
            m_peakDetOn.Value = false;
            m_peakDetOn.DefaultValue = m_peakDetOn.Value;

            m_rmsDetOn = new BooleanParameter();
            m_rmsDetOn.Key = "RSRmsState";
            m_rmsDetOn.Value = false;
            m_rmsDetOn.DefaultValue = m_rmsDetOn.Value;

            m_avgDetOn = new BooleanParameter();
            m_avgDetOn.Key = "RSAvgState";
            m_avgDetOn.Value = false;
            m_avgDetOn.DefaultValue = m_avgDetOn.Value;
            
            m_trigSource = new EnumParameter<RSTrigSource>(true, null);
            m_trigSource.Key = "RSTrigSource";
            m_trigSource.Value = RSTrigSource.FreeRun;
            m_trigSource.DefaultValue = m_trigSource.Value;

            m_trigSlope = new SlopeEnumParam();
            m_trigSlope.Key = "RSTrigSlope";
            m_trigSlope.Value = BriroDor.Types.Slope.Positive;
            m_trigSlope.DefaultValue = m_trigSlope.Value;

            m_trigOffset = new DoubleParameter();
            m_trigOffset.Key = "RSTrigOffset";
            m_trigOffset.Value = 0;
            m_trigOffset.DefaultValue = m_trigOffset.Value;

            m_gateLength = new DoubleParameter();
            m_gateLength.Key = "RSGatelength";
            m_gateLength.Value = 0;
            m_gateLength.DefaultValue = m_gateLength.Value;

            // Starting empty means the first UpdateParameters call with entries sees a length
            // mismatch and allocates. A call with zero entries keeps these and publishes empty
            // lists.
            m_freqList = new double[0];
            m_mAttList = new double[0];
            m_eAttList = new double[0];
            m_rbwList = new double[0];
            m_vbwList = new double[0];
            m_swpTimeList = new double[0];
            m_rbwTypeList = new RbwShape[0];

            m_measState = new BooleanParameter();
            m_measState.Key = "LSMeasState";
            m_measState.Value = true;
            m_measState.DefaultValue = true;
        }

        /// <summary>
        /// Only the measurement state is bound through the extender; the detector and trigger
        /// parameters are reached through the SET node built in AddScpi.
        /// </summary>
        public override void ConnectScpi(ScpiExtender scpiExtender)
        {
            scpiExtender.SetScpiQuery(m_measState,
                                      "[:SENSe]:LIST:POWer:State"
                                      );

            scpiExtender.SetScpiCommand(m_measState,
                                      "[:SENSe]:LIST:POWer:State"
                                      );
        }



        public IBooleanParameter PeakDetectorState
        {
            get
            {
                return m_peakDetOn;
            }
        }

        public IBooleanParameter RMSDetectorState
        {
            get
            {
                return m_rmsDetOn;
            }
        }

        public IBooleanParameter AvgDetectorState
        {
            get
            {
                return m_avgDetOn;
            }
        }

        public IEnumParameter<RSTrigSource> TrigSource
        {
            get
            {
                return m_trigSource;
            }
        }

        public IEnumParameter TrigSlope
        {
            get
            {
                return m_trigSlope;
            }
        }
        public IDoubleParameter TrigOffset
        {
            get
            {
                return m_trigOffset;
            }
        }

        public IDoubleParameter GateLength
        {
            get
            {
                return m_gateLength;
            }
        }
        /// <summary>
        /// Each of [:SENSe], LIST, POWer and [SEQuence] is added only when its lookup returns null,
        /// so repeated calls reuse them. The SET node, by contrast, is built and added on each
        /// call, and m_powerSetScpi holds the latest one. A null tree does nothing.
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            if (tree != null)
            {
                ScpiNode sense = tree.FindNode("[:SENSe]");
                //If node already exists than simply add subsequent nodes.
                if (sense == null)
                {
                    sense = new ScpiNode("[:SENSe]", (ScpiParameter)null);
                    tree.AddNodeToRoot(sense);
                }

                //If node already exists than simply add subsequent nodes.
                //Add nodes only if the measurement doesn't exists.
                ScpiNode list = sense.FindChild("LIST");
                if (list == null)
                {
                    list = new ScpiNode("LIST", (ScpiParameter)null);
                    sense.AddChild(list);
                }

                ScpiNode powerSweep = list.FindChild("POWer");
                if (powerSweep == null)
                {
                    powerSweep = new ScpiNode("POWer", (ScpiParameter)null);
                    list.AddChild(powerSweep);
                }
                powerSweep = list.FindChild("POWer");
                //If node already exists than simply add subsequent nodes.
                ScpiNode pwrSweepPoint = powerSweep.FindChild("[SEQuence]");
                if (pwrSweepPoint == null)
                {
                    // Both delegates route through UpdateParameters, so a command and a query
                    // alike first rewrite the list parameters from the entries they receive.
                    ListPowerScpiNode node = new ListPowerScpiNode();
                    node.ListPowerQuery = new ListPowerQueryDelegate(ListPowerQuery);
                    node.ListPowerCommand = new ListPowerCommandDelegate(ListPowerCommand);

                    powerSweep.AddChild(node.CreateScpiNode(
                        "[SEQuence]",
                        true, true, null, false));
                }

                m_powerSetScpi = new PowerSetScpiNode(
                    this, "SET");

                m_powerSetScpi.AddNode(powerSweep);
            }
        }

        /// <summary>
        /// Both Gaussian filter types map to Gaussian, while Flattop43, FlattopPM and any other
        /// value map to Flattop43. The initial Gaussian assignment is always replaced by the
        /// switch.
        /// </summary>
        RbwShape MapToRBWType(FilterType filterType)
        {
            RbwShape rbwShape = RbwShape.Gaussian;
            switch (filterType)
            {
                case FilterType.Gaussian80dB:
                    rbwShape = RbwShape.Gaussian;
                    break;
                case FilterType.Gaussian300kHz:
                    rbwShape = RbwShape.Gaussian;
                    break;
                case FilterType.Flattop43:
                    rbwShape = RbwShape.Flattop43;
                    break;
                case FilterType.FlattopPM:
                    rbwShape = RbwShape.Flattop43;
                    break;
                default:
                    rbwShape = RbwShape.Flattop43;
                    break;
            }
            return rbwShape;
        }

        /// <summary>
        /// Copies each entry's fields into the parallel arrays by index, then publishes all seven
        /// as new ListValue objects. If 3 entries arrive while the arrays hold 5, all arrays are
        /// reallocated to length 3. Every list parameter is first set to an empty value, then
        /// filled.
        /// </summary>
        private void UpdateParameters(ListPowerEntry[] listPowerEntries)
        {
            if (listPowerEntries.Length != m_freqList.Length)
            {
                m_freqList = new double[listPowerEntries.Length];
                m_mAttList = new double[listPowerEntries.Length];
                m_eAttList = new double[listPowerEntries.Length];
                m_rbwTypeList = new RbwShape[listPowerEntries.Length];
                m_rbwList = new double[listPowerEntries.Length];
                m_vbwList = new double[listPowerEntries.Length];
                m_swpTimeList = new double[listPowerEntries.Length];

                m_listParam.FreqList.Value = new ListValue(new double[0]);
                m_listParam.MechAttenList.Value = new ListValue(new double[0]);
                m_listParam.ElecAttenList.Value = new ListValue(new double[0]);
                m_listParam.RBWList.Value = new ListValue(new double[0]);
                m_listParam.VBWList.Value = new ListValue(new double[0]);
                m_listParam.SweepTimeList.Value = new ListValue(new double[0]);
                m_listParam.RBWTypeList.Value = new ListValue(new RbwShape[0]);
            }

            for (int i = 0; i < listPowerEntries.Length; i++)
            {
                m_freqList[i] = listPowerEntries[i].AnalyzerFrequency;
                m_mAttList[i] = listPowerEntries[i].ReferenceAttenuation;
                m_eAttList[i] = listPowerEntries[i].ElectronicAttenuation;
                // The raw filter code is cast to FilterType. A value outside the named cases lands
                // in the switch default and becomes Flattop43.
                m_rbwTypeList[i] = MapToRBWType((FilterType)listPowerEntries[i].FilterType);
                m_rbwList[i] = listPowerEntries[i].Rbw;
                m_vbwList[i] = listPowerEntries[i].Vbw;
                m_swpTimeList[i] = listPowerEntries[i].MeasurementTime;
            }

            // Published on every call, even when the length did not change, in which case the same
            // reused arrays are wrapped again.
            m_listParam.FreqList.Value = new ListValue(m_freqList);
            m_listParam.MechAttenList.Value = new ListValue(m_mAttList);
            m_listParam.ElecAttenList.Value = new ListValue(m_eAttList);
            m_listParam.RBWList.Value = new ListValue(m_rbwList);
            m_listParam.VBWList.Value = new ListValue(m_vbwList);
            m_listParam.SweepTimeList.Value = new ListValue(m_swpTimeList);
            m_listParam.RBWTypeList.Value = new ListValue(m_rbwTypeList);
        }

        /// <summary>
        /// The lists are updated synchronously, and then StartMeas is queued on the thread pool, so
        /// the command returns before the measurement is aborted and started.
        /// </summary>
        private void ListPowerCommand(ListPowerEntry[] listPowerEntries)
        {
            UpdateParameters(listPowerEntries);
            ThreadPool.QueueUserWorkItem(StartMeas);
        }

        /// <summary>
        /// A measurement that is not idle is aborted before InitiateMeasurement, so the new run
        /// starts after the lists were just written.
        /// </summary>
        private void StartMeas(Object o)
        {
            if (!m_meas.IsIdle())
            {
                m_meas.Abort();
            }
            m_meas.InitiateMeasurement();
        }

        /// <summary>
        /// Rewrites the lists from the supplied entries, then returns whatever OnListPowerRead
        /// yields. This runs on the caller's thread and starts no measurement here.
        /// </summary>
        private ListValue ListPowerQuery(ListPowerEntry[] listPowerEntries)
        {
            UpdateParameters(listPowerEntries);
            return m_meas.OnListPowerRead();
        }
    }
}
