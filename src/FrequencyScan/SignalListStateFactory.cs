/*
 * Adds signal-list commands for an EMI frequency scan measurement: it marks, unmarks, deletes,
 * sorts and snaps to list entries, moves the meters to a signal, and zooms the span around a
 * signal. The constructor looks up the parameters it shares with the rest of the measurement from
 * the measurement's data dictionary. It then registers immediate actions whose callbacks are the
 * methods below, and ConnectScpi adds SCPI commands that route to the same methods. List edits are
 * handed to the measurement's SignalListDataHandler, while center, start and stop frequency are
 * written directly. Signal zoom keeps its own stack of earlier start/stop spans: DoSignalZoom
 * pushes onto it and DoSignalZoomOut pops from it, with m_signalZoomNum as the stack depth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;


namespace BriroDor.Measurements.FrequencyScan
{
	[DesignerCategory("")]
	public class SignalListStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Each delegate's parameter type matches the enum data element that ConnectScpi attaches
        /// to the same command, so the parsed SCPI value reaches the handler as its argument.
        /// </summary>
        delegate void Delegate_MarkSignal(E7400BwccMarkSignal type);
        delegate void Delegate_ClearSignalMark(E7400BwccClearMark type);
        delegate void Delegate_DeleteSignal(E7400BwccDeleteSignal type);

        /// <summary>
        /// Every parameter below is fetched from this dictionary by key, so the measurement and
        /// this factory work on the same parameter objects.
        /// </summary>
        private IDataDictionary m_data;
        private FreqScanMeasurement m_freqScanMeas;
        private IIntParameter m_numSignals;
        /// <summary>
        /// Signal frequencies, indexed from 0, while m_selectedSignal and SCPI signal numbers count
        /// from 1, so lookups subtract one.
        /// </summary>
        private SAListParameter<double> m_freqList;
        private IFrequencyParameter m_centFreq;
        private IBooleanParameter m_selectedFreqMatchMeters;
        private IIntParameter m_selectedSignal;
        private ImmediateAction m_performSignalSorting;
        private IFrequencyParameter m_startFreq, m_stopFreq;

        /// <summary>
        /// Only its first and last values are used, as the lower and upper limits that DoSignalZoom
        /// clamps start and stop to.
        /// </summary>
        private SAListParameter<double> m_traceX;
        /// <summary>
        /// The enum value is copied once at construction, so later changes to the scale type
        /// parameter do not show up in this field.
        /// </summary>
        private ScaleTypeEnum m_scaleType;

        // For signal zoom
        private IBooleanParameter m_startFreqMode;
        /// <summary>
        /// The zoom code sets both of these to true to return to the full span rather than writing
        /// start and stop itself.
        /// </summary>
        private IBooleanParameter m_stopFreqMode;
        /// <summary>
        /// Cleared together with m_signalZoomNum when DoSignalZoom has to reset the view because
        /// the signal lies outside the current span.
        /// </summary>
        private IIntParameter m_markerZoomNum;
        private ImmediateAction m_metersToSignal;
        private ImmediateAction m_metersToList;
        /// <summary>
        /// When true, DoSelectedSignalToMeters also makes the chosen signal the selected one in the
        /// list.
        /// </summary>
        private IBooleanParameter m_coupleMetersToSignal;
        private ImmediateAction m_snapToMeters;
        private ImmediateAction m_selectedSignalZoom;
        private ImmediateAction m_signalZoomOut;
        /// <summary>
        /// While true, DoSignalZoom posts an execute error and leaves the span unchanged.
        /// </summary>
        private IBooleanParameter m_signalAtFullZoom;
        /// <summary>
        /// Depth of the zoom history and also the index of the next free slot in the two arrays
        /// below.
        /// </summary>
        private IIntParameter m_signalZoomNum;
        /// <summary>
        /// Entry k holds the start frequency that was in effect just before the (k+1)th zoom;
        /// m_signalZoomPrevStop holds the matching stop frequency.
        /// </summary>
        private IFrequencyParameterArray m_signalZoomPrevStart;
        private IFrequencyParameterArray m_signalZoomPrevStop;

        private string m_measNode;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Supplies the "EMIReceiver.*" message texts that are posted through msgService.
        /// </summary>
        private ISAResourceManager m_resources;
        private IMessageService msgService;

		#region Constructor
		/// <summary>
		/// Registers the base under the measurement's SCPI name plus a fixed suffix, so each
		/// measurement gets its own factory name.
		/// </summary>
		public SignalListStateFactory(IMeasurement theMeas)
			:base(theMeas.ScpiName+"SignalListStateFactory")
        {
            m_data = theMeas.DataDictionary;
            m_measNode = theMeas.ScpiName;
            // A plain cast, so passing any measurement that is not a FreqScanMeasurement throws
            // InvalidCastException here.
            m_freqScanMeas = (FreqScanMeasurement)theMeas;

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            msgService = InstrumentServiceProvider.GetService<IMessageService>();

            m_numSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            m_freqList = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            m_centFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_selectedSignal = m_data.SafeGet<IIntParameter>("Selected Signal");
            m_selectedFreqMatchMeters = m_data.SafeGet<IBooleanParameter>("Selected Freq Match Meters");
            m_coupleMetersToSignal = m_data.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Signal");
            m_startFreq = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
            m_stopFreq = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");

            m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            m_scaleType = (ScaleTypeEnum)m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType).Value;

            m_startFreqMode = m_data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFreqMode = m_data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            m_markerZoomNum = m_data.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);

            //Perform sorting
            m_performSignalSorting = new ImmediateAction();
            // Each action follows the same three steps: create it, add it to the dictionary under
            // its key so other code can find it, then point its callback at a handler in this
            // class.
            m_data.Add(NameStrings.PerformSignalSorting, m_performSignalSorting);
            m_performSignalSorting.CallbackDelegate = new ImmediateActionDelegate(DoSort);


            //selected signal to meter
            m_metersToSignal = new ImmediateAction();
            m_data.Add(NameStrings.MetersToSignal, m_metersToSignal);
            m_metersToSignal.CallbackDelegate = new ImmediateActionDelegate(DoMetersToSignal);

            m_metersToList = new ImmediateAction();
            m_data.Add(NameStrings.MetersToList, m_metersToList);
            m_metersToList.CallbackDelegate = new ImmediateActionDelegate(DoMetersToList);
            // The path is built from the measurement's SCPI name; for a name of FSCan it becomes
            // :CALCulate:FSCan:SLISt:APPend:METer.
            SetScpiCommand(m_metersToList, ":CALCulate:" + m_measNode + ":SLISt:APPend:METer");

            m_snapToMeters = new ImmediateAction();
            m_data.Add(NameStrings.SnapToMeters, m_snapToMeters);
            m_snapToMeters.CallbackDelegate = new ImmediateActionDelegate(DoSnapToMeters);
            SetScpiCommand(m_snapToMeters, ":CALCulate:" + m_measNode + ":SLISt:SNAP:METer");

            m_selectedSignalZoom = new ImmediateAction();
            m_data.Add(NameStrings.SelectedSignalZoom, m_selectedSignalZoom);
            // This is the same text that DoSignalZoom posts when m_signalAtFullZoom is set.
            m_selectedSignalZoom.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.IInvalidInFullAnalyzer);
            m_selectedSignalZoom.CallbackDelegate = new ImmediateActionDelegate(DoSelectedSignalZoom);

            m_signalZoomOut = new ImmediateAction();
            m_data.Add(NameStrings.SignalZoomOut, m_signalZoomOut);
            m_signalZoomOut.CallbackDelegate = new ImmediateActionDelegate(DoSignalZoomOut);

            // Saved and recalled with the state, unlike the zoom count and zoom history below,
            // which use SaveRecallType.None.
            m_signalAtFullZoom = new BooleanParameter();
            m_signalAtFullZoom.Key = NameStrings.SignalAtFullZoom;
            m_signalAtFullZoom.DefaultValue = false;
            m_signalAtFullZoom.SaveRecallType = SaveRecallType.State;

            m_signalZoomNum = new IntParameter();
            m_signalZoomNum.Key = NameStrings.SignalZoomNum;
            // The chained assignment sets both the default and the current value to 0, so the zoom
            // history starts out empty.
            m_signalZoomNum.DefaultValue = m_signalZoomNum.Value = 0;
            // Caps the zoom depth; the value is also used directly as the index into the history
            // arrays.
            m_signalZoomNum.MaxValue = 5;
            m_signalZoomNum.SaveRecallType = SaveRecallType.None;

            m_signalZoomPrevStart = new FrequencyParameterArray();
            m_signalZoomPrevStart.Key = NameStrings.SignalZoomOutPrevStart;
            m_signalZoomPrevStart.SaveRecallType = SaveRecallType.None;
            m_signalZoomPrevStart.Size = FreqScanMeasurement.MAX_ZOOM_NUM;

            m_signalZoomPrevStop = new FrequencyParameterArray();
            m_signalZoomPrevStop.Key = NameStrings.SignalZoomOutPrevStop;
            m_signalZoomPrevStop.SaveRecallType = SaveRecallType.None;
            m_signalZoomPrevStop.Size = FreqScanMeasurement.MAX_ZOOM_NUM;	
		}
        #endregion

        /// <summary>
        /// Returns true when any one of the scan, final-measurement or remeasure stopped flags is
        /// false. The flags are fetched again on every call, so the answer reflects the current
        /// state.
        /// </summary>
        private bool IsScanOrFinalMeasRunning()
        {
            //check if Scan is running
            IBooleanParameter param_IsScanStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IBooleanParameter param_IsFMStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            IBooleanParameter param_IsRemeasStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);

            if (param_IsScanStopped.Value == false || param_IsFMStopped.Value == false || param_IsRemeasStopped.Value == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The empty-list check only posts an error; it does not return from this method, so the
        /// switch still runs on an empty list.
        /// </summary>
        private void MarkSignal(E7400BwccMarkSignal type)
        {
            CheckAndPromptSignalListIsEmptyMsg();

            switch (type)
            {
                case E7400BwccMarkSignal.All:
                    m_freqScanMeas.SignalListDataHandler.MarkAll();
                    break;

                case E7400BwccMarkSignal.Current:
                    ArrayList list = new ArrayList();
                    // The selected signal number counts from 1, so subtracting one gives the list
                    // index handed to MarkSelected.
                    list.Add(m_selectedSignal.Value - 1);       // mark & select selected signal
                    m_freqScanMeas.SignalListDataHandler.MarkSelected(m_selectedSignal.Value - 1);
                    break;

                case E7400BwccMarkSignal.Duplicate:
                    m_freqScanMeas.SignalListDataHandler.MarkDuplicates(0); //DuplicateRange = 0
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// An empty list posts an error and returns before the switch. Enum values with no case do
        /// nothing.
        /// </summary>
        private void ClearSignalMark(E7400BwccClearMark type)
        {
            if (m_numSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }

            switch (type)
            {
                case E7400BwccClearMark.All:
                    m_freqScanMeas.SignalListDataHandler.UnmarkAll();
                    break;

                case E7400BwccClearMark.Current:
                    ArrayList list = new ArrayList();
                    list.Add(m_selectedSignal.Value - 1);       // unmark selected signal

                    m_freqScanMeas.SignalListDataHandler.UnmarkSelected(); //new unmark that has gui updated in UI
                    break;
            }
        }

        /// <summary>
        /// Same empty-list guard as ClearSignalMark; values with no case reach default and do
        /// nothing.
        /// </summary>
        private void DeleteSignal(E7400BwccDeleteSignal type)
        {
            if (m_numSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }

            switch (type)
            {
                case E7400BwccDeleteSignal.All:
                    m_freqScanMeas.SignalListDataHandler.DeleteAll(true);   // need to update the UI
                    break;

                case E7400BwccDeleteSignal.Current:
                    m_freqScanMeas.SignalListDataHandler.DeleteSelected();
                    break;

                case E7400BwccDeleteSignal.Marked:
                    m_freqScanMeas.SignalListDataHandler.DeleteMarked();
                    break;

                case E7400BwccDeleteSignal.Unmarked:
                    m_freqScanMeas.SignalListDataHandler.DeleteUnmarked();
                    break;

                default:
                    break;
            }
        }
        
		#region IScpiConnection Members

		/// <summary>
		/// Add SCPI support
		/// </summary>
		/// <param name="tree">Scpi Tree to add to</param>
		public void ConnectScpi(ScpiTree tree)
		{
			UIAction action;
            ScpiCommand cmd;
			// One element, limited to 1 through 10000, is shared by the SET, REPLace and ZOOM
			// commands. Handlers still have to check the number against the actual signal count.
			IntDataElement intDataElement1 = new IntDataElement(1, (NumericConstraint)1, (NumericConstraint)10000);

			DecimalNumericParameter<int> indexParam1 = new DecimalNumericParameter<int>(intDataElement1);
			// This path is fixed to FSCan, while the constructor builds its paths from the
			// measurement's own SCPI name.
			ScpiNode scpi_SignalList = tree.FindNode(":CALCulate:FSCan:SLISt");
			
            ScpiNode scpi_CALCulate = tree.FindNode(":CALCulate");
            // The EMI and SLISt nodes are created here so that the MARK, CLEar and DELete commands
            // below have a parent path to attach to.
            scpi_CALCulate.AddChild("EMI");
            ScpiNode scpi_EMI = tree.FindNode(":CALCulate:EMI");
            scpi_EMI.AddChild("SLISt");
            ScpiNode scpi_EMISignalList = tree.FindNode(":CALCulate:EMI:SLISt");

            EnumDataElement markSignalEnum = new EnumDataElement(E7400BwccMarkSignal.All);
		    EnumParameter markSignalParam = new EnumParameter(markSignalEnum);
            // No query delegate is given, so MARK is registered only as a setting command.
            action = new CommandUIAction(new Delegate_MarkSignal(MarkSignal), null, new IScpiSetting[] { markSignalEnum });
		    cmd = new ScpiCommand(new ScpiParameter[] { markSignalParam }, action);
		    // Registered by full path from the root; the FSCan commands further down are attached
		    // as children of nodes they find instead.
		    tree.AddNodeToRoot(":CALCulate:EMI:SLISt:MARK", cmd, null);

            EnumDataElement clearSignalEnum = new EnumDataElement(E7400BwccClearMark.All);
            EnumParameter clearSignalParam = new EnumParameter(clearSignalEnum);
            action = new CommandUIAction(new Delegate_ClearSignalMark(ClearSignalMark), null, new IScpiSetting[] { clearSignalEnum });
            cmd = new ScpiCommand(new ScpiParameter[] { clearSignalParam }, action);
            tree.AddNodeToRoot(":CALCulate:EMI:SLISt:CLEar", cmd, null);

            EnumDataElement deleteSignalEnum = new EnumDataElement(E7400BwccDeleteSignal.All);
            EnumParameter deleteSignalParam = new EnumParameter(deleteSignalEnum);
            action = new CommandUIAction(new Delegate_DeleteSignal(DeleteSignal), null, new IScpiSetting[] { deleteSignalEnum });
            cmd = new ScpiCommand(new ScpiParameter[] { deleteSignalParam }, action);
            tree.AddNodeToRoot(":CALCulate:EMI:SLISt:DELete", cmd, null);

            action = new CommandUIAction(new Delegate_SelectedSignal(DoSelectedSignalToMeters), null, new IScpiSetting[] { intDataElement1 });
			cmd = new ScpiCommand(new ScpiParameter[] {indexParam1}, action);
			// The SET node is created without a command and then looked up, so the resulting
			// command is :CALCulate:FSCan:SLISt:SET:METer with a signal number.
			scpi_SignalList.AddChild("SET");
		    ScpiNode scpi_FSCan_SignalList_SET = tree.FindNode(":CALCulate:FSCan:SLISt:SET");
			scpi_FSCan_SignalList_SET.AddChild("METer", cmd, null);

            action = new CommandUIAction(new Delegate_SelectedSignal(DoMetersToSignal), null, new IScpiSetting[] { intDataElement1 });
            cmd = new ScpiCommand(new ScpiParameter[] { indexParam1 }, action);
            scpi_SignalList.AddChild("REPLace");
            ScpiNode scpi_FSCan_SignalList_REPLace = tree.FindNode(":CALCulate:FSCan:SLISt:REPLace");
            scpi_FSCan_SignalList_REPLace.AddChild("METer", cmd, null);

            // ZOOM carries its own command with a signal number, and the parameterless OUT child
            // below is added beneath it as :CALCulate:FSCan:SLISt:ZOOM:OUT.
            action = new CommandUIAction(new Delegate_SelectedSignal(DoSignalZoom), null, new IScpiSetting[] { intDataElement1 });
            cmd = new ScpiCommand(new ScpiParameter[] { indexParam1 }, action);
            scpi_SignalList.AddChild("ZOOM", cmd, null);

            action = new CommandUIAction(new Delegate_SignalZoomOut(DoSignalZoomOut), null, new IScpiSetting[0]);
            cmd = new ScpiCommand(new ScpiParameter[0], action);
            ScpiNode scpi_signalListZoom = scpi_SignalList.FindChild("ZOOM");
            scpi_signalListZoom.AddChild("OUT", cmd, null);
        }

		#endregion

        // Called by GUI button to Sort ascendingly
        public void DoSort()
        {
            // An empty list returns silently, with no error message, unlike most other handlers
            // here.
            if (m_numSignals.Value == 0)
                return;

            // Sorting only runs when this measurement is active or when the application's current
            // measurement is the monitor spectrum measurement; otherwise the call does nothing.
            if ( m_freqScanMeas.IsActive || m_freqScanMeas.ParentApplication.CurrentMeasurement.GetType() == typeof(BriroDor.Measurements.IFMonitorSpectrum.MonitorSpectrumMeasurement) )
            {
                // Hnadles stat update internally
                m_freqScanMeas.SignalListDataHandler.PerformSortingNotSelect();
            }

        }

        /// <summary>
        /// Checks run in a fixed order: running measurements first, then the signal number against
        /// the count, then the empty list. With an empty list, any number of 1 or more already
        /// fails the count check, so the empty-list message is reached only for numbers below 1.
        /// </summary>
        private void DoSelectedSignalToMeters(int signalNum)
        {
            // M1645020175: Cannot perform SignalToMeter when (Scan, Final(normal/fast) or remeasure is running)
            if (IsScanOrFinalMeasRunning())
            {
                msgService.PostErrorMsg(unchecked((ScpiStatusNumber)StatusDefs.StatusNumSettingsConflict), m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }

            if (signalNum > m_numSignals.Value)
            {
                PromptSignalNotInListMsg();
                return;
            }

            if (m_numSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }

            // Example: with signalNum 3 and a list of 100, 200 and 300 MHz, index 2 is read and
            // the center becomes 300 MHz.
            m_centFreq.Value = m_freqList.Value[signalNum -1];    // Set center frequency with the selected signal
            // Records that the meters now sit exactly on a list frequency.
            m_selectedFreqMatchMeters.Value = true;

            if (m_coupleMetersToSignal.Value == true)
                m_selectedSignal.Value = signalNum; // Selected in the signal list
        }

        /// <summary>
        /// The parameterless overload is the immediate-action callback and uses the current
        /// selection; the int overload below serves the SCPI REPLace:METer command.
        /// </summary>
        private void DoMetersToSignal()
        {
            m_freqScanMeas.SignalListDataHandler.DoMetersToSignal(m_selectedSignal.Value);
        }

        private void DoMetersToSignal(int selected)
        {
            m_freqScanMeas.SignalListDataHandler.DoMetersToSignal(selected);
        }

        /// <summary>
        /// Callback for the MetersToList action and for the APPend:METer SCPI command set in the
        /// constructor.
        /// </summary>
        public void DoMetersToList()
        {
            m_freqScanMeas.SignalListDataHandler.DoMetersToList();
        }

        public void DoMetersToList(double freq)
        {
            m_freqScanMeas.SignalListDataHandler.DoMetersToList(freq, false);
        }

        /// <summary>
        /// Moves the center frequency to the list entry nearest to it and selects that entry. The
        /// walk treats the list as ascending in frequency: it remembers the last positive distance
        /// and, at the first entry above the center or at the last entry, picks the nearer of that
        /// entry and the one before it. Example: list 100, 200, 300 MHz and center 240 MHz:
        /// distances 140 and 40 are saved, then -60 is farther than 40, so signal 2 at 200 MHz is
        /// chosen.
        /// </summary>
        public void DoSnapToMeters()
        {
            if (m_numSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }

            // With a single signal the method returns here without changing the center, the
            // selection or m_selectedFreqMatchMeters.
            if (m_numSignals.Value == 1) return;

            double saveDelta = 0;
            double delta;
            for (int i = 0; i < m_numSignals.Value; i++)
            {
                delta = m_centFreq.Value - m_freqList.Value[i];

                if (delta == 0)
                {
                    m_selectedSignal.Value = i + 1;
                    m_centFreq.Value = m_freqList.Value[i];
                    break;
                }
                else if (delta > 0 && i != m_numSignals.Value - 1)
                {
                    saveDelta = delta;
                }
                else if (i == 0 && delta < 0) //first one
                {
                    m_selectedSignal.Value = 1;
                    m_centFreq.Value = m_freqList.Value[0];
                    break;
                }
                else
                {
                    // Also reached at the last entry when the center lies above it. Example:
                    // center 350 MHz with the list above gives 50 against a saved 150, so signal 3
                    // is chosen.
                    if (Math.Abs(delta) < Math.Abs(saveDelta)) //last one
                    {
                        m_selectedSignal.Value = i + 1;
                        m_centFreq.Value = m_freqList.Value[i];
                    }
                    else
                    {
                        m_selectedSignal.Value = i;
                        m_centFreq.Value = m_freqList.Value[i - 1];
                    }
                    break;
                }
            }
            // Set after the loop whenever it ran, because every branch either ends on a list entry
            // or has already moved the center onto one.
            m_selectedFreqMatchMeters.Value = true;

        }

        public void DoSelectedSignalZoom()
        {
            // Zooms on whatever signal is currently selected, through the same checks as the SCPI
            // ZOOM command.
            DoSignalZoom(m_selectedSignal.Value);
        }

        public void DoSignalZoom(int selectedSignal)
        {
            // Callers pass a 1-based signal number, which is converted to a 0-based list index
            // here. The list is checked for being empty and for the index being in range.
            int targetSignal = selectedSignal - 1; //selectedSignal = 1 ~ m_numSignals => targetSignal = 0 ~ (m_numSignals -1)

            double newStartFreq,newStopFreq,halfRange;

            if (m_numSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }

            if (targetSignal < 0 || targetSignal >= m_numSignals.Value)
            {
                PromptSignalNotInListMsg();
                return;
            }

            // Checked only after the empty-list and range checks, so those errors take priority.
            if (m_signalAtFullZoom.Value == true)
            {
                msgService.PostErrorMsg(unchecked((ScpiStatusNumber)StatusDefs.StatusNumExecuteError), ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.IInvalidInFullAnalyzer));
                return;
            }

            //check signal in view range
            if(m_freqList.Value[targetSignal] < m_startFreq.Value || m_freqList.Value[targetSignal] >m_stopFreq.Value)
            {
                // The signal is outside the current span, so the view returns to full range and
                // both zoom counters are cleared, which also restarts the zoom history. The
                // position is then checked again after these writes, and if the signal is still
                // outside start and stop the zoom is refused.
                m_startFreqMode.Value = true;
                m_stopFreqMode.Value = true;
                m_markerZoomNum.Value = 0;
                m_signalZoomNum.Value = 0;

                //check again
                if (m_freqList.Value[targetSignal] < m_startFreq.Value || m_freqList.Value[targetSignal] > m_stopFreq.Value)
                {
                    msgService.PostErrorMsg(unchecked((ScpiStatusNumber)StatusDefs.StatusNumExecuteError), m_resources.GetMessage("EMIReceiver.SignalZoomOutOfDisplay"));
                    return;
                }
            }

            //adjust freq range outside trace's range
            if (m_startFreq.Value < m_traceX.Value[0])
                m_startFreq.Value = m_traceX.Value[0];
            // Start and stop are clamped to the first and last trace x values before the new span
            // is computed from them.
            if (m_stopFreq.Value > m_traceX.Value[m_traceX.Value.Length-1])
                m_stopFreq.Value = m_traceX.Value[m_traceX.Value.Length-1];

            // Calculate the new start/stop
            halfRange = 0.1*(m_stopFreq.Value - m_startFreq.Value)/2.0;
            // The new span is one tenth of the current one, centred on the signal. Example: start
            // 30 MHz and stop 1030 MHz give halfRange 50 MHz, so a signal at 500 MHz yields 450 to
            // 550 MHz.
            newStartFreq = m_freqList.Value[targetSignal] - halfRange;
            newStopFreq = m_freqList.Value[targetSignal] + halfRange;

            //adjust for invalid range
            if(newStartFreq < m_startFreq.Value)
            {
                // The window is shifted rather than shrunk, so its width stays at 2 * halfRange.
                // Example: a signal at 60 MHz gives 10 to 110 MHz, which becomes 30 to 130 MHz.
                newStartFreq = m_startFreq.Value;
                newStopFreq = m_startFreq.Value + 2 * halfRange;
            }

            if (newStopFreq > m_stopFreq.Value)
            {
                // Same shift against the upper edge; if both edges apply, the stop edge is applied
                // last and wins.
                newStopFreq = m_stopFreq.Value;
                newStartFreq = m_stopFreq.Value - 2 * halfRange;
            }

            //save for ZoomOut and increment signalZoomNum
            if (newStartFreq != m_startFreq.Value || newStopFreq != m_stopFreq.Value)
            {
                // The current span is saved at the index equal to the current depth before that
                // depth is incremented, so each pop can restore the span from one level up.
                m_signalZoomPrevStart[m_signalZoomNum.Value].Value = m_startFreq.Value;
                m_signalZoomPrevStop[m_signalZoomNum.Value].Value = m_stopFreq.Value;
                m_signalZoomNum.Value++;
            }

            // Update the data dictionary with the new settings
            m_startFreq.Value = newStartFreq; 
            // Start and stop are written last, after the history entry already holds the old
            // values.
            m_stopFreq.Value = newStopFreq;		
        }

        /// <summary>
        /// Pops one zoom level; a depth of 0 means there is nothing to undo, so the method returns
        /// quietly.
        /// </summary>
        private void DoSignalZoomOut()
        {
            if (m_signalZoomNum.Value == 0)
                return;

            m_signalZoomNum.Value--;

            // Level 0 is restored through the full-range modes, so entry 0 of the history arrays
            // is never read back. Example: after two zooms, the first zoom out restores entry 1,
            // the span after the first zoom, and the second returns to full range.
            if (m_signalZoomNum.Value == 0)
            {
                //reset to full range
                m_startFreqMode.Value = true;
                m_stopFreqMode.Value = true;
            }
            else
            {
                m_startFreq.Value = m_signalZoomPrevStart[m_signalZoomNum.Value].Value;
                m_stopFreq.Value = m_signalZoomPrevStop[m_signalZoomNum.Value].Value; 
            }
        }

        /// <summary>
        /// Passes straight through to the handler, without the empty-list and active-measurement
        /// checks that DoSort makes.
        /// </summary>
        public void PerformSortingNotSelect()
        {
            m_freqScanMeas.SignalListDataHandler.PerformSortingNotSelect();
        }

        /// <summary>
        /// The return only ends this helper; callers keep running after the message is posted.
        /// </summary>
        private void CheckAndPromptSignalListIsEmptyMsg()
        {
            if (m_numSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
        }

        /// <summary>
        /// Posts an execute error carrying the "signal list empty" resource text.
        /// </summary>
        private void PromptSignalListIsEmptyMsg()
        {
            msgService.PostErrorMsg(unchecked((ScpiStatusNumber)StatusDefs.StatusNumExecuteError), m_resources.GetMessage("EMIReceiver.SignalListEmpty"));
        }

        /// <summary>
        /// Posts an execute error when a signal number is outside the list.
        /// </summary>
        private void PromptSignalNotInListMsg()
        {
            msgService.PostErrorMsg(unchecked((ScpiStatusNumber)StatusDefs.StatusNumExecuteError), m_resources.GetMessage("EMIReceiver.SignalSelectedNotInList"));
        }

        // Delegates
        public delegate void ImmediateActionDelegate();
        /// <summary>
        /// Delegate for the SCPI commands that take a signal number: SET:METer, REPLace:METer and
        /// ZOOM.
        /// </summary>
        delegate void Delegate_SelectedSignal(int signalNum);
        /// <summary>
        /// Parameterless delegate for the ZOOM:OUT command.
        /// </summary>
        delegate void Delegate_SignalZoomOut();

        }

    }
