/*
 * Builds the setup parameters for an APD measurement (measurement time and control, sort options,
 * demodulation settings) and binds them to SCPI command paths under the measurement's node. It
 * also exposes signal list actions (mark, delete and sort) that forward to the measurement's
 * signal list data handler. Most list parameters are not created here but looked up by key in the
 * measurement's data dictionary, so this class works on the same objects that other code reaches
 * through that dictionary. Signal list actions are reachable three ways: as immediate actions
 * registered in the dictionary, through SCPI strings set in the constructor, and through
 * argument-taking SCPI nodes added in ConnectScpi. Export writes a unit header and one
 * comma-separated row per sorted signal, with levels converted from dBm. Import parses such text
 * into the unsorted list, converting levels back to dBm and deltas to dB, and then asks the
 * handler to sort.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Serialize;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using System.Collections.Generic;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI.UIAdapters;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Serves both as the parameter factory for the APD setup and as the signal list serializer.
    /// The lists it touches are parallel: index i in each list of a group describes the same
    /// signal.
    /// </summary>
    [DesignerCategory("")]

    public class MeasSetupStateFactory : BriroDor.Application.StateFactoryBase, ISignalListSerializer
    {
        #region Private Fields

        /// <summary>
        /// Dictionary of the measurement passed to the constructor. Every parameter not created in
        /// this class is looked up here by key, and the immediate actions are added to it.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// The constructor argument, cast to reach IsActive and SignalListDataHandler; every mark,
        /// delete, sort and comment call goes through that handler.
        /// </summary>
        private ApdMeasurement m_apdMeas;
        /// <summary>
        /// SCPI name of the measurement, spliced into each command path; a name X yields
        /// ":CALCulate:X:SLISt:SORT:TYPE".
        /// </summary>
        private string m_measNode;
        /// <summary>
        /// Impedance handed to the dBm conversions on both export and import of distortion levels.
        /// </summary>
        private IImpedanceParameter m_impedance;

        // Measurement parameters
        private ITimeParameter m_measTime;
        /// <summary>
        /// Measurement control and mode enums, both saved with the instrument state.
        /// </summary>
        private IEnumParameter m_measControl, m_measMode;

        // Signal List
        private IIntParameter m_numberOfSignals;

        /// <summary>
        /// Sorted signal list, read row by row on export up to the count held in m_numberOfSignals.
        /// </summary>
        private SAListParameter<Boolean> m_signalListMark;
        private SAListParameter<int> m_signalListTrace;
        private SAListParameter<double> m_signalListFreq;
        private SAListParameter<double> m_signalListDistLevel;
        private SAListParameter<double> m_signalListProbability;
        private SAListParameter<double> m_signalListDistLevelDelta;
        private SAListParameter<double> m_signalListProbabilityDelta;
        /// <summary>
        /// Per-signal RBW; a NaN value is exported as "---".
        /// </summary>
        private SAListParameter<double> m_signalListRbw;
        /// <summary>
        /// Date and time are separate numbers. Import packs each from three parsed fields as
        /// a*10000 + b*100 + c, so parts 1, 2 and 3 give 10203.
        /// </summary>
        private SAListParameter<int> m_signalListDate;
        private SAListParameter<double> m_signalListTime;
        private SAListParameter<string> m_signalListComment;

        // Unsorted Signal List
        private IIntParameter m_numberOfUnsortedSignals;

        /// <summary>
        /// Unsorted signal list that import fills row by row before the sort action is requested.
        /// </summary>
        private SAListParameter<Boolean> m_signalListUnsortedMark;
        private SAListParameter<int> m_signalListUnsortedTrace;
        private SAListParameter<double> m_signalListUnsortedFreq;
        /// <summary>
        /// For each unsorted row, the number of earlier rows with the same frequency; import writes
        /// it only when that number is above zero.
        /// </summary>
        private SAListParameter<int> m_unsortedSameFreqIndex;
        private SAListParameter<double> m_signalListUnsortedDistLevel;
        private SAListParameter<double> m_signalListUnsortedProbability;
        private SAListParameter<double> m_signalListUnsortedDistLevelDelta;
        private SAListParameter<double> m_signalListUnsortedProbabilityDelta;
        private SAListParameter<double> m_signalListUnsortedRbw;
        private SAListParameter<int> m_signalListUnsortedDate;
        private SAListParameter<double> m_signalListUnsortedTime;
        private SAListParameter<string> m_signalListUnsortedComment; 

        /// <summary>
        /// A second set of unsorted mark, time and date lists under keys without the APD prefix.
        /// Import sets this mark to false and copies time and date from the APD lists.
        /// </summary>
        private SAListParameter<Boolean> m_unsortedFreqScanMarkList;
        private SAListParameter<double> m_unsortedFreqScanSignalListTime;
        private SAListParameter<int> m_unsortedFreqScanSignalListDate;

        /// <summary>
        /// Sort options, saved with the instrument state and reachable by SCPI under SLISt:SORT.
        /// </summary>
        private IEnumParameter m_sortSignalBy;
        private IEnumParameter m_sortOrder;
        private IBooleanParameter m_autoSort;

        /// <summary>
        /// Immediate actions registered in the data dictionary; each callback forwards to the
        /// signal list data handler.
        /// </summary>
        private ImmediateAction m_performSorting, m_markSelected, m_unmarkSelected, m_markAll, m_unmarkAll;
        private ImmediateAction m_deleteSelected, m_deleteAll, m_deleteMarked, m_deleteUnmarked;
        /// <summary>
        /// Selected signal index, which import sets to the sorted signal count after sorting.
        /// </summary>
        private IIntParameter m_selectedSignal;

	    //Demod parameters
        private IEnumParameter m_demodType;
        /// <summary>
        /// Demodulation time, 0.002 to 100 s with a default of 0.5 s, shown with three fixed
        /// digits. Its step sizes come from a provider built on the data dictionary.
        /// </summary>
        private ITimeParameter m_demodTime;
        private IEnumParameter m_deemphasis;
        private IBooleanParameter m_demodState;

        #endregion

        #region Constructor

        /// <summary>
        /// Throws InvalidCastException unless the measurement implements IDataContainer and is an
        /// ApdMeasurement; both casts run before any parameter is built.
        /// </summary>
        public MeasSetupStateFactory(IMeasurement theMeas) : base("MeasSetupStateFactory")
        {
            m_data = ((IDataContainer)theMeas).DataDictionary;
            m_apdMeas = (ApdMeasurement)theMeas;
            m_measNode = theMeas.ScpiName;

            // Looked up, not created, so it has to be present in the dictionary under this key.
            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");

            // Measurement parameters
            m_measTime = new TimeParameter()
            {
                Key = "Meas Time",
                DisplayName = "Meas Time",
                DefaultValue = 0.1,
                Value = 0.1,
                MinValue = 0.01,
                MaxValue = 120.0,
                FormatString = "{0:A3}s",
                StepProvider = new ThreePPDStepProvider(),
                RpgProvider = new LinearSequenceProvider(0.01),
                RpgTicksPerRevolution = 48
            };
            // The square brackets mark SENSe as an optional SCPI keyword, per the usual SCPI
            // notation.
            SetScpiCommand(m_measTime, "[:SENSe]:" + m_measNode + ":SWEep:TIME");

            // Control defaults to All.
            m_measControl = new EnumParameter<MeasControl>(true)
            {
                Value = MeasControl.All,
                DefaultValue = MeasControl.All,
                Key = "Meas Control",
                SaveRecallType = SaveRecallType.InstState
            };
            SetScpiCommand(m_measControl, "[:SENSe]:" + m_measNode +":MEASure");

            m_measMode = new EnumParameter<MeasMode>(true)
            {
                Value = MeasMode.Normal,
                DefaultValue = MeasMode.Normal,
                Key = "Meas Mode",
                SaveRecallType = SaveRecallType.InstState
            };

            #region Signal List

            // These lists are fetched from the dictionary rather than built here, so their keys
            // must match exactly. This includes the double space in the probability-delta key and
            // the frequency key "Signal List NFrequency".
            m_numberOfSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");

            m_signalListMark = m_data.SafeGet<SAListParameter<Boolean>>("APD Signal List Mark");
            m_signalListTrace = m_data.SafeGet<SAListParameter<int>>("APD Signal List Trace");
            m_signalListFreq = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            m_signalListDistLevel = m_data.SafeGet<SAListParameter<double>>("APD Signal List Dist Level");
            m_signalListProbability = m_data.SafeGet<SAListParameter<double>>("APD Signal List Probability");
            m_signalListDistLevelDelta = m_data.SafeGet<SAListParameter<double>>("APD Signal List Dist Level Delta");
            m_signalListProbabilityDelta = m_data.SafeGet<SAListParameter<double>>("APD Signal List  Probability Delta");
            m_signalListRbw = m_data.SafeGet<SAListParameter<double>>("APD Signal List Rbw");
            m_signalListDate = m_data.SafeGet<SAListParameter<int>>("APD Signal List Date");
            m_signalListTime = m_data.SafeGet<SAListParameter<double>>("APD Signal List Time");
            m_signalListComment = m_data.SafeGet<SAListParameter<string>>("APD Signal List Comment");
            #endregion

            #region Unsorted Signal List
            // Unsorted counterparts; here the frequency list uses the key "Signal List Frequency",
            // and the probability-delta key again has a double space.
            m_numberOfUnsortedSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Unsorted Signals");

            m_signalListUnsortedMark = m_data.SafeGet<SAListParameter<Boolean>>("APD Signal List Unsorted Mark");
            m_signalListUnsortedTrace = m_data.SafeGet<SAListParameter<int>>("APD Signal List Unsorted Trace");
            m_signalListUnsortedFreq = m_data.SafeGet<SAListParameter<double>>("Signal List Frequency");
            m_unsortedSameFreqIndex = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Same Freq Index");
            m_signalListUnsortedDistLevel = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Dist Level");
            m_signalListUnsortedProbability = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Probability");
            m_signalListUnsortedDistLevelDelta = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Dist Level Delta");
            m_signalListUnsortedProbabilityDelta = m_data.SafeGet<SAListParameter<double>>("APD Signal List  Unsorted Probability Delta");
            m_signalListUnsortedRbw = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Rbw");
            m_signalListUnsortedDate = m_data.SafeGet<SAListParameter<int>>("APD Signal List Unsorted Date");
            m_signalListUnsortedTime = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Time");
            m_signalListUnsortedComment = m_data.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment");
            // These three keys carry no APD prefix.
            m_unsortedFreqScanMarkList = m_data.SafeGet<SAListParameter<bool>>("Signal List Unsorted Mark");
            m_unsortedFreqScanSignalListTime = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Time");
            m_unsortedFreqScanSignalListDate = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Date");
            #endregion

            // Sorting defaults to ascending by frequency.
            m_sortSignalBy = new EnumParameter<SortSignalBy>(true)
            {
                Value = SortSignalBy.Frequency,
                DefaultValue = SortSignalBy.Frequency,
                Key = "Sort Signal By",
                SaveRecallType = SaveRecallType.InstState
            };
            SetScpiCommand(m_sortSignalBy, ":CALCulate:" + m_measNode + ":SLISt:SORT:TYPE");
            m_sortOrder = new EnumParameter<SortOrder>(true)
            {
                Value = SortOrder.Ascending,
                DefaultValue = SortOrder.Ascending,
                Key = "Sort Order",
                SaveRecallType = SaveRecallType.InstState
            };
            SetScpiCommand(m_sortOrder, ":CALCulate:" + m_measNode + ":SLISt:SORT:ORDer");
            // Auto sort is on by default.
            m_autoSort = new BooleanParameter()
            {
                Key = "Auto Sort",
                SaveRecallType = SaveRecallType.InstState,
                Value = true,
                DefaultValue = true
            };

            SetScpiCommand(m_autoSort, ":CALCulate:" + m_measNode + ":SLISt:SORT:AUTO");

            // Each action is created, added to the dictionary under its key and then given its
            // callback. The current-signal mark, unmark and delete actions get no SCPI string
            // here; ConnectScpi adds SIGNal commands that take a signal number instead.
            m_performSorting = new ImmediateAction();
            m_data.Add("PerformSorting", m_performSorting);
            m_performSorting.CallbackDelegate = new ImmediateActionDelegate(this.DoSort);
            m_markSelected = new ImmediateAction();
            m_data.Add("Mark Current Signal", m_markSelected);
            m_markSelected.CallbackDelegate = new ImmediateActionDelegate(this.DoMarkSelected);
            m_unmarkSelected = new ImmediateAction();
            m_data.Add("Clear Current Signal Mark", m_unmarkSelected);
            m_unmarkSelected.CallbackDelegate = new ImmediateActionDelegate(this.DoUnmarkSelected);
            m_markAll = new ImmediateAction();
            m_data.Add("Mark All Signals", m_markAll);
            m_markAll.CallbackDelegate = new ImmediateActionDelegate(this.DoMarkAll);
            //SCPI Commands
            SetScpiCommand(m_markAll, ":CALCulate:" + m_measNode + ":SLISt:MARK:ALL");
            m_unmarkAll = new ImmediateAction();
            m_data.Add("Clear All Signals Mark", m_unmarkAll);
            m_unmarkAll.CallbackDelegate = new ImmediateActionDelegate(this.DoUnmarkAll);
            //SCPI Commands
            SetScpiCommand(m_unmarkAll, ":CALCulate:" + m_measNode + ":SLISt:MARK:CLEar:ALL");
            m_deleteSelected = new ImmediateAction();
            m_data.Add("Delete Current Signal", m_deleteSelected);
            m_deleteSelected.CallbackDelegate = new ImmediateActionDelegate(this.DoDeleteSelected);
            m_deleteAll = new ImmediateAction();
            m_data.Add("Delete All Signals", m_deleteAll);
            m_deleteAll.CallbackDelegate = new ImmediateActionDelegate(this.DoDeleteAll);
            //SCPI Commands
            SetScpiCommand(m_deleteAll, ":CALCulate:" + m_measNode + ":SLISt:DELete:ALL");
            m_deleteMarked = new ImmediateAction();
            m_data.Add("Delete Marked Signals", m_deleteMarked);
            m_deleteMarked.CallbackDelegate = new ImmediateActionDelegate(this.DoDeleteMarked);
            //SCPI Commands
            SetScpiCommand(m_deleteMarked, ":CALCulate:" + m_measNode + ":SLISt:DELete:MARKed");
            m_deleteUnmarked = new ImmediateAction();
            m_data.Add("Delete Unmarked Signals", m_deleteUnmarked);
            m_deleteUnmarked.CallbackDelegate = new ImmediateActionDelegate(this.DoDeleteUnmarked);
            //SCPI Commands
            SetScpiCommand(m_deleteUnmarked, ":CALCulate:" + m_measNode + ":SLISt:DELete:UNMarked");
            // Fetched, not created; import writes the sorted count into it.
            m_selectedSignal = m_data.SafeGet<IIntParameter>("Selected Signal");

	        //Demod parameters
            m_demodType = new EnumParameter<BriroDor.Types.DemodType>(true)
            {
                Key = "DemodType",
                Value = BriroDor.Types.DemodType.Off,
                DefaultValue = BriroDor.Types.DemodType.Off
            };
            // Demod type defaults to Off.
            SetScpiCommand(m_demodType, "[:SENSe]:" + m_measNode + ":DEMod");

            m_demodTime = new TimeParameter()
            {
                Key = "DemodTime",
                DisplayName = "Demod Time",
                MinValue = 0.002,
                MaxValue = 100,
                Value = 0.5,
                DefaultValue = 0.5,
                FormatString = "{0:A3}s",
                Accuracy = (Accuracy)AccuracyFactory.Fixed(3),
                StepProvider = new DemodTimeStepProvider(m_data),
                RpgTicksPerRevolution = 48
            };

            // FM de-emphasis, default None, bound under DEMod:FM:DEEMphasis.
            m_deemphasis = new EnumParameter<Deemphasis>(true)
            {
                Key = "Deemphasis",
                Value = Deemphasis.None,
                DefaultValue = Deemphasis.None
            };
            SetScpiCommand(m_deemphasis, "[:SENSe]:" + m_measNode + ":DEMod:FM:DEEMphasis");

            m_demodState = new BooleanParameter()
            {
                Key = "BWCDemodState",
                Value = false,
                DefaultValue = false
            };


            
        }
        #endregion


        #region Sorting, Marking, and Deletion
        
        /// <summary>
        /// Sorts only when the unsorted list has entries and the measurement is active; otherwise
        /// nothing happens.
        /// </summary>
        public void DoSort()
        {
            if (m_numberOfUnsortedSignals.Value != 0 && m_apdMeas.IsActive)
            {
                m_apdMeas.SignalListDataHandler.PerformSorting();
            }
        }

        /// <summary>
        /// This parameterless form is bound to the immediate action. The int overload further down
        /// is bound to the SCPI command and passes an explicit signal number.
        /// </summary>
        public void DoMarkSelected()
        {
            m_apdMeas.SignalListDataHandler.MarkSelected();
        }

        public void DoMarkAll()
        {
            m_apdMeas.SignalListDataHandler.MarkAll();
        }

        public void DoUnmarkSelected()
        {
            m_apdMeas.SignalListDataHandler.UnmarkSelected();
        }

        public void DoUnmarkAll()
        {
            m_apdMeas.SignalListDataHandler.UnmarkAll();
        }

        public void DoDeleteSelected()
        {
            m_apdMeas.SignalListDataHandler.DeleteSelected();
        }

        /// <summary>
        /// Passes true to the handler's DeleteAll. Import also calls this to clear existing sorted
        /// signals before reading a file.
        /// </summary>
        public void DoDeleteAll()
        {
            m_apdMeas.SignalListDataHandler.DeleteAll(true);
        }

        public void DoDeleteMarked()
        {
            m_apdMeas.SignalListDataHandler.DeleteMarked();
        }

        public void DoDeleteUnmarked()
        {
            m_apdMeas.SignalListDataHandler.DeleteUnmarked();
        }

        #endregion

        #region ConnectScpi

        /// <summary>
        /// Adds the SCPI nodes that need arguments: SIGNal under MARK, MARK:CLEar and DELete, each
        /// taking one integer signal number, and SLISt:COMMent with set and query forms. The parent
        /// nodes returned by FindNode are used directly, so those paths must already exist in the
        /// tree.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            #region Marking, Unmarking, and Deleting
            //MARK:SIGNAl <num>, and :MARK:CLEAr:SIGNal <num>
            {
                // One data element is shared by the parsed parameter and both actions. The number
                // parsed from the command is therefore the value handed to DoMarkSelected(int) or
                // DoUnmarkSelected(int).
                IntDataElement selectedIndex =
                        new IntDataElement(1, 1, 10000);

                Delegate_SelectedSignal mark = new Delegate_SelectedSignal(this.DoMarkSelected);
                Delegate_SelectedSignal unMark = new Delegate_SelectedSignal(this.DoUnmarkSelected);
                CommandUIAction markAction = new CommandUIAction(mark, null, new IScpiSetting[] { selectedIndex });
                CommandUIAction unMarkAction = new CommandUIAction(unMark, null, new IScpiSetting[] { selectedIndex });

                DecimalNumericParameter<int> selectedIndexParam = new DecimalNumericParameter<int>(selectedIndex);
                ScpiCommand markCommand = new ScpiCommand(new ScpiParameter[] { selectedIndexParam }, markAction);
                ScpiCommand unMarkCommand = new ScpiCommand(new ScpiParameter[] { selectedIndexParam }, unMarkAction);

                // Each parent gets a SIGNal child, giving commands of the form
                // :CALCulate:<node>:SLISt:MARK:SIGNal <num> and
                // :CALCulate:<node>:SLISt:MARK:CLEar:SIGNal <num>.
                ScpiNode markNode = tree.FindNode(":CALCulate:" + m_measNode + ":SLISt:MARK");
                ScpiNode unMarkNode = tree.FindNode(":CALCulate:" + m_measNode + ":SLISt:MARK:CLEar");

                markNode.AddChild("SIGNal", markCommand);
                unMarkNode.AddChild("SIGNal", unMarkCommand);
            }

            //DELete <num>
            {
                // Delete has its own data element, so its parsed number is not shared with the
                // mark commands.
                IntDataElement selectedIndex =
                    new IntDataElement(1, 1, 10000);

                Delegate_SelectedSignal del = new Delegate_SelectedSignal(this.DoDeleteSelected);
                CommandUIAction action = new CommandUIAction(del, null, new IScpiSetting[] { selectedIndex });

                DecimalNumericParameter<int> selectedIndexParam = new DecimalNumericParameter<int>(selectedIndex);
                ScpiCommand command = new ScpiCommand(new ScpiParameter[] { selectedIndexParam }, action);

                ScpiNode node = tree.FindNode(":CALCulate:" + m_measNode + ":SLISt:DELete");

                node.AddChild("SIGNal", command);
            }

            //SLISt:COMMent <num>, <string>, and <num>?
            {
                // The comment command sits under the SENSe path rather than CALCulate, and its
                // SLISt node is created here by AddChild.
                ScpiNode setCommentNode = tree.FindNode("[:SENSe]:" + m_measNode);
                ScpiNode setCommentParent = setCommentNode.AddChild("SLISt");

                // The index and comment elements are shared by the parameters, the set action and
                // the query action. A set therefore passes both parsed arguments, and a query
                // reads the parsed index and returns the text through the comment element.
                IntDataElement index = new IntDataElement(0);
                ScpiNumericParameter<int> indexNumParam = new ScpiNumericParameter<int>(index);

                StringDataElement comment = new StringDataElement(string.Empty);
                StringParameter commentParam = new StringParameter(comment);

                EditSignalCommentDelegate setDelegate = this.EditSignalComment;
                CommandUIAction setAction = new CommandUIAction(setDelegate, null, index, comment);

                ScpiCommand setCommand =
                    new ScpiCommand(new ScpiParameter[] { indexNumParam, commentParam }, setAction);
                GetSignalCommentDelegate getDelegate = this.GetSignalComment;
                QueryUIAction getAction =
                    new QueryUIAction(getDelegate, comment, index);
                
                ScpiQuery getCommand = new ScpiQuery(new ScpiParameter[] { indexNumParam },
                                                          getAction,
                                                          commentParam);


                // Registers the set and query forms on one COMMent node, so COMMent <num>,<string>
                // and COMMent? <num> address the same signal's comment.
                setCommentParent.AddChild("COMMent", setCommand, getCommand);
            }
            #endregion
        }
        #endregion
        #region delegates for Scpi

        /// <summary>
        /// Signatures used by the SCPI actions; ImmediateActionDelegate is the parameterless type
        /// used for the immediate action callbacks in the constructor.
        /// </summary>
        private delegate void Delegate_SelectedSignal(int signalNum);
        private delegate void EditSignalCommentDelegate(int num, string name);
        private delegate string GetSignalCommentDelegate(int num);
        public delegate void ImmediateActionDelegate();
        private void DoMarkSelected(int signalNum) 
        {
            m_apdMeas.SignalListDataHandler.MarkSelected(signalNum);
        }

        private void DoUnmarkSelected(int signalNum) 
        {
            m_apdMeas.SignalListDataHandler.UnmarkSelected(signalNum);
        }


        private void DoDeleteSelected(int signalNum)
        {
            m_apdMeas.SignalListDataHandler.DeleteSelected(signalNum);
        }

        /// <summary>
        /// Forwards the SCPI index and text to the handler's ModifyComment.
        /// </summary>
        private void EditSignalComment(int index, string comment)
        {
            m_apdMeas.SignalListDataHandler.ModifyComment(index, comment);
        }

        private string GetSignalComment(int index)
        {
            return m_apdMeas.SignalListDataHandler.GetComment(index);
        }
        #endregion

        #region ISignalListSerializer Implementation
        /// <summary>
        /// Converts a delta read from a file into dB using the file's unit string. Watt gives
        /// 10*log10(x), Volt and Amp give 20*log10(x), and any other unit returns the number
        /// unchanged. For example, 2 in Watt gives about 3.01 dB and 2 in Volt about 6.02 dB; 0
        /// yields negative infinity and a negative value yields NaN.
        /// </summary>
        private double GetDetImportLimtDelta(string val, string amptdUnit)
        {
            //figure out whether the unit was voltage, current, or power
            IAmplitudeUnitParameter amptd1 = new AmplitudeUnitParameter(null);
            amptd1.Value = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(amptdUnit);

            //figure out what we needed to do to the value to convert to a dB value (may not need to at all!)
            string[] delta = val.Split(' ');
            double intVal = System.Convert.ToDouble(delta[0]);
            switch (amptd1.Value)
            {
                case AntennaAmplitudeUnit.Watt:
                    return (System.Math.Log10(intVal) * 10.0);

                case AntennaAmplitudeUnit.Volt:
                case AntennaAmplitudeUnit.Amp:
                    return (System.Math.Log10(intVal) * 20.0);
            }

            return (System.Convert.ToDouble(delta[0]));
        }

        /// <summary>
        /// Reverses the import conversion, but uses the current Y axis unit rather than the file's.
        /// Watt gives 10^(dB/10), Volt and Amp give 10^(dB/20), and other units give the dB value
        /// itself. A 3 dB delta exports as about 1.995 in Watt, and a 6 dB delta as about 1.995 in
        /// Volt.
        /// </summary>
        private string GetDetExportDeltaString(double deltaIndB)
        {
            //Get the limit delta that's applicable when exporting the file (displayed is equal to inputted)
            IAmplitudeUnitParameter exportUnits = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            //The deltaIndB is in dB and needs to be changed to the unit the file states
            YUnitType yUnits = EmiUtilities.GetYUnitType(exportUnits);

            switch (yUnits)
            {
                case YUnitType.Watt: 
                    return (Math.Pow(10, (deltaIndB / 10.0))).ToString(); //> cast in [db] and invert the transformation
                
                case YUnitType.Volt: 
                case YUnitType.Amp:
                    return (Math.Pow(10, (deltaIndB / 20.0))).ToString(); // > cast in [db] and invert the transformation
                
                default:
                    return (deltaIndB.ToString());
            }
        }
        /// <summary>
        /// Turns an imported distortion level into dBm. The RBW text from the row is used when it
        /// parses, otherwise the current resolution bandwidth. When the file has no RBW column, the
        /// text passed in is the timestamp field, which does not parse as a number, so the fallback
        /// applies.
        /// </summary>
        private double GetDistLevelImportValue(double val, AntennaAmplitudeUnit importedAmptdUnit, string rbw)
        {
            double resBW;
            
            //Get units that the file being imported has
            IBooleanParameter impWasInUnits = m_data.SafeGet<IBooleanParameter>("PerMHzState");
            

            //check to see whether the imported resBW is valid, else just use the current
            //resolution bandwidth setting
            if (double.TryParse(rbw, out resBW) == false)
            {
                IFrequencyParameter resBWAppName = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
                resBW = resBWAppName.Value;
            }

            //Get the units that we are measuring in
            
            IAmplitudeUnitParameter ourAmptUnits = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            //# only convert units if the unit system differs
            if (PerMHzUtilities.PerMHzConversionNeeded(importedAmptdUnit, ourAmptUnits.Value))
            {
                val = PerMHzUtilities.ConvertToOrFromPerMHzValue(
                        resBW, val, impWasInUnits.Value);
            }

            // Conversion to dBm uses the file's unit and the impedance, mirroring export's
            // ConvertFromDbm with the current unit.
            return YAxisConversion.ConvertToDbm(val, importedAmptdUnit, m_impedance);
        }

        /// <summary>
        /// Writes the column header and then one row per sorted signal directly to the writer, in
        /// header column order. NaN fields become "---", which import turns back into NaN.
        /// </summary>
        public string ExportSignalListString(StreamWriter sw)
        {
            // Return the listing in a multiple-line string 
            StringBuilder stringBuilder = new StringBuilder();
            String reps = "SIG,MRK,TRC,FREQ,DIST LEVEL,PRBLTY,DIST LEVEL DELTA,PRBLTY DELTA,RBW,TIMESTAMP,COMMENT";

            sw.WriteLine(reps);

            // Write data by row
            IAmplitudeUnitParameter yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                sw.Write((i + 1).ToString() + ",");
                sw.Write(m_signalListMark.Value[i].ToString() + ",");
                // Traces are stored zero-based and written one-based; import subtracts 1 again.
                sw.Write((m_signalListTrace.Value[i] + 1).ToString() + ",");
                // The "R" format writes a string that parses back to the same double, both here
                // and for RBW.
                sw.Write(m_signalListFreq.Value[i].ToString("R") + ",");
                // Levels are stored in dBm and written in the current Y axis unit.
                string distLvl = ((double.IsNaN(m_signalListDistLevel.Value[i]) ? "---" : YAxisConversion.ConvertFromDbm(m_signalListDistLevel.Value[i], yAxisUnit, m_impedance).ToString()));
                sw.Write(distLvl + ",");
                string prob = ((double.IsNaN(m_signalListProbability.Value[i]) ? "---" : m_signalListProbability.Value[i].ToString()));
                sw.Write(prob + ",");
                string distLvlDelta = ((double.IsNaN(m_signalListDistLevelDelta.Value[i]) ? "---" : GetDetExportDeltaString(m_signalListDistLevelDelta.Value[i])));
                sw.Write(distLvlDelta + ",");
                string probDelta = ((double.IsNaN(m_signalListProbabilityDelta.Value[i]) ? "---" : m_signalListProbabilityDelta.Value[i].ToString()));
                sw.Write(probDelta + ",");
                string rbw = (double.IsNaN(m_signalListRbw.Value[i]) ? "---" : m_signalListRbw.Value[i].ToString("R"));
                sw.Write(rbw + ",");
                // Date and time are formatted through their parameter types and joined by a space,
                // which import splits on to separate them.
                sw.Write(m_signalListDate.Value.GetFormattedValue(typeof(DateParameter), i, 0.0, false) + " " +
                    m_signalListTime.Value.GetFormattedValue(typeof(ITimeOfDayParameter), i, 0.0, false) + ",");
                // The comment ends the row; import reads the field after the timestamp as the
                // comment.
                sw.WriteLine(m_signalListComment.Value[i]);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes a single line "Amplitude Unit,&lt;unit&gt;" for the current Y axis unit. Import
        /// takes the unit from the second comma-separated field of a header row, lowercased.
        /// </summary>
        public void ExportHeader(TextWriter tw)
        {
            StringBuilder stringBuilder = new StringBuilder();
            IAmplitudeUnitParameter currentAmptdUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            string amptdUnitString = YAxisUnitsStateFactory.ConvertYAxisUnitToString(currentAmptdUnit);
            stringBuilder.Append("Amplitude Unit," + amptdUnitString);
            tw.WriteLine(stringBuilder);
            stringBuilder.Clear();
            return;
        }

        /// <summary>
        /// Replaces the signal list with rows parsed from exported text. The first character of
        /// readings[2] and the five characters from position 2 give a firmware id and a version
        /// number. The second field of readings[4] gives the amplitude unit, and data rows start at
        /// readings[7].
        /// </summary>
        public void ImportSignalListString(int index, string text, List<IRecallWarning> warnings = null)
        {
           
            // Existing sorted signals are cleared first, through the same path as the Delete All
            // action.
            if (m_numberOfSignals.Value != 0)
            {
                this.DoDeleteAll();
            }

            Regex seps1 = new Regex(@"\s*,\s*");
            Regex seps2 = new Regex(@"\s+");

            // Input must use \r\n line breaks; with other line endings the text stays in one
            // element and the fixed indexes below fail.
            string[] readings = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string fwId = readings[2].Substring
                (0, 1);
            double fwVer = System.Convert.ToDouble(
                readings[2].Substring
                (2, 5));
            string amptdUnit;
            // True only for id "A" with a version of 18.0 or higher. For example, "A" with 18.5
            // gives true, while "A" with 17.9, or any other id, gives false.
            bool APD_inDB = ((fwId == "A") && (fwVer >= 18.0)) ? true : false;
            int timestampOffset = (APD_inDB) ? 1 : 0; //# ADDED TO ALL INDICIES TO ACCOUNT FOR THE RBW COLUMN BEING
                                                      //# PRESENT OR NOT PRESENT (DEPENDING ON THE VERSION OF THE APD FILE)

            string[] signals = seps1.Split(readings[4].Trim().ToLower());
            // The unit is the second field of readings[4], lowercased before splitting.
            amptdUnit = signals[1];

            //# this is used for figure out what the units that the file was created in were in
            AntennaAmplitudeUnit importedAmptdUnit = YAxisUnitsStateFactory.ConvertStringToYAxisUnit(amptdUnit);

            // Rows run from readings[7] to the second-to-last element. The last split element is
            // never read; it is the empty string when the text ends with \r\n.
            for (int i = 7; i < readings.Length - 1; i++)
            {
                // The count is raised first, so count - 1 is this row's slot throughout the loop
                // body, and rows are appended after any unsorted rows already present.
                this.m_numberOfUnsortedSignals.Value += 1;
                signals = seps1.Split(readings[i].Trim());
                string[] MRK1 = signals[1].Split(' ');
                this.m_signalListUnsortedMark.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = System.Convert.ToBoolean(MRK1[0]);

                string[] TRC1 = signals[2].Split(' ');
                // Converts the file's one-based trace number back to zero-based.
                this.m_signalListUnsortedTrace.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = (System.Convert.ToInt16(TRC1[0]) - 1);

                string[] FREQ1 = signals[3].Split(' ');
                int sameFreqIndex = 0;
                // Counts how many of the earlier rows in the unsorted list already have this
                // exact frequency; the count is stored only when it is not zero,
                // so a first occurrence leaves its slot unchanged.
                for (int j = 0; j < (int)this.m_numberOfUnsortedSignals.Value - 1; j++)
                {
                    if (m_signalListUnsortedFreq.Value[j] == System.Convert.ToDouble(FREQ1[0]))
                    {
                        ++sameFreqIndex;
                    }
                }
                this.m_signalListUnsortedFreq.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = System.Convert.ToDouble(FREQ1[0]);

                if (sameFreqIndex != 0)
                {
                    this.m_unsortedSameFreqIndex.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = sameFreqIndex;
                }

                double intVal;
                // A field that is neither "---" nor a number leaves its slot as it was; the same
                // holds for probability, probability delta and RBW.
                if (signals[4] == "---")
                {
                    this.m_signalListUnsortedDistLevel.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = Double.NaN;
                }
                else if (Double.TryParse(signals[4], out intVal))
                {
                    // signals[8] is passed as the RBW text whether or not the file has an RBW
                    // column.
                    this.m_signalListUnsortedDistLevel.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = GetDistLevelImportValue(intVal, importedAmptdUnit, signals[8]);
                }

                if (signals[5] == "---")
                {
                    this.m_signalListUnsortedProbability.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = Double.NaN;
                }
                else if (Double.TryParse(signals[5], out intVal))
                {
                    this.m_signalListUnsortedProbability.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = intVal;
                }

                string[] LEVELDLTA1 = signals[6].Split(' ');
                if (LEVELDLTA1[0] == "---")
                {
                    this.m_signalListUnsortedDistLevelDelta.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = Double.NaN;
                }
                else
                {
                    // Only the first space-separated token of the delta field is converted, and
                    // the file's unit string decides the dB scaling.
                    this.m_signalListUnsortedDistLevelDelta.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = GetDetImportLimtDelta(LEVELDLTA1[0], amptdUnit);
                }

                if (signals[7] == "---")
                {
                    this.m_signalListUnsortedProbabilityDelta.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = Double.NaN;
                }
                else if (double.TryParse(signals[7], out intVal))
                {
                    this.m_signalListUnsortedProbabilityDelta.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = intVal;
                }

                // Only APD_inDB files carry the RBW column, which moves the timestamp and comment
                // one field to the right.
                if (APD_inDB)
                {
                    if (signals[8] == "---")
                    {
                        this.m_signalListUnsortedRbw.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = Double.NaN;
                    }
                    else if (Double.TryParse(signals[8], out intVal))
                    {
                        this.m_signalListUnsortedRbw.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = intVal;
                    }
                }


                // The timestamp splits on a space into date and time, and each of those on '/' or
                // ':' into three numbers packed as a*10000 + b*100 + c. A time of 10:20:30 becomes
                // 102030.
                string[] DATE1 = signals[8 + timestampOffset].Split(' ');
                string[] FIRST_SEP = DATE1[0].Split('/');
                string[] SECOND_SEP = DATE1[1].Split(':');

                this.m_signalListUnsortedDate.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = System.Convert.ToInt32(FIRST_SEP[0]) * 10000 + System.Convert.ToInt32(FIRST_SEP[1]) * 100 + System.Convert.ToInt32(FIRST_SEP[2]);
                this.m_signalListUnsortedTime.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = System.Convert.ToDouble(SECOND_SEP[0]) * 10000 + System.Convert.ToDouble(SECOND_SEP[1]) * 100 + System.Convert.ToDouble(SECOND_SEP[2]);

                // The comment is read as a single comma-separated field.
                this.m_signalListUnsortedComment.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = signals[9 + timestampOffset];
                // The companion freq-scan lists get an unmarked entry carrying the same time and
                // date as the APD row.
                this.m_unsortedFreqScanMarkList.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = false;
                this.m_unsortedFreqScanSignalListTime.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = this.m_signalListUnsortedTime.Value[(int)this.m_numberOfUnsortedSignals.Value - 1];
                this.m_unsortedFreqScanSignalListDate.Value[(int)this.m_numberOfUnsortedSignals.Value - 1] = this.m_signalListUnsortedDate.Value[(int)this.m_numberOfUnsortedSignals.Value - 1];
            }

   

            // The sort only runs when the measurement is active; the selection below is read after
            // it returns.
            this.DoSort();

            IAmplitudeUnitParameter appYAxisWasInRaw = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            
            //if we have to convert between RAW and PERMHZ. If file was originally exported in dB units
            //no conversion is needed since it stores it as a difference value, not an absolute value
            if (      PerMHzUtilities.PerMHzConversionNeeded(appYAxisWasInRaw.Value, importedAmptdUnit)
                  && (!APD_inDB))
            {
                PerMHzUtilities.AddFileRecallWarning(warnings);
            }

            // Sets the selection to the sorted signal count as it stands after the sort.
            this.m_selectedSignal.Value = (int)this.m_numberOfSignals.Value; 
        }
        #endregion

    }
}
