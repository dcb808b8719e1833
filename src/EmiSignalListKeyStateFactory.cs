/*
 * Exposes signal list editing for the EMI receiver as named immediate actions in the shared data
 * dictionary and as SCPI commands. The operations are marking, unmarking, deleting, tuning the
 * meters to a listed signal, copying meter maxima and editing comments. The constructor pulls list
 * parameters and services by name, then InitializeDataObjects registers one ImmediateAction per
 * operation, wires its callback and, for several of them, the SCPI command strings. Most callbacks
 * forward to a SignalListDataHandler that is supplied later through SetSignalListDataHandler, and
 * they do nothing until it is set. ConnectScpi adds index-taking commands to an existing SCPI
 * tree; their indexes start at 1, and methods that read the list arrays subtract one.
 */
using System.Web;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.FrequencyScan;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements
{
    /// <summary>
    /// An empty designer category keeps design-time tooling from opening the class as a component.
    /// The class holds no list data of its own, only references into the data dictionary and to the
    /// handler.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] 
    public class EmiSignalListKeyStateFactory : StateFactoryBase
    {
        private const int NumDetectors = 3;
        /// <summary>
        /// Shared dictionary that is read for parameters and written with the actions;
        /// IsScanOrFinalMeasRunning also looks up an "FSCan" sub-dictionary in it.
        /// </summary>
        private IDataDictionary _data;
        private ApplicationBase _app;
        private ISAResourceManagerFactory _factory;
        private ISAResourceManager _resources;
        private IMessageService _msgService;
        /// <summary>
        /// Null until SetSignalListDataHandler is called. Every forwarding Do method checks for
        /// null and returns silently, so actions fired before then have no effect and post no
        /// error.
        /// </summary>
        private SignalListDataHandler _signalListDataHandler;

        /// <summary>
        /// Selected Signal is the one-based index used by the parameterless DoSignalToMeters. The
        /// signal count is checked before any one-based index is turned into an array position.
        /// </summary>
        private IIntParameter _selectSignal;
        private IIntParameter _numberOfSignals;
        /// <summary>
        /// Frequencies in list order, read at position index - 1 by the meter tuning methods.
        /// </summary>
        private SAListParameter<double> _freqList;
        /// <summary>
        /// Set to true after a list frequency is copied to the center frequency; nothing in this
        /// class sets it back to false.
        /// </summary>
        private IBooleanParameter _selectedFreqMatchMeters;
        /// <summary>
        /// Sorted and unsorted comment lists. EditSignalComment writes the same text at the same
        /// position in both, while GetSignalComment reads only the sorted one.
        /// </summary>
        private SAListParameter<string> _signalListComment;
        private SAListParameter<string> _unsortedSignalListComment;
        private ImmediateAction _signalToMeters;
        private ImmediateAction _markCurrentSignal;
        private ImmediateAction _markAllDupsSignal;
        private ImmediateAction _markUpperDupsSignal;
        private ImmediateAction _markLowerDupsSignal;
        private ImmediateAction _clearCurrSignalMark;
        private ImmediateAction _markAllSignals;
        private ImmediateAction _clearAllSignalsMark;
        private ImmediateAction _deleteCurrSignal;
        private ImmediateAction _deleteAllSignals;
        private ImmediateAction _deleteMarkedSignals;
        private ImmediateAction _deleteUnmarkedSignals;
        private ImmediateAction _metersMaxToSignal;
        private ImmediateAction _metersMaxToList;

        /// <summary>
        /// Signature of every ImmediateAction callback wired in InitializeDataObjects. The private
        /// delegates below match the SCPI handlers built in ConnectScpi: one index, an index plus
        /// comment text, and an index returning comment text.
        /// </summary>
        public delegate void ImmediateActionDelegate();
        private delegate void Delegate_SelectedSignal(int index);
        private delegate void EditSignalCommentDelegate(int num, string name);
        private delegate string GetSignalCommentDelegate(int num);

        /// <summary>
        /// Services and the EMIReceiver resource manager are fetched first because callbacks use
        /// them to post errors. The parameters are looked up by dictionary name, so they must
        /// already be in data. InitializeDataObjects runs last and adds the actions to the same
        /// dictionary.
        /// </summary>
        public EmiSignalListKeyStateFactory(IDataDictionary data, ApplicationBase app)
            : base("EmiSignalListKeyStateFactory")
        {
            _data = data;
            _app = app;
            _factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            _resources = _factory.GetResourceManager("EMIReceiver");
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();

            _selectSignal = _data.SafeGet<IIntParameter>("Selected Signal");
            _numberOfSignals = _data.SafeGet<IIntParameter>("Signal List Number Of Signal");

            _freqList = _data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            _selectedFreqMatchMeters = _data.SafeGet<IBooleanParameter>("Selected Freq Match Meters");
            _signalListComment = _data.SafeGet<SAListParameter<string>>("Signal List Comment");
            _unsortedSignalListComment = _data.SafeGet<SAListParameter<string>>("Signal List Unsorted Comment");
            InitializeDataObjects();
        }

        /// <summary>
        /// Each block creates an action, adds it to the dictionary under a fixed name and sets its
        /// callback. The dictionary name is the only link between an action and anything that looks
        /// it up.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Signal List to Meters 
            // This now works for both Signal List measurements (EMI 1) and EMI 2 (Wide Scan) measurements
            _signalToMeters = new ImmediateAction();
            // Signal To Meters, Mark Current Signal, Clear Current Signal Mark, Delete Current
            // Signal and MetersMaxtoSignal get no command string here. Their SCPI forms are the
            // index-taking overloads registered in ConnectScpi.
            _data.Add("Signal To Meters", _signalToMeters);
            _signalToMeters.CallbackDelegate = new ImmediateActionDelegate(DoSignalToMeters);

            // Mark Selected Signal
            _markCurrentSignal = new ImmediateAction();
            _data.Add("Mark Current Signal", _markCurrentSignal);
            _markCurrentSignal.CallbackDelegate = new ImmediateActionDelegate(DoMarkSelected);

            // Mark Duplicates
            _markAllDupsSignal = new ImmediateAction();
            _data.Add("Mark Duplicates Signal", _markAllDupsSignal);
            _markAllDupsSignal.CallbackDelegate = new ImmediateActionDelegate(DoMarkDuplicatesAll);

            // Each list-wide action gets the same command under both the :CALCulate:SLISt and
            // :CALCulate:FSCan:SLISt paths, so either branch reaches the same callback. The
            // bracketed :ALL follows SCPI notation for an optional node.
            SetScpiCommand(_markAllDupsSignal, ":CALCulate:SLISt:MARK:DUPLicates[:ALL]");
            SetScpiCommand(_markAllDupsSignal, ":CALCulate:FSCan:SLISt:MARK:DUPLicates[:ALL]");

            // Emi Mark Upper Duplicates
            _markUpperDupsSignal = new ImmediateAction();
            _data.Add("Emi Mark Upper Duplicates Signal", _markUpperDupsSignal);
            _markUpperDupsSignal.CallbackDelegate = new ImmediateActionDelegate(DoMarkDuplicatesUpper);

            SetScpiCommand(_markUpperDupsSignal, ":CALCulate:SLISt:MARK:DUPLicates:UPPer");
            SetScpiCommand(_markUpperDupsSignal, ":CALCulate:FSCan:SLISt:MARK:DUPLicates:UPPer");

            // Mark Lower Duplicates
            _markLowerDupsSignal = new ImmediateAction();
            _data.Add("Emi Mark Lower Duplicates Signal", _markLowerDupsSignal);
            _markLowerDupsSignal.CallbackDelegate = new ImmediateActionDelegate(DoMarkDuplicatesLower);

            SetScpiCommand(_markLowerDupsSignal, ":CALCulate:SLISt:MARK:DUPLicates:LOWer");
            SetScpiCommand(_markLowerDupsSignal, ":CALCulate:FSCan:SLISt:MARK:DUPLicates:LOWer");

            // Clear Current Signal Mark
            _clearCurrSignalMark = new ImmediateAction();
            _data.Add("Clear Current Signal Mark", _clearCurrSignalMark);
            _clearCurrSignalMark.CallbackDelegate = new ImmediateActionDelegate(DoUnmarkSelected);

            // Mark All Signals
            _markAllSignals = new ImmediateAction();
            _data.Add("Mark All Signals", _markAllSignals);
            _markAllSignals.CallbackDelegate = new ImmediateActionDelegate(DoMarkAll);

            SetScpiCommand(_markAllSignals, ":CALCulate:SLISt:MARK:ALL");
            SetScpiCommand(_markAllSignals, ":CALCulate:FSCan:SLISt:MARK:ALL");

            // Clear All Signals Mark
            _clearAllSignalsMark = new ImmediateAction();
            _data.Add("Clear All Signals Mark", _clearAllSignalsMark);
            _clearAllSignalsMark.CallbackDelegate = new ImmediateActionDelegate(DoUnmarkAll);

            SetScpiCommand(_clearAllSignalsMark, ":CALCulate:SLISt:MARK:CLEar:ALL");
            SetScpiCommand(_clearAllSignalsMark, ":CALCulate:FSCan:SLISt:MARK:CLEar:ALL");

            // Delete Current Signal
            _deleteCurrSignal = new ImmediateAction();
            _data.Add("Delete Current Signal", _deleteCurrSignal);
            _deleteCurrSignal.CallbackDelegate = new ImmediateActionDelegate(DoDeleteSelected);

            // Delete All Signals
            _deleteAllSignals = new ImmediateAction();
            _data.Add("Delete All Signals", _deleteAllSignals);
            _deleteAllSignals.CallbackDelegate = new ImmediateActionDelegate(DoDeleteAll);

            SetScpiCommand(_deleteAllSignals, ":CALCulate:SLISt:DELete:ALL");
            SetScpiCommand(_deleteAllSignals, ":CALCulate:FSCan:SLISt:DELete:ALL");

            // Delete Marked Signals
            _deleteMarkedSignals = new ImmediateAction();
            _data.Add("Delete Marked Signals", _deleteMarkedSignals);
            _deleteMarkedSignals.CallbackDelegate = new ImmediateActionDelegate(DoDeleteMarked);
            SetScpiCommand(_deleteMarkedSignals, ":CALCulate:SLISt:DELete:MARKed");
            SetScpiCommand(_deleteMarkedSignals, ":CALCulate:FSCan:SLISt:DELete:MARKed");

            // Delete Unmarked Signals
            _deleteUnmarkedSignals = new ImmediateAction();
            _data.Add("Delete Unmarked Signals", _deleteUnmarkedSignals);
            _deleteUnmarkedSignals.CallbackDelegate = new ImmediateActionDelegate(DoDeleteUnmarked);

            SetScpiCommand(_deleteUnmarkedSignals, ":CALCulate:SLISt:DELete:UNMarked");
            SetScpiCommand(_deleteUnmarkedSignals, ":CALCulate:FSCan:SLISt:DELete:UNMarked");

            // Meters Max to Signal
            _metersMaxToSignal = new ImmediateAction();
            _data.Add("MetersMaxtoSignal", _metersMaxToSignal);
            _metersMaxToSignal.CallbackDelegate = new ImmediateActionDelegate(DoMetersMaxToSignal);

            // Meters Max to List
            _metersMaxToList = new ImmediateAction();
            _data.Add("MetersMaxtoList", _metersMaxToList);
            _metersMaxToList.CallbackDelegate = new ImmediateActionDelegate(DoMetersMaxToList);

            // The append of meter maxima is given only the SLISt form, with no FSCan counterpart.
            SetScpiCommand(_metersMaxToList, "CALCulate:SLISt:APPend:METer:MAX");
        }

        /// <summary>
        /// Tunes the meters to the currently selected signal. An empty list and a selection past
        /// the end each post an error and return. With five signals and Selected Signal 2, Center
        /// Frequency UI takes _freqList.Value[1].
        /// </summary>
        private void DoSignalToMeters()
        {
            int selectedSignal = _selectSignal.Value;

            if (_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            else if (selectedSignal > _numberOfSignals.Value)
            {
                PromptSignalNotInListMsg();
                return;
            }

            // The center frequency parameter is looked up on every call instead of being held from
            // the constructor.
            IFrequencyParameter CF = _data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            CF.Value = _freqList.Value[selectedSignal - 1];
            // The match flag is set only after the center frequency write has returned.
            _selectedFreqMatchMeters.Value = true;
        }

        /// <summary>
        /// THIS CODE IS WILL ONLY BE CALLED FROM EMI Wide Scan, since it has an additional indexing value.
        /// </summary>
        private void DoSignalToMeters(int index)
        {
            // Same checks and effect as the parameterless form, but the index comes from
            // :CALCulate:SLISt:SET:METer. Its parser range is 1 to 10000, while this check
            // compares against the current count: index 12 with 10 signals posts the not-in-list
            // error.
            if (_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            else if (index > _numberOfSignals.Value)
            {
                PromptSignalNotInListMsg();
                return;
            }

            IFrequencyParameter CF = _data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            CF.Value = _freqList.Value[index - 1];
            _selectedFreqMatchMeters.Value = true;
        }



        /// <summary>
        /// Marks a Signal for Traces 2-6. Removes the mark from the current Signal for Trace 1.
        /// </summary>
        public void DoMarkSelected()
        {
            // Unlike the index overloads, this goes straight to the handler without checking
            // IsScanOrFinalMeasRunning.
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.MarkSelected();
            }
        }
        /// <summary>
        /// THIS CODE IS WILL ONLY BE CALLED FROM EMI Wide Scan, since it has an additional indexing value.
        /// Marks a Signal for Traces 2-6. Removes the mark from the current Signal for Trace 1.
        /// </summary>
        public void DoMarkSelected(int index)
        {
            // SCPI index overloads refuse to act while a scan, final measurement or remeasure is
            // in progress, posting a not-allowed-while-running error. Otherwise the index is
            // passed to the handler as received, without the minus one applied elsewhere in this
            // class.
            if (IsScanOrFinalMeasRunning())
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.COMMAND_Q_NOT_ALLOWED_WHILE_RUNNING, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.MarkSelected(index);
            }
        }


        /// <summary>
        /// Marks all Signals.
        /// </summary>
        public void DoMarkAll()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.MarkAll();
            }
        }
        /// <summary>
        /// Marks duplicate Signal(s) on both sides of the selected Signal.
        /// </summary>
        public void DoMarkDuplicatesAll()
        {
            if (_signalListDataHandler != null)
            {
                // 0 asks the handler for duplicates on both sides; -1 and 1 are used by the lower
                // and upper Mark Duplicates actions below.
                _signalListDataHandler.MarkDuplicates(0);
            }
        }
        /// <summary>
        /// Marks NearestSubsignal(s) of the selected Signal.
        /// </summary>
        public void DoMarkDuplicatesLower()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.MarkDuplicates(-1);
            }
        }
        /// <summary>
        /// Marks NearestSubsignal(s) of the selected Signal.
        /// </summary>
        public void DoMarkDuplicatesUpper()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.MarkDuplicates(1);
            }
        }

        /// <summary>
        /// Removes the Mark from a selected signal.
        /// </summary>
        public void DoUnmarkSelected()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.UnmarkSelected();
            }
        }
        /// <summary>
        /// THIS CODE IS WILL ONLY BE CALLED FROM EMI Wide Scan, since it has an additional indexing value.
        /// Removes the Mark from a selected signal.
        /// </summary>
        public void DoUnmarkSelected(int index)
        {
            if (IsScanOrFinalMeasRunning())
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.COMMAND_Q_NOT_ALLOWED_WHILE_RUNNING, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.UnmarkSelected(index);
            }
        }
        /// <summary>
        /// Removes the Mark of all Signals.
        /// </summary>
        public void DoUnmarkAll()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.UnmarkAll();
            }
        }


        /// <summary>
        /// Deletes a Signal. This action is opposed to DoUnmarkSelected in that it
        /// removes a Signal from the list.
        /// </summary>
        public void DoDeleteSelected()
        {
            // Among the parameterless actions, only deleting the current signal is blocked while a
            // measurement is running.
            if (IsScanOrFinalMeasRunning())
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.COMMAND_Q_NOT_ALLOWED_WHILE_RUNNING, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DeleteSelected();
            }
        }
        /// <summary>
        /// THIS CODE IS WILL ONLY BE CALLED FROM EMI Wide Scan, since it has an additional indexing value.
        /// Deletes a Signal. This action is opposed to DoUnmarkSelected in that it
        /// removes a Signal from the list.
        /// </summary>
        public void DoDeleteSelected(int index)
        {
            if (IsScanOrFinalMeasRunning())
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.COMMAND_Q_NOT_ALLOWED_WHILE_RUNNING, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DeleteSelected(index);            
            }
        }

        /// <summary>
        /// Removes signals from the list
        /// </summary>
        public void DoDeleteAll()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DeleteAll(true);  // True: Deleting all signals by action of the user
            }
        }

        /// <summary>
        /// Deletes a Signal that has a mark applied.
        /// </summary>
        public void DoDeleteMarked()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DeleteMarked();
            }
        }

        /// <summary>
        /// Deletes all Signal(s) not marked.
        /// </summary>
        public void DoDeleteUnmarked()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DeleteUnmarked();
            }
        }


        /// <summary>
        /// Backs the SCPI COMment command. It is blocked while measuring and rejected past the
        /// current count; otherwise the text is stored at index - 1 in both comment lists, so for
        /// index 3 it lands at position 2 of each.
        /// </summary>
        private void EditSignalComment(int index, string comment)
        {
            if (IsScanOrFinalMeasRunning())
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.COMMAND_Q_NOT_ALLOWED_WHILE_RUNNING, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            if (index > _numberOfSignals.Value)
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.SPECIFIED_LIST_Q_NOT_FOUND, _resources.GetMessage("EMIReceiver.SignalSelectedNotInList"));
                return;
            }
            _unsortedSignalListComment.Value[index - 1] = comment;
            _signalListComment.Value[index - 1] = comment;

            // Called only after both lists hold the new text, so the saved state includes the
            // edit.
            _app.SavePowerOnPersistents();            
        }

        /// <summary>
        /// Query side of COMment. An index past the count posts an error and answers an empty
        /// string; otherwise the sorted list supplies the text.
        /// </summary>
        private string GetSignalComment(int index)
        {
            if (index > _numberOfSignals.Value)
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.SPECIFIED_LIST_Q_NOT_FOUND, _resources.GetMessage("EMIReceiver.SignalSelectedNotInList"));
                return string.Empty;
            }
            return _signalListComment.Value[index - 1];
        }

        private void DoMetersMaxToSignal()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DoMetersMaxToSignal();
            }
        }
        /// <summary>
        /// Bound to :CALCulate:SLISt:REPLace:METer:MAX. After the same empty and range checks as
        /// the tuning overload, it calls the handler's DoMetersMaxToList with a zero-based
        /// position, so index 4 arrives as 3.
        /// </summary>
        private void DoMetersMaxToSignal(int index)
        {
            if (_numberOfSignals.Value == 0) // Verify that the List is not empty
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            else if (index > _numberOfSignals.Value) // Verify that the Signal is in the List
            {
                PromptSignalNotInListMsg();
                return;
            }
            
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DoMetersMaxToList(index - 1);
            }
        }

        private void DoMetersMaxToList()
        {
            if (_signalListDataHandler != null)
            {
                _signalListDataHandler.DoMetersMaxToList();
            }
        }

        /// <summary>
        /// Reads three flags from the FSCan sub-dictionary whose names mark scan, final measurement
        /// and remeasure as stopped, and returns true when any of them is false. For example, scan
        /// stopped true with final measurement stopped false returns true, so the caller posts the
        /// running error.
        /// </summary>
        private bool IsScanOrFinalMeasRunning()
        {
            IBooleanParameter isScanRunning = ((IDataDictionary)_data["FSCan"]).SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IBooleanParameter isFMRunning = ((IDataDictionary)_data["FSCan"]).SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            IBooleanParameter isRemeasRunning = ((IDataDictionary)_data["FSCan"]).SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            if ((!isScanRunning.Value) || (!isFMRunning.Value) || (!isRemeasRunning.Value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both prompts post SPECIFIED_LIST_Q_NOT_FOUND with different resource texts, so a remote
        /// user sees the same error number for an empty list and for an out-of-range index.
        /// </summary>
        private void PromptSignalNotInListMsg()
        {
            _msgService.PostErrorMsg(ScpiStatusNumber.SPECIFIED_LIST_Q_NOT_FOUND, _resources.GetMessage("EMIReceiver.SignalSelectedNotInList"));
        }
        private void PromptSignalListIsEmptyMsg()
        {
            _msgService.PostErrorMsg(ScpiStatusNumber.SPECIFIED_LIST_Q_NOT_FOUND, _resources.GetMessage("EMIReceiver.SignalListEmpty"));
        }

        /// <summary>
        /// Only the latest handler is kept, and passing null turns the forwarding actions back into
        /// no-ops.
        /// </summary>
        public void SetSignalListDataHandler(SignalListDataHandler handler)
        {
            _signalListDataHandler = handler;
        }

        /// <summary>
        /// Attaches the index-taking commands to an existing SCPI tree. Every FindNode path used
        /// here must already exist, apart from the SET, REPLace, REPLace:METer and [:SENSe]:SLISt
        /// nodes this method adds itself, and found nodes are used without a null check.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            CommandUIAction command;

            // See Also BriroDor.MeasCore.UI.Keystate.SlistKeystateFactory.cs
            // - ":CALCulate:SLISt:SET:METer"
            // - ":CALCulate:SLISt:MARK:SIGNal"
            // - ":CALCulate:SLISt:MARK:CLEar:SIGNal"
            // - ":CALCulate:SLISt:DELete:SIGNal"
            // - ":CALCulate:SLISt:REPLace:METer:MAX"

            IntDataElement intDE_1to10000 = new IntDataElement(1, (NumericConstraint)1, (NumericConstraint)10000);
            // One data element limited to 1 through 10000 and one parameter wrapping it are shared
            // by the five index commands. Each CommandUIAction is built with that element as its
            // argument source for the delegate call.
            DecimalNumericParameter<int> intParam_1to10000 = new DecimalNumericParameter<int>(intDE_1to10000);

            // - ":CALCulate:SLISt:SET:METer"
            command = new CommandUIAction(new Delegate_SelectedSignal(DoSignalToMeters), null, intDE_1to10000);
            ScpiCommand intParamCmdSetMeterSLIST1To10000 = new ScpiCommand(new ScpiParameter[] { intParam_1to10000 }, command);
            ScpiNode parentNode_CALCSLIST = tree.FindNode(":CALCulate:SLISt");
            // AddChild creates the node and FindNode fetches it back by full path, because the
            // node object is needed for the next AddChild.
            parentNode_CALCSLIST.AddChild("SET");
            ScpiNode parentNode_CALCSLISTSET = tree.FindNode(":CALCulate:SLISt:SET");
            // SET:METer and REPLace:METer:MAX are added only under :CALCulate:SLISt, while the
            // mark, clear and delete commands below go under both SLISt and FSCan:SLISt.
            parentNode_CALCSLISTSET.AddChild("METer", intParamCmdSetMeterSLIST1To10000);

            // - ":CALCulate:SLISt:REPLace:METer:MAX"
            command = new CommandUIAction(new Delegate_SelectedSignal(DoMetersMaxToSignal), null, intDE_1to10000);
            ScpiCommand intParamCmdSLIST1To10000 = new ScpiCommand(new ScpiParameter[] { intParam_1to10000 }, command);
            parentNode_CALCSLIST.AddChild("REPLace");
            ScpiNode parentNode_CALCSLISTREPLACE = tree.FindNode(":CALCulate:SLISt:REPLace");
            parentNode_CALCSLISTREPLACE.AddChild("METer");
            ScpiNode parentNode_CALCSLISTREPLACEMETER = tree.FindNode(":CALCulate:SLISt:REPLace:METer");
            parentNode_CALCSLISTREPLACEMETER.AddChild("MAX", intParamCmdSLIST1To10000);

            // - ":CALCulate:SLISt:MARK:SIGNal"
            command = new CommandUIAction(new Delegate_SelectedSignal(DoMarkSelected), null, intDE_1to10000);
            ScpiCommand intParamCmdSelectedSLIST1To10000 = new ScpiCommand(new ScpiParameter[] { intParam_1to10000 }, command);
            ScpiNode parentNodeMARK = tree.FindNode(":CALCulate:SLISt:MARK");
            // The same ScpiCommand object is attached under both paths, so both share one
            // parameter element and one callback.
            parentNodeMARK.AddChild("SIGNal", intParamCmdSelectedSLIST1To10000);
            ScpiNode parentNodeFSCANMARK = tree.FindNode(":CALCulate:FSCan:SLISt:MARK");
            parentNodeFSCANMARK.AddChild("SIGNal", intParamCmdSelectedSLIST1To10000);

            // - ":CALCulate:SLISt:MARK:CLEar:SIGNal"
            command = new CommandUIAction(new Delegate_SelectedSignal(DoUnmarkSelected), null, intDE_1to10000);
            ScpiCommand intParamCmdClearSelectedSLIST1To10000 = new ScpiCommand(new ScpiParameter[] { intParam_1to10000 }, command);

            ScpiNode parentNodeCLEAR = tree.FindNode(":CALCulate:SLISt:MARK:CLEar");
            parentNodeCLEAR.AddChild("SIGNal", intParamCmdClearSelectedSLIST1To10000);
            ScpiNode parentNodeFSCANCLEAR = tree.FindNode(":CALCulate:FSCan:SLISt:MARK:CLEar");
            parentNodeFSCANCLEAR.AddChild("SIGNal", intParamCmdClearSelectedSLIST1To10000);

            // - ":CALCulate:SLISt:DELete:SIGNal"
            command = new CommandUIAction(new Delegate_SelectedSignal(DoDeleteSelected), null, intDE_1to10000);
            ScpiCommand intParamCmdDeleteSelectedSLIST1To10000 = new ScpiCommand(new ScpiParameter[] { intParam_1to10000 }, command);

            ScpiNode parentNodeDeleteSLIST = tree.FindNode(":CALCulate:SLISt:DELete");
            parentNodeDeleteSLIST.AddChild("SIGNal", intParamCmdDeleteSelectedSLIST1To10000);

            ScpiNode parentNodeFSCANDelete = tree.FindNode(":CALCulate:FSCan:SLISt:DELete");
            parentNodeFSCANDelete.AddChild("SIGNal", intParamCmdDeleteSelectedSLIST1To10000);

            // [:SENSe] is bracketed as an optional SCPI root, so COMment can be addressed with or
            // without it. SLISt is created here and fetched back as SET was above.
            ScpiNode parentNodeSense = tree.FindNode("[:SENSe]");
            parentNodeSense.AddChild("SLISt");
            ScpiNode parentNodeSenseSLIST = tree.FindNode("[:SENSe]:SLISt");
            // The COMment index uses its own element, created with only an initial value of 0 and
            // no range, unlike the 1 to 10000 element above.
            IntDataElement intDE_1ToMAX = new IntDataElement(0);
            ScpiNumericParameter<int> intParam_1ToMAX = new ScpiNumericParameter<int>(intDE_1ToMAX);

            StringDataElement stringDE = new StringDataElement(string.Empty);
            StringParameter stringParam = new StringParameter(stringDE);
            command = new CommandUIAction(new EditSignalCommentDelegate(EditSignalComment)
                                            , null
                                            , intDE_1ToMAX
                                            , stringDE);
            // The command takes the index and then the text; this parameter order matches the
            // (int, string) signature of EditSignalCommentDelegate.
            ScpiCommand commentCommand = new ScpiCommand(new ScpiParameter[] { intParam_1ToMAX, stringParam }, command);
            

            GetSignalCommentDelegate getDel = new GetSignalCommentDelegate(GetSignalComment);
            // The query parses the index into the same element the command uses, and
            // GetSignalComment answers through the shared string element.
            ScpiQuery commentQuery = new ScpiQuery(new ScpiParameter[] { intParam_1ToMAX }, new QueryUIAction(getDel, stringDE, intDE_1ToMAX), new ScpiParameter[] { stringParam });

            ScpiNode parentNodeFScanSenseSLIST = tree.FindNode("[:SENSe]:FSCan:SLISt");
            // The same command and query pair serves both [:SENSe]:FSCan:SLISt and the newly added
            // [:SENSe]:SLISt, so both paths edit and read the same comment lists.
            parentNodeFScanSenseSLIST.AddChild("COMMent", commentCommand, commentQuery);
            parentNodeSenseSLIST.AddChild("COMMent", commentCommand, commentQuery);
        }
    }
}
