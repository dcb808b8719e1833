/*
 * Keeps an instrument's signal list as two parallel sets of per-row list parameters fetched from
 * the data dictionary. The storage set (the "unsorted" lists) is written first by every add,
 * delete and edit, and CopyUnsortedToSortedList then fills the display lists from it. Rows are
 * appended at the stored count, or overwritten at the 1-based selected row, from meter readings.
 * PerformSortingNotSelect then either only copies, or sorts by building a SignalListRecord array,
 * sorting it and writing it back over the storage lists, so afterward both sets hold rows in the
 * same order and edits by row index can touch both. The selection is 1-based with 0 meaning none,
 * event handlers keep it, its range and the per-row select flags in step, and the APD column lists
 * are fetched and touched only when the platform database reports them available.
 */
using Agilent.SAPhysics.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Plugin;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Stores, displays and saves signals. Responsible for display and data management of signal related parameters.
    /// </summary>
    public class SignalListDataHandler
    {
        /// <summary>
        /// Number of display select flags SubscribeEvents hooks, one handler per row, so the
        /// display select array must hold at least this many elements.
        /// </summary>
        public const int MAX_ROW = 2000;

        /// <summary>
        /// Dictionary every list and setting is fetched from by string key; the handler holds the
        /// fetched parameter objects and writes their values in place.
        /// </summary>
        protected IDataDictionary m_data;
        /// <summary>
        /// Application whose SavePowerOnPersistents is called after most changes to the list.
        /// </summary>
        protected ApplicationBase m_app;
        /// <summary>
        /// Correction handler, used only by AddMacfToList to compute the composite correction
        /// stored with a new row.
        /// </summary>
        protected IAmpcorHandler m_ampcorHandler;
        protected ISAResourceManagerFactory m_factory;
        /// <summary>
        /// Resource set named "EMIReceiver" that supplies the localized text the Prompt methods
        /// post through the message service.
        /// </summary>
        protected ISAResourceManager m_resources;
        protected IMessageService m_msgService;
        /// <summary>
        /// Read once in the constructor from the platform database. When false, the APD list fields
        /// are never fetched and stay null, so every APD access below sits behind this flag.
        /// </summary>
        protected bool m_apdLicense;

        // For Meters To Signal
        protected IMacEngine _macMeas;


        // Parameters used internally
        protected IIntParameter m_selectedSignal;
        /// <summary>
        /// Current Y axis unit plus the last antenna and last non-antenna units seen.
        /// OnYAxisUnit_ValueChanged maintains the last two, and each row's detector amplitude unit
        /// is taken from one of them according to that row's use-antenna-unit flag.
        /// </summary>
        protected IAmplitudeUnitParameter m_yAxisUnit, m_lastAntennaYAxisUnit, m_lastNonAntennaYAxisUnit;
        protected IEnumParameterArray m_signalListDetType;
        /// <summary>
        /// Current power and on/off state of the three meters; new rows take their amplitude from
        /// the first meter whose state is on.
        /// </summary>
        protected IAmplitudeParameterArray m_metersCurrPower;
        protected IBooleanParameterArray m_metersState;
        /// <summary>
        /// Sort key, the detector used for amplitude and delta sorts, and ascending or descending
        /// order, read fresh each time a sort runs.
        /// </summary>
        protected IEnumParameter m_sortSignals, m_sortByDetectorAmptd, m_sortByDetectorDelta, m_sortOrder;

        //For Unsorted Signal List
        protected IIntParameter m_numberOfUnsortedSignals;
        /// <summary>
        /// Storage lists, one element per row. Rows 0 to the stored count minus one are live, and
        /// freed rows hold the empty defaults set by the delete paths. After each sort these lists
        /// are rewritten in sorted order, so they share the display order.
        /// </summary>
        protected SAListParameter<double> m_unsortedSignalIndexList;
        /// <summary>
        /// Per-row select flags held as a parameter array, so each element is read and written
        /// through its own Value rather than by list index.
        /// </summary>
        protected IBooleanParameterArray m_unsortedSelectList;
        protected SAListParameter<int> m_unsortedTraceList;
        protected SAListParameter<int> m_unsortedSameFreqIndexList;
        /// <summary>
        /// Amplitude and delta columns for the three detector slots; NaN marks an empty cell.
        /// </summary>
        protected SAListParameter<double> m_unsortedDet1AmptdList, m_unsortedDet2AmptdList, m_unsortedDet3AmptdList,
                                          m_unsortedDet1DeltaList, m_unsortedDet2DeltaList, m_unsortedDet3DeltaList;
        protected SAListParameter<string> m_unsortedDet1LISN, m_unsortedDet2LISN, m_unsortedDet3LISN;
        protected SAListParameter<bool> m_unsortedDetAmptdUseAntUnitList;
        protected SAListParameter<double> m_unsortedCompositeAmpcorList;
        protected SAListParameter<double> m_unsortedRbwList, m_unsortedRbwxList;
        protected IEnumParameter m_emcStandard, m_rbwFiltBw;
        /// <summary>
        /// Per-row RBW type, derived from the EMC standard and the RBW filter setting when a row is
        /// added.
        /// </summary>
        protected SAListParameter<SignalListEMCStd> m_unsortedRbwTypeList;
        /// <summary>
        /// Time stamps packed as decimal digits: date as year*10000+month*100+day and time as
        /// hours*10000+minutes*100+seconds, so 14:05:09 becomes 140509.
        /// </summary>
        protected SAListParameter<int> m_unsortedSignalListDate;
        protected SAListParameter<double> m_unsortedSignalListTime;
        protected SAListParameter<string> m_unsortedSignalListComment;
        protected SAListParameter<bool> m_unsortedMarkList;
        /// <summary>
        /// Frequency and amplitude per row; a NaN frequency marks a row that
        /// UpdateSignalListFirstTime removes.
        /// </summary>
        protected SAListParameter<double> m_unsortedFreqList, m_unsortedAmptdList;
        protected SAListParameter<bool> m_unsortedSignalOnTrace;

        //For Sorted Signal List
        protected IIntParameter m_numberOfSignals;
        /// <summary>
        /// Display lists mirroring each storage list. CopyUnsortedToSortedList overwrites their
        /// first rows and then sets the display count, which is the count most methods loop over.
        /// </summary>
        protected SAListParameter<double> m_signalIndexList;
        protected IBooleanParameterArray m_selectList;
        protected SAListParameter<int> m_traceList;
        protected SAListParameter<int> m_sameFreqIndexList;
        protected SAListParameter<double> m_det1AmptdList, m_det2AmptdList, m_det3AmptdList,
                                          m_det1DeltaList, m_det2DeltaList, m_det3DeltaList;
        protected SAListParameter<string> m_Det1LISN, m_Det2LISN, m_Det3LISN;
        protected SAListParameter<bool> m_detAmptdUseAntUnitList;
        protected SAListParameter<double> m_compositeAmpcorList;
        protected SAListParameter<double> m_rbwList, m_rbwxList;
        protected SAListParameter<SignalListEMCStd> m_rbwTypeList;
        protected SAListParameter<int> m_signalListDate;
        protected SAListParameter<double> m_signalListTime;
        protected SAListParameter<string> m_signalListComment;
        protected SAListParameter<bool> m_markList;
        protected SAListParameter<double> m_freqList, m_amptdList;
        protected SAListParameter<bool> m_signalOnTrace;


        // APD
        protected SAListParameter<bool> m_apdSignalListMark;
        protected SAListParameter<int> m_apdSignalListTrace;
        protected SAListParameter<double> m_apdSignalListDistLevel,
                                          m_apdSignalListProbability;
        protected SAListParameter<APDMethod> m_apdSignalListAPDMethod;
        protected SAListParameter<double> m_apdSignalListDistLevelDelta,
                                          m_apdSignalListProbabilityDelta;

        protected SAListParameter<int> m_apdSignalListDate;
        protected SAListParameter<double> m_apdSignalListTime;
        protected SAListParameter<string> m_apdSignalListComment;
        protected SAListParameter<bool> m_apdSignalListOnLimitLine;
        protected SAListParameter<double> m_apdSignalListRbw;


        // For Unsorted Signal List

        protected SAListParameter<bool> m_apdSignalListUnsortedMark;
        protected SAListParameter<int> m_apdSignalListUnsortedTrace;
        protected SAListParameter<double> m_apdSignalListUnsortedDistLevel,
                                          m_apdSignalListUnsortedProbability;
        protected SAListParameter<APDMethod> m_apdSignalListUnsortedAPDMethod;
        protected SAListParameter<double> m_apdSignalListUnsortedDistLevelDelta,
                                          m_apdSignalListUnsortedProbabilityDelta;

        protected SAListParameter<int> m_apdSignalListUnsortedDate;
        protected SAListParameter<double> m_apdSignalListUnsortedTime;
        protected SAListParameter<string> m_apdSignalListUnsortedComment;
        protected SAListParameter<bool> m_apdSignalListUnsortedOnLimitLine;
        protected SAListParameter<double> m_apdSignalListUnsortedRbw;


        /// <summary>
        /// Shared dictionary lock, held while coupling the center frequency and while changing the
        /// selection range.
        /// </summary>
        private object m_stateLock = DataObject.SyncRoot;

        /// <summary>
        /// Scratch array of whole rows. UpdateFreqAmpRecord builds it from the storage lists, it is
        /// sorted, and CopySignalListRecordToUnsorted writes it back; every rebuild replaces it.
        /// </summary>
        protected SignalListRecord[] m_signalListRecord;
        /// <summary>
        /// Switch that makes selecting a row set the center frequency, and the flag that reports
        /// the center frequency was taken from the selected row.
        /// </summary>
        protected IBooleanParameter m_selectedFreqMatchMeters, m_coupleMetersToSignal;
        protected IBooleanParameter _perMHzState;

        /// <summary>
        /// Fetches the services and the resource set, reads the APD flag, and then fetches all list
        /// parameters. CreateDataObjects must come after the flag is read, because it fetches the
        /// APD lists only when the flag is set.
        /// </summary>
        public SignalListDataHandler(IDataDictionary data, ApplicationBase app, IAmpcorHandler ampcorHandler, IMacEngine macMeas)
        {
            m_data = data;
            m_app = app;
            m_ampcorHandler = ampcorHandler;
            _macMeas = macMeas;
            m_factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = m_factory.GetResourceManager("EMIReceiver");
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // The APD flag comes from the "ApdAvailable" entry of the platform database hashtable
            // stored in the dictionary.
            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
            m_apdLicense = platformDatabase.SafeGet<bool>("ApdAvailable");
            CreateDataObjects();
        }


        /// <summary>
        /// Call once after construction. The display frequency list and the Y axis unit share one
        /// handler, so writes to either re-check unit conversion. That handler is also run once
        /// directly, to set the last-unit values and the row units before any change arrives.
        /// </summary>
        public void SubscribeEvents(EventConnectionManager eventManager)
        {
            eventManager.Add(m_freqList, OnYAxisUnit_ValueChanged);
            eventManager.Add(m_yAxisUnit, OnYAxisUnit_ValueChanged);
            OnYAxisUnit_ValueChanged(this, null);

            // The count and selection handlers keep the selection range and the per-row select
            // flags consistent.
            eventManager.Add(m_numberOfSignals, OnNumberOfSignals_ValueChanged);
            eventManager.Add(m_selectedSignal, OnSelectedSignal_ValueChanged);
            eventManager.Add(m_signalListComment, OnSignalListComment_ValueChanged);
            // The APD comment list is fetched only under the same flag, so it is subscribed only
            // then.
            if (m_apdLicense)
            {
                eventManager.Add(m_apdSignalListComment, OnApdSignalListComment_ValueChanged);
            }

            // Adds one subscription per display select flag, MAX_ROW in all, each routed to
            // OnSignalListSelect_ValueChanged, which finds the row from the sender.
            for (int index = 0; index < MAX_ROW; index++)
            {
                eventManager.Add(m_selectList[index], OnSignalListSelect_ValueChanged);
            }
        }

        /// <summary>
        /// Copies the edited APD comment of the selected display row into the storage row with the
        /// same index, then persists. The shared row order makes the same index valid, and a
        /// selection of 0 means no row, so nothing is copied.
        /// </summary>
        private void OnApdSignalListComment_ValueChanged(object sender, EventArgs e)
        {
            if (m_selectedSignal.Value == 0)
            {
                return;
            }
            m_apdSignalListUnsortedComment.Value[m_selectedSignal.Value - 1] = m_apdSignalListComment.Value[m_selectedSignal.Value - 1];
            m_app.SavePowerOnPersistents();
        }

        /// <summary>
        /// Copies the comment typed into the selected display row to the storage row with the same
        /// index and persists it. Without this, the next copy from storage to display would
        /// overwrite the edit with the old stored text.
        /// </summary>
        private void OnSignalListComment_ValueChanged(object sender, EventArgs e)
        {
            if (m_selectedSignal.Value == 0)
            {
                return;
            }
            m_unsortedSignalListComment.Value[m_selectedSignal.Value - 1] = m_signalListComment.Value[m_selectedSignal.Value - 1];
            m_app.SavePowerOnPersistents(); 
        }

        /// <summary>
        /// Looks up every parameter by its dictionary key. The key strings are used exactly as
        /// written, including case and spacing, so they must match the names the dictionary holds.
        /// The storage frequency list is the one under "Signal List Frequency", and the display one
        /// is under "Signal List NFrequency".
        /// </summary>
        private void CreateDataObjects()
        {
            m_selectedSignal = m_data.SafeGet<IIntParameter>("Selected Signal");
            m_yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_lastAntennaYAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Last Antenna Y Axis Unit");
            m_lastNonAntennaYAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Last Non-Antenna Y Axis Unit");
            m_signalListDetType = m_data.SafeGet<IEnumParameterArray>("Signal List Det Type");
            m_metersCurrPower = m_data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
            m_metersState = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            m_emcStandard = m_data.SafeGet<IEnumParameter>(Names.EmcStandard);
            m_rbwFiltBw = m_data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState");
            m_sortSignals = m_data.SafeGet<IEnumParameter>("Sort Signals");
            m_sortByDetectorAmptd = m_data.SafeGet<IEnumParameter>("Sort By Detector Amptd");
            m_sortByDetectorDelta = m_data.SafeGet<IEnumParameter>("Sort By Detector Delta");
            m_sortOrder = m_data.SafeGet<IEnumParameter>("Sort Order");

            m_numberOfUnsortedSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Unsorted Signals");
            m_unsortedSignalIndexList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Signal Index");
            m_unsortedSelectList = m_data.SafeGet<IBooleanParameterArray>("Signal List Unsorted Select");
            m_unsortedTraceList = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Trace");
            m_unsortedSameFreqIndexList = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Same Freq Index");
            m_unsortedDet1AmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Det1 Amptd");
            m_unsortedDet2AmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Det2 Amptd");
            m_unsortedDet3AmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Det3 Amptd");
            m_unsortedDet1DeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Det1 Delta");
            m_unsortedDet2DeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Det2 Delta");
            m_unsortedDet3DeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Det3 Delta");
            m_unsortedDet1LISN = m_data.SafeGet<SAListParameter<string>>("Signal List Unsorted Det1 LISN");
            m_unsortedDet2LISN = m_data.SafeGet<SAListParameter<string>>("Signal List Unsorted Det2 LISN");
            m_unsortedDet3LISN = m_data.SafeGet<SAListParameter<string>>("Signal List Unsorted Det3 LISN");
            m_unsortedDetAmptdUseAntUnitList = m_data.SafeGet<SAListParameter<bool>>("Signal List Unsorted Det Amptd Use Antenna Unit");
            m_unsortedCompositeAmpcorList = m_data.SafeGet<SAListParameter<double>>("Signal List unsorted Composite Ampcor");
            m_unsortedRbwList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted RBW");
            m_unsortedRbwxList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted RBWX");
            m_unsortedRbwTypeList = m_data.SafeGet<SAListParameter<SignalListEMCStd>>("Signal List Unsorted RBW Type");
            m_unsortedSignalListDate = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Date");
            m_unsortedSignalListTime = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Time");
            m_unsortedSignalListComment = m_data.SafeGet<SAListParameter<string>>("Signal List Unsorted Comment");
            m_unsortedMarkList = m_data.SafeGet<SAListParameter<bool>>("Signal List Unsorted Mark");
            m_unsortedFreqList = m_data.SafeGet<SAListParameter<double>>("Signal List Frequency");
            m_unsortedAmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Unsorted Amptd");
            m_unsortedSignalOnTrace = m_data.SafeGet<SAListParameter<bool>>("Signal List Unsorted On Trace");

            m_numberOfSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            m_signalIndexList = m_data.SafeGet<SAListParameter<double>>("Signal List Signal Index");
            m_selectList = m_data.SafeGet<IBooleanParameterArray>("Signal List Select");
            m_traceList = m_data.SafeGet<SAListParameter<int>>("Signal List Trace");
            m_sameFreqIndexList = m_data.SafeGet<SAListParameter<int>>("Signal List Same Freq Index");
            m_det1AmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Det1 Amptd");
            m_det2AmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Det2 Amptd");
            m_det3AmptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Det3 Amptd");
            m_det1DeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Det1 Delta");
            m_det2DeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Det2 Delta");
            m_det3DeltaList = m_data.SafeGet<SAListParameter<double>>("Signal List Det3 Delta");
            m_detAmptdUseAntUnitList = m_data.SafeGet<SAListParameter<bool>>("Signal List Det Amptd Use Antenna Unit");
            m_compositeAmpcorList = m_data.SafeGet<SAListParameter<double>>("Signal List Composite Ampcor");
            m_Det1LISN = m_data.SafeGet<SAListParameter<string>>("Signal List Det1 LISN");
            m_Det2LISN = m_data.SafeGet<SAListParameter<string>>("Signal List Det2 LISN");
            m_Det3LISN = m_data.SafeGet<SAListParameter<string>>("Signal List Det3 LISN");
            m_rbwList = m_data.SafeGet<SAListParameter<double>>("Signal List RBW");
            m_rbwxList = m_data.SafeGet<SAListParameter<double>>("Signal List RBWX");
            m_rbwTypeList = m_data.SafeGet<SAListParameter<SignalListEMCStd>>("Signal List RBW Type");
            m_signalListDate = m_data.SafeGet<SAListParameter<int>>("Signal List Date");
            m_signalListTime = m_data.SafeGet<SAListParameter<double>>("Signal List Time");
            m_signalListComment = m_data.SafeGet<SAListParameter<string>>("Signal List Comment");
            m_markList = m_data.SafeGet<SAListParameter<bool>>("Signal List Mark");
            m_freqList = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            m_amptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Amptd");
            m_signalOnTrace = m_data.SafeGet<SAListParameter<bool>>("Signal List On Trace");

            // APD lists are fetched only when available; otherwise their fields stay null.
            if (m_apdLicense)
            {
                m_apdSignalListMark         = m_data.SafeGet<SAListParameter<bool>>("APD Signal List Mark");
                m_apdSignalListTrace        = m_data.SafeGet<SAListParameter<int>>("APD Signal List Trace");
                m_apdSignalListDistLevel    = m_data.SafeGet<SAListParameter<double>>("APD Signal List Dist Level");
                m_apdSignalListProbability  = m_data.SafeGet<SAListParameter<double>>("APD Signal List Probability");
                m_apdSignalListAPDMethod    = m_data.SafeGet<SAListParameter<APDMethod>>("APD Signal List Apd Method");

                m_apdSignalListDistLevelDelta   = m_data.SafeGet<SAListParameter<double>>("APD Signal List Dist Level Delta");
                m_apdSignalListProbabilityDelta = m_data.SafeGet<SAListParameter<double>>("APD Signal List  Probability Delta");

                m_apdSignalListDate                 = m_data.SafeGet<SAListParameter<int>>("APD Signal List Date");
                m_apdSignalListTime                 = m_data.SafeGet<SAListParameter<double>>("APD Signal List Time");
                m_apdSignalListComment              = m_data.SafeGet<SAListParameter<string>>("APD Signal List Comment");
                m_apdSignalListOnLimitLine          = m_data.SafeGet<SAListParameter<bool>>("APD Signal List On Limit Line");
                m_apdSignalListRbw                  = m_data.SafeGet<SAListParameter<double>>("APD Signal List Rbw");

                m_apdSignalListUnsortedMark          = m_data.SafeGet<SAListParameter<bool>>("APD Signal List Unsorted Mark");
                m_apdSignalListUnsortedTrace         = m_data.SafeGet<SAListParameter<int>>("APD Signal List Unsorted Trace");
                m_apdSignalListUnsortedDistLevel     = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Dist Level");
                m_apdSignalListUnsortedProbability   = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Probability");
                m_apdSignalListUnsortedAPDMethod     = m_data.SafeGet<SAListParameter<APDMethod>>("APD Signal List Unsorted Apd Method");

                m_apdSignalListUnsortedDistLevelDelta    = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Dist Level Delta");
                m_apdSignalListUnsortedProbabilityDelta  = m_data.SafeGet<SAListParameter<double>>("APD Signal List  Unsorted Probability Delta");
                m_apdSignalListUnsortedDate              = m_data.SafeGet<SAListParameter<int>>("APD Signal List Unsorted Date");
                m_apdSignalListUnsortedTime              = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Time");
                m_apdSignalListUnsortedComment           = m_data.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment");
                m_apdSignalListUnsortedOnLimitLine       = m_data.SafeGet<SAListParameter<bool>>("APD Signal List Unsorted On Limit Line");
                m_apdSignalListUnsortedRbw               = m_data.SafeGet<SAListParameter<double>>("APD Signal List Unsorted Rbw");
            }

            m_selectedFreqMatchMeters = m_data.SafeGet<IBooleanParameter>("Selected Freq Match Meters");
            m_coupleMetersToSignal = m_data.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Signal");
            // Initial scratch array sized to the stored row count; UpdateFreqAmpRecord replaces it
            // before each use.
            m_signalListRecord = new SignalListRecord[m_numberOfUnsortedSignals.Value];
        }

        /// <summary>
        /// Marks the selected row by converting the 1-based selection to a 0-based index. With no
        /// selection (0) the index becomes -1, which ToggleMark reads as every row.
        /// </summary>
        public void MarkSelected()
        {
            ToggleMark(m_selectedSignal.Value - 1, true);
        }
        /// <summary>
        /// Same as above, using a caller-supplied 1-based row number.
        /// </summary>
        public void MarkSelected(int selectedSignal)
        {
            ToggleMark(selectedSignal - 1, true);
        }
        public void UnmarkSelected()
        {
            ToggleMark(m_selectedSignal.Value - 1, false);
        }
        public void UnmarkSelected(int selectedSignal)
        {
            ToggleMark(selectedSignal - 1, false);
        }
        /// <summary>
        /// Marks rows that repeat another row's RBW and rounded frequency. Records are rebuilt from
        /// storage and sorted by RBW, and each record is then compared only with the one before it,
        /// so a group is a run of adjacent matches. A coverage of 0 marks every row of every group.
        /// A coverage of -1 leaves the row with the highest detector 1 amplitude in each group
        /// unmarked, and any other value leaves the lowest unmarked. The result is re-sorted by the
        /// user's settings and persisted only if a mark was written.
        /// </summary>
        public void MarkDuplicates(int coverage)
        {
            if (m_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            UpdateFreqAmpRecord();
            SortObjects(new CompareClass(CompareField.RBW), true);

            // State of the previous record: its frequency, its RBW, that RBW snapped to a power of
            // ten, and its frequency divided by the snapped RBW and truncated.
            double frequency = 0, rbw = 0, roundedRbw = 0, roundedFreq = 0;
            int count = 0, duplicates = 0;
            // dupList holds the record index of every duplicate, and amptdList holds at the same
            // position the group number it belongs to. dupMarkList collects the one index per
            // group that stays unmarked.
            ArrayList dupList = new ArrayList();
            ArrayList amptdList = new ArrayList();
            ArrayList dupMarkList = new ArrayList();
            // True while no run is open, so the first match of a run also adds the previous record
            // and opens a new group.
            bool resetFlag = true;
            int dupGroup = 0;
            bool isDup;
            foreach (SignalListRecord rec in m_signalListRecord)
            {
                if (count == 0)
                {
                    frequency = rec.Frequency;
                    rbw = rec.RBW;
                    roundedRbw = GetRoundedRbw(rbw);
                    roundedFreq = GetRoundedFreq(frequency, roundedRbw);
                }
                else
                {
                    // A match needs an exactly equal RBW and the same truncated quotient, using
                    // the previous record's snapped RBW. For example, RBW 9000 Hz snaps to 10000,
                    // and frequencies 150004 and 150009 give 15.0004 and 15.0009, both truncated
                    // to 15, so they match.
                    if ((rbw == rec.RBW) && roundedFreq == GetRoundedFreq(rec.Frequency, roundedRbw))
                    {
                        if (resetFlag)
                        {
                            dupGroup++;
                            dupList.Add(count - 1);
                            amptdList.Add(dupGroup);
                        }

                        dupList.Add(count);
                        amptdList.Add(dupGroup);
                        resetFlag = false;
                        duplicates++;
                    }
                    else
                    {
                        // Any mismatch closes the current run, and the next match starts a new
                        // group.
                        resetFlag = true;
                    }
                    // The current record becomes the reference for the next one, so each record
                    // only has to match its neighbour, not the first record of its group.
                    frequency = rec.Frequency;
                    rbw = rec.RBW;
                    roundedRbw = GetRoundedRbw(rbw);
                    roundedFreq = GetRoundedFreq(frequency, roundedRbw);
                }
                count++;
            }
            
            // For any coverage other than 0, picks the row to keep in each group. It walks dupList
            // tracking the best amplitude so far, and when the group number changes or the list
            // ends it stores the chosen index and resets the trackers.
            if (coverage != 0)
            {
                double maxAmptd = double.MinValue;
                double minAmptd = double.MaxValue;
                int indexToMark = -1;
                for (int index = 0; index < dupList.Count; index++)
                {
                    // Keeps the highest amplitude: NaN counts as the lowest possible value, and >=
                    // lets a later equal amplitude replace an earlier one. For amplitudes 40, 45
                    // and NaN in one group, the 45 row is kept and the other two get marked.
                    if (coverage == -1)
                    {
                        double currentAmptdVal = double.IsNaN(m_signalListRecord[(int)dupList[index]].Amplitude1) ?
                                            double.MinValue : m_signalListRecord[(int)dupList[index]].Amplitude1;
                        if (currentAmptdVal >= maxAmptd)
                        {
                            indexToMark = (int)dupList[index];
                            maxAmptd = currentAmptdVal;
                        }
                    }
                    else
                    {
                        // Keeps the lowest amplitude: NaN counts as the highest possible value,
                        // and <= lets the later of equal amplitudes win.
                        double currentAmptdVal = double.IsNaN(m_signalListRecord[(int)dupList[index]].Amplitude1) ?
                                            double.MaxValue : m_signalListRecord[(int)dupList[index]].Amplitude1;
                        if (currentAmptdVal <= minAmptd)
                        {
                            indexToMark = (int)dupList[index];
                            minAmptd = currentAmptdVal;
                        }
                    }
                    // A group ends where the next entry's group number differs; the last entry
                    // always closes the final group.
                    if (index < amptdList.Count - 1)
                    {
                        if ((int)amptdList[index + 1] != (int)amptdList[index] )
                        {
                            dupMarkList.Add(indexToMark);
                            maxAmptd = double.MinValue;
                            minAmptd = double.MaxValue; 
                        }
                    }
                    else
                    {
                        dupMarkList.Add(indexToMark);
                    }
                }
            }
            else
            {
                // With coverage 0 no row is kept, so this list is not consulted below.
                dupMarkList = dupList;
            }

            isDup = false;
            // Marks every duplicate except the kept ones. isDup records that at least one mark was
            // written, even if that row was already marked.
            for (int index = 0; index < dupList.Count; index++)
            {
                if (coverage == 0)
                {
                    m_signalListRecord[(int)dupList[index]].Mark = true;
                    isDup = true;
                }
                else
                {
                    if (!dupMarkList.Contains(dupList[index]))
                    {
                        m_signalListRecord[(int)dupList[index]].Mark = true;
                        isDup = true;
                    }                    
                }
            }

            // The records are in RBW order at this point. Writing them back and re-sorting
            // restores the user's chosen order in both the storage and the display lists.
            CopySignalListRecordToUnsorted();
            if (m_sortOrder.Value.Equals(SortOrder.Ascending))
            {
                SortSignlListRecord(true);
            }
            else
            {
                SortSignlListRecord(false); 
            }
            if (isDup)
            {
                m_app.SavePowerOnPersistents();
            }
        }
        /// <summary>
        /// An index of -1 tells ToggleMark to set every row.
        /// </summary>
        public void MarkAll()
        {
            ToggleMark(-1, true);
        }
        public void UnmarkAll()
        {
            ToggleMark(-1, false);
        }
        public void DeleteSelected()
        {
            DeleteSelected(m_selectedSignal.Value);
        }
        /// <summary>
        /// Removes one row by its 1-based number and persists. A number of 0 becomes index -1,
        /// which matches no row, so nothing is removed; an empty list posts the empty-list error
        /// instead.
        /// </summary>
        public void DeleteSelected(int selectedSignal)
        {
            if (m_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            ArrayList deleteRow = new ArrayList();
            deleteRow.Add(selectedSignal - 1);
            DeleteSignalAtIndex(deleteRow);

            m_app.SavePowerOnPersistents();
        }
        public void DeleteMarked()
        {
            DeleteSignal(true);
        }
        public void DeleteUnmarked()
        {
            DeleteSignal(false);
        }
        /// <summary>
        /// Clears the whole list and persists. On an empty list it posts the empty-list error and
        /// stops only when messages are wanted. With showListEmptyorClearedMsg false it runs on,
        /// with nothing to reset except the counts, followed by the save.
        /// </summary>
        public void DeleteAll(bool showListEmptyorClearedMsg=true)
        {
            if (m_numberOfSignals.Value == 0)
            {
                if (showListEmptyorClearedMsg)
                {
                    PromptSignalListIsEmptyMsg();
                    return;
                }
            }
            // The selection and the stored count go to 0 first. The reset loop below is bounded by
            // the display count, which still holds the old size until CopyUnsortedToSortedList
            // sets it from the stored count.
            m_selectedSignal.Value = 0;
            m_numberOfUnsortedSignals.Value = 0;

            // Reset unsorted signallist parameters 

            for (int index = m_numberOfSignals.Value; index > 0; index--)
            {
                // Each row returns to the empty defaults that the add paths expect: marked, NaN
                // numbers, empty text, trace -1, CISPR type, not selected, and DateTime.MinValue
                // packed into the time and date stamps.
                m_unsortedMarkList.Value[index - 1] = true;
                m_unsortedFreqList.Value[index - 1] = double.NaN;
                m_unsortedSameFreqIndexList.Value[index - 1] = 0;
                m_unsortedAmptdList.Value[index - 1] = double.NaN;
                m_unsortedSignalOnTrace.Value[index - 1] = false;
                m_unsortedDet1AmptdList.Value[index - 1] = double.NaN;
                m_unsortedDet2AmptdList.Value[index - 1] = double.NaN;
                m_unsortedDet3AmptdList.Value[index - 1] = double.NaN;
                m_unsortedDet1DeltaList.Value[index - 1] = double.NaN;
                m_unsortedDet2DeltaList.Value[index - 1] = double.NaN;
                m_unsortedDet3DeltaList.Value[index - 1] = double.NaN;
                m_unsortedDetAmptdUseAntUnitList.Value[index - 1] = false;
                m_unsortedCompositeAmpcorList.Value[index - 1] = double.NaN;
                m_unsortedDet1LISN.Value[index - 1] = "";
                m_unsortedDet2LISN.Value[index - 1] = "";
                m_unsortedDet3LISN.Value[index - 1] = "";
                m_unsortedTraceList.Value[index - 1] = -1;
                m_unsortedRbwList.Value[index - 1] = double.NaN;
                m_unsortedRbwxList.Value[index - 1] = double.NaN;
                m_unsortedRbwTypeList.Value[index - 1] = SignalListEMCStd.CISPR;
                m_unsortedSelectList[index - 1].Value = false;
                // The time of day of DateTime.MinValue is midnight, so the packed time is 0.
                m_unsortedSignalListTime.Value[index - 1] = DateTime.MinValue.TimeOfDay.Hours * 10000 +
                                            DateTime.MinValue.TimeOfDay.Minutes * 100 + DateTime.MinValue.TimeOfDay.Seconds;
                m_unsortedSignalListDate.Value[index - 1] = DateTime.MinValue.Date.Year * 10000 + DateTime.MinValue.Date.Month * 100
                                            + DateTime.MinValue.Day;
                m_unsortedSignalListComment.Value[index - 1] = "";

                if (m_apdLicense)
                {
                    m_apdSignalListUnsortedMark.Value[index - 1] = true;
                    m_apdSignalListUnsortedTrace.Value[index - 1] = -1;
                    m_apdSignalListUnsortedDistLevel.Value[index - 1] = double.NaN;
                    m_apdSignalListUnsortedProbability.Value[index - 1] = double.NaN;
                    m_apdSignalListUnsortedAPDMethod.Value[index - 1] = APDMethod.DistLevel;
                    m_apdSignalListUnsortedDistLevelDelta.Value[index - 1] = double.NaN;
                    m_apdSignalListUnsortedProbabilityDelta.Value[index - 1] = double.NaN;
                    m_apdSignalListUnsortedOnLimitLine.Value[index - 1] = false;
                    m_apdSignalListUnsortedRbw.Value[index - 1] = double.NaN;
                    m_apdSignalListUnsortedDate.Value[index - 1] = DateTime.MinValue.Date.Year * 10000 +
                            DateTime.MinValue.Date.Month * 100 + DateTime.MinValue.Day;
                    m_apdSignalListUnsortedTime.Value[index - 1] = DateTime.MinValue.TimeOfDay.Hours * 10000
                            + DateTime.MinValue.TimeOfDay.Minutes * 100 + DateTime.MinValue.TimeOfDay.Seconds;
                    m_apdSignalListUnsortedComment.Value[index - 1] = "";
                }
            }

            // With the stored count now 0, the copy loop writes no rows. It only sets the display
            // count to 0, so display rows beyond the count keep their old values.
            CopyUnsortedToSortedList();
            m_app.SavePowerOnPersistents();
            if (showListEmptyorClearedMsg)
            {
                PromptSignalDeletedMsg();
            }
        }
        /// <summary>
        /// Removes the rows whose 0-based indexes are in the list by compacting the storage lists
        /// in place, then resets the freed tail and rebuilds the display lists. Rows before the
        /// first deleted one stay put, and each later kept row moves down to index1Counter. For
        /// example, with 5 rows and {1, 3} deleted, row 2 moves to 1 and row 4 to 2, rows 3 and 4
        /// are reset, and the count drops to 3.
        /// </summary>
        protected void DeleteSignalAtIndex(ArrayList index)
        {
            // The loop bound is the display count, while the decrement applies to the stored
            // count; the two are equal after any sort or copy.
            int count = m_numberOfSignals.Value;
            int deleteCounter = 0;
            int index1Counter = 0;
            int dupFreqCounter = 0;
            // Update unsorted signal list
            for (int i = 0; i < count; i++)
            {
                // ArrayList.Contains compares the boxed ints by value, so the order of the entries
                // does not matter; it costs one linear search per row.
                if (index.Contains(i))
                {
                    deleteCounter++;
                    m_numberOfUnsortedSignals.Value--;
                    continue;
                }
                // Until the first deletion, kept rows are already in place and only the write
                // index advances.
                if (deleteCounter != 0)
                {
                    m_unsortedMarkList.Value[index1Counter] = m_unsortedMarkList.Value[i];
                    // Reads the destination's frequency before overwriting it. If the moved row
                    // has the same frequency, a running counter numbers it as a same-frequency
                    // repeat; otherwise its repeat index resets to 0.
                    double originalFreq = m_unsortedFreqList.Value[index1Counter];
                    m_unsortedFreqList.Value[index1Counter] = m_unsortedFreqList.Value[i];
                    if (m_unsortedFreqList.Value[index1Counter] == originalFreq)
                    {
                        dupFreqCounter++;
                        m_unsortedSameFreqIndexList.Value[index1Counter] = dupFreqCounter;
                    }
                    else
                    {
                        m_unsortedSameFreqIndexList.Value[index1Counter] = 0;
                    }                    
                    m_unsortedAmptdList.Value[index1Counter] = m_unsortedAmptdList.Value[i];
                    m_unsortedSignalOnTrace.Value[index1Counter] = m_unsortedSignalOnTrace.Value[i];
                    m_unsortedDet1AmptdList.Value[index1Counter] = m_unsortedDet1AmptdList.Value[i];
                    m_unsortedDet2AmptdList.Value[index1Counter] = m_unsortedDet2AmptdList.Value[i];
                    m_unsortedDet3AmptdList.Value[index1Counter] = m_unsortedDet3AmptdList.Value[i];
                    m_unsortedDet1DeltaList.Value[index1Counter] = m_unsortedDet1DeltaList.Value[i];
                    m_unsortedDet2DeltaList.Value[index1Counter] = m_unsortedDet2DeltaList.Value[i];
                    m_unsortedDet3DeltaList.Value[index1Counter] = m_unsortedDet3DeltaList.Value[i];
                    m_unsortedDetAmptdUseAntUnitList.Value[index1Counter] = m_unsortedDetAmptdUseAntUnitList.Value[i];
                    m_unsortedCompositeAmpcorList.Value[index1Counter] = m_unsortedCompositeAmpcorList.Value[i];
                    m_unsortedDet1LISN.Value[index1Counter] = m_unsortedDet1LISN.Value[i];
                    m_unsortedDet2LISN.Value[index1Counter] = m_unsortedDet2LISN.Value[i];
                    m_unsortedDet3LISN.Value[index1Counter] = m_unsortedDet3LISN.Value[i];
                    m_unsortedTraceList.Value[index1Counter] = m_unsortedTraceList.Value[i];
                    m_unsortedRbwList.Value[index1Counter] = m_unsortedRbwList.Value[i];
                    m_unsortedRbwxList.Value[index1Counter] = m_unsortedRbwxList.Value[i];
                    m_unsortedRbwTypeList.Value[index1Counter] = m_unsortedRbwTypeList.Value[i];
                    m_unsortedSelectList[index1Counter].Value = m_unsortedSelectList[i].Value;
                    m_unsortedSignalListTime.Value[index1Counter] = m_signalListTime.Value[i];
                    m_unsortedSignalListDate.Value[index1Counter] = m_signalListDate.Value[i];
                    m_unsortedSignalListComment.Value[index1Counter] = m_signalListComment.Value[i];

                    if (m_apdLicense)
                    {
                        m_apdSignalListUnsortedMark.Value[index1Counter] = m_apdSignalListUnsortedMark.Value[i];
                        m_apdSignalListUnsortedTrace.Value[index1Counter] = m_apdSignalListUnsortedTrace.Value[i];
                        m_apdSignalListUnsortedDistLevel.Value[index1Counter] = m_apdSignalListUnsortedDistLevel.Value[i];
                        m_apdSignalListUnsortedProbability.Value[index1Counter] = m_apdSignalListUnsortedProbability.Value[i];
                        m_apdSignalListUnsortedAPDMethod.Value[index1Counter] = m_apdSignalListUnsortedAPDMethod.Value[i];
                        m_apdSignalListUnsortedDistLevelDelta.Value[index1Counter] = m_apdSignalListUnsortedDistLevelDelta.Value[i];
                        m_apdSignalListUnsortedProbabilityDelta.Value[index1Counter] = m_apdSignalListUnsortedProbabilityDelta.Value[i];
                        m_apdSignalListUnsortedOnLimitLine.Value[index1Counter] = m_apdSignalListUnsortedOnLimitLine.Value[i];
                        m_apdSignalListUnsortedRbw.Value[index1Counter] = m_apdSignalListUnsortedRbw.Value[i];
                        m_apdSignalListUnsortedDate.Value[index1Counter] = m_apdSignalListUnsortedDate.Value[i];
                        m_apdSignalListUnsortedTime.Value[index1Counter] = m_apdSignalListUnsortedTime.Value[i];
                        m_apdSignalListUnsortedComment.Value[index1Counter] = m_apdSignalListUnsortedComment.Value[i];
                    }

                    index1Counter++;
                    continue;
                }
                index1Counter++;
            }
            // Rows from count minus deleted up to count minus one now hold stale copies, so they
            // are reset to the empty defaults.
            int final = (count - deleteCounter);
            for (int i = count - 1; i >= final; i--)
            {
                m_unsortedMarkList.Value[i] = true;
                m_unsortedFreqList.Value[i] = double.NaN;
                m_unsortedSameFreqIndexList.Value[i] = 0;
                m_unsortedAmptdList.Value[i] = double.NaN;
                m_unsortedSignalOnTrace.Value[i] = false;
                m_unsortedDet1AmptdList.Value[i] = double.NaN;
                m_unsortedDet2AmptdList.Value[i] = double.NaN;
                m_unsortedDet3AmptdList.Value[i] = double.NaN;
                m_unsortedDet1DeltaList.Value[i] = double.NaN;
                m_unsortedDet2DeltaList.Value[i] = double.NaN;
                m_unsortedDet3DeltaList.Value[i] = double.NaN;
                m_unsortedDetAmptdUseAntUnitList.Value[i] = false;
                m_unsortedCompositeAmpcorList.Value[i] = double.NaN;
                m_unsortedDet1LISN.Value[i] = "";
                m_unsortedDet2LISN.Value[i] = "";
                m_unsortedDet3LISN.Value[i] = "";
                m_unsortedTraceList.Value[i] = -1;
                m_unsortedRbwList.Value[i] = double.NaN;
                m_unsortedRbwTypeList.Value[i] = SignalListEMCStd.CISPR;
                m_unsortedSelectList[i].Value = false;
                m_unsortedSignalListTime.Value[i] = DateTime.MinValue.TimeOfDay.Hours * 10000 +
                                            DateTime.MinValue.TimeOfDay.Minutes * 100 + DateTime.MinValue.TimeOfDay.Seconds;
                m_unsortedSignalListDate.Value[i] = DateTime.MinValue.Date.Year * 10000 + DateTime.MinValue.Date.Month * 100
                                            + DateTime.MinValue.Day;
                m_unsortedSignalListComment.Value[i] = "";
                if (m_apdLicense)
                {
                    m_apdSignalListUnsortedMark.Value[i] = true;
                    m_apdSignalListUnsortedTrace.Value[i] = -1;
                    m_apdSignalListUnsortedDistLevel.Value[i] = double.NaN;
                    m_apdSignalListUnsortedProbability.Value[i] = double.NaN;
                    m_apdSignalListUnsortedAPDMethod.Value[i] = APDMethod.DistLevel;
                    m_apdSignalListUnsortedDistLevelDelta.Value[i] = double.NaN;
                    m_apdSignalListUnsortedProbabilityDelta.Value[i] = double.NaN;
                    m_apdSignalListUnsortedOnLimitLine.Value[i] = false;
                    m_apdSignalListUnsortedRbw.Value[i] = double.NaN;
                    m_apdSignalListUnsortedDate.Value[i] = DateTime.MinValue.Date.Year * 10000 +
                                                DateTime.MinValue.Date.Month * 100 + DateTime.MinValue.Day;
                    m_apdSignalListUnsortedTime.Value[i] = DateTime.MinValue.TimeOfDay.Hours * 10000
                                                + DateTime.MinValue.TimeOfDay.Minutes * 100 + DateTime.MinValue.TimeOfDay.Seconds;
                    m_apdSignalListUnsortedComment.Value[i] = "";
                }
            }

            CopyUnsortedToSortedList();
            // If selected signal > num of signals, keep remaining signal selected
            if (m_selectedSignal.Value > m_numberOfSignals.Value)
            {
                m_selectedSignal.Value = m_numberOfSignals.Value;
                return;
            }

            // Update signal freq/rbw values
            if (m_selectedSignal.Value != 0)
            {
                IFrequencyParameter tmpFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                if (m_coupleMetersToSignal.Value)
                {
                    tmpFreq.Value = m_freqList.Value[m_selectedSignal.Value - 1];
                    m_selectedFreqMatchMeters.Value = true;
                }
                else
                {
                    m_selectedFreqMatchMeters.Value = false;
                }
            }
        }

        /// <summary>
        /// Posts an error with SCPI status -200 and the localized empty-list text; the other error
        /// prompts follow the same pattern with their own message keys.
        /// </summary>
        public void PromptSignalListIsEmptyMsg()
        {
            m_msgService.PostErrorMsg((ScpiStatusNumber)(-200),
                m_resources.GetMessage("EMIReceiver.SignalListEmpty"));
        }

        public void PromptSignalSelectedNotInList()
        {
            m_msgService.PostErrorMsg((ScpiStatusNumber)(-200),
                m_resources.GetMessage("EMIReceiver.SignalSelectedNotInList"));
        }
        public void PromptSignalListIsFullMsg()
        {
            m_msgService.PostErrorMsg((ScpiStatusNumber)(-200),
                m_resources.GetMessage("EMIReceiver.SignalListFull"));
        }
        /// <summary>
        /// The deleted notice is posted as an advisory message, not as an error.
        /// </summary>
        public void PromptSignalDeletedMsg()
        {
            m_msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.SignalsDeleted"));
        }
        public void PromptNoMarkedSignalMsg()
        {
            m_msgService.PostErrorMsg((ScpiStatusNumber)(-200),
                m_resources.GetMessage("EMIReceiver.NoMarkedSignal"));
        }
        public void PromptNoUnmarkedSignalMsg()
        {
            m_msgService.PostErrorMsg((ScpiStatusNumber)(-200),
                m_resources.GetMessage("EMIReceiver.NoUnmarkedSignal"));
        }

        


        /// <summary>
        /// Re-applies the per-row units on the display detector lists for the first display-count
        /// rows. Rows flagged to use the antenna unit get the last antenna unit, and the others get
        /// the last non-antenna unit. APD distribution levels take the current Y axis unit.
        /// </summary>
        public void SynchAmplitudeUnit()
        {
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                m_det1AmptdList.Value.AmplitudeUnit[i] = m_detAmptdUseAntUnitList.Value[i]
                            ? m_lastAntennaYAxisUnit.Value
                            : m_lastNonAntennaYAxisUnit.Value;
                m_det2AmptdList.Value.AmplitudeUnit[i] = m_detAmptdUseAntUnitList.Value[i]
                            ? m_lastAntennaYAxisUnit.Value
                            : m_lastNonAntennaYAxisUnit.Value;
                m_det3AmptdList.Value.AmplitudeUnit[i] = m_detAmptdUseAntUnitList.Value[i]
                            ? m_lastAntennaYAxisUnit.Value
                            : m_lastNonAntennaYAxisUnit.Value;

                if (m_apdLicense)
                {
                    m_apdSignalListDistLevel.Value.AmplitudeUnit[i] = m_yAxisUnit.Value;
                }
            }
        }
        /// <summary>
        /// Sets the display formats with unit suffixes: frequency and detector amplitudes use the
        /// A5 specifier, while RBW, deltas and composite correction use A3. The APD level format is
        /// set only when APD is available.
        /// </summary>
        public void InitializeFormatString()
        {
            m_freqList.Value.FormatString = "{0:A5}Hz";
            m_rbwList.Value.FormatString = "{0:A3}Hz";
            m_det1AmptdList.Value.FormatString = "{0:A5}dBm";
            m_det2AmptdList.Value.FormatString = "{0:A5}dBm";
            m_det3AmptdList.Value.FormatString = "{0:A5}dBm";
            m_det1DeltaList.Value.FormatString = "{0:A3}dB";
            m_det2DeltaList.Value.FormatString = "{0:A3}dB";
            m_det3DeltaList.Value.FormatString = "{0:A3}dB";
            m_compositeAmpcorList.Value.FormatString = "{0:A3}dB";

            if (m_apdLicense)
            {
                m_apdSignalListDistLevel.Value.FormatString = "{0:A5}dBm";
            }
        }
        /// <summary>
        /// Prepares a list restored at power on. When both counts are nonzero, it removes rows with
        /// a NaN frequency, re-sorts, selects row 1 with a range of 1 to count, couples the center
        /// frequency if enabled, and applies formats and units. An empty list is left untouched.
        /// </summary>
        public void UpdateSignalListFirstTime()
        {
            if (m_numberOfSignals.Value != 0 && m_numberOfUnsortedSignals.Value != 0)
            {
                //Remove nan entries
                for (int i = 0; i < m_numberOfSignals.Value; i++)
                {
                    if (double.IsNaN(m_unsortedFreqList.Value[i]))
                    {
                        DeleteSelected(i + 1);
                    }
                }
                if (m_sortOrder.Value.Equals(SortOrder.Ascending))
                {
                    SortSignlListRecord(true);
                }
                else
                {
                    SortSignlListRecord(false);
                }

                m_selectedSignal.MaxValue = m_numberOfSignals.Value;
                m_selectedSignal.MinValue = 1;
                m_selectedSignal.Value = 1;

                IFrequencyParameter tmpFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                if (m_coupleMetersToSignal.Value)
                {
                    tmpFreq.Value = m_freqList.Value[m_selectedSignal.Value - 1];
                    m_selectedFreqMatchMeters.Value = true;
                }

                InitializeFormatString();
                SynchAmplitudeUnit();
            }
        }

        /// <summary>
        /// Deletes every row whose display mark equals isMark, collecting indexes from the last row
        /// down; those display indexes apply to the storage lists because both share one row order.
        /// When any row matched, it persists and posts the deleted notice; otherwise it posts the
        /// no-marked or no-unmarked error.
        /// </summary>
        protected virtual void DeleteSignal(bool isMark)
        {
            bool anyDeleted = false;
            ArrayList deleteRows = new ArrayList();
            for (int row = m_numberOfSignals.Value - 1; row >= 0; row--)
            {
                if (m_markList.Value[row] == isMark)
                {
                    deleteRows.Add(row);
                    anyDeleted = true;
                }
            }
            DeleteSignalAtIndex(deleteRows);
            if (anyDeleted)
            {
                m_app.SavePowerOnPersistents();
                PromptSignalDeletedMsg();
            }
            else
            {
                if (isMark)
                {
                    PromptNoMarkedSignalMsg();
                }
                else
                {
                    PromptNoUnmarkedSignalMsg();
                }
            }
        }
        /// <summary>
        /// Sets the mark of one 0-based row, or of every row when the index is -1, in both the
        /// storage and display lists so they agree without a copy, then persists. An empty list
        /// gets the empty-list error instead.
        /// </summary>
        protected virtual void ToggleMark(int index, bool isMark)
        {
            if (m_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            if (index == -1)
            {
                for (int i = m_numberOfSignals.Value; i > 0; i--)
                {
                    m_unsortedMarkList.Value[i - 1] = isMark;
                    m_markList.Value[i - 1] = isMark;
                }
            }
            else
            {
                m_unsortedMarkList.Value[index] = isMark;
                m_markList.Value[index] = isMark;
            }
            m_app.SavePowerOnPersistents();
        }


        /// <summary>
        /// Runs under the shared lock. With coupling on and a row selected, it sets the center
        /// frequency to that row's display frequency, raises the selection minimum to 1 and sets
        /// the match flag. With coupling off and a row selected, it clears the flag, and with no
        /// selection nothing changes.
        /// </summary>
        public void CoupleSelectedSignalToCF()
        {
            lock (m_stateLock)
            {
                IFrequencyParameter tmpFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                if (m_coupleMetersToSignal.Value && m_selectedSignal.Value != 0)
                {
                    m_selectedSignal.MinValue = 1;
                    tmpFreq.Value = m_freqList.Value[m_selectedSignal.Value - 1];
                    m_selectedFreqMatchMeters.Value = true;
                }
                else if (!m_coupleMetersToSignal.Value && m_selectedSignal.Value != 0)
                {
                    m_selectedFreqMatchMeters.Value = false;
                }
            }
        }
        /// <summary>
        /// Sets every row's mark in both sets, like ToggleMark(-1), but with no empty-list check
        /// and no save, which leaves persistence to the caller.
        /// </summary>
        public void EditAllSignalsMarking(bool isMark)
        {
            for (int i = m_numberOfSignals.Value; i > 0; i--)
            {
                m_unsortedMarkList.Value[i - 1] = isMark;
                m_markList.Value[i - 1] = isMark;
            }
        }

        /// <summary>
        /// Sets the amplitude and delta of detector 1, 2 or 3 to NaN in both sets for every
        /// displayed row; any other DetIndex changes nothing.
        /// </summary>
        public void ClearDetectorValue(int DetIndex)
        {
            int tempRow = m_numberOfSignals.Value;
            if (DetIndex == 1)
            {
                for (int i = tempRow; i > 0; i--)
                {
                    m_det1AmptdList.Value[i - 1] = double.NaN;
                    m_det1DeltaList.Value[i - 1] = double.NaN;
                    m_unsortedDet1AmptdList.Value[i - 1] = double.NaN;
                    m_unsortedDet1DeltaList.Value[i - 1] = double.NaN;
                }
            }
            if (DetIndex == 2)
            {
                for (int i = tempRow; i > 0; i--)
                {
                    m_det2AmptdList.Value[i - 1] = double.NaN;
                    m_det2DeltaList.Value[i - 1] = double.NaN;
                    m_unsortedDet2AmptdList.Value[i - 1] = double.NaN;
                    m_unsortedDet2DeltaList.Value[i - 1] = double.NaN;
                }
            }
            if (DetIndex == 3)
            {
                for (int i = tempRow; i > 0; i--)
                {
                    m_det3AmptdList.Value[i - 1] = double.NaN;
                    m_det3DeltaList.Value[i - 1] = double.NaN;
                    m_unsortedDet3AmptdList.Value[i - 1] = double.NaN;
                    m_unsortedDet3DeltaList.Value[i - 1] = double.NaN;
                }
            }
        }
        /// <summary>
        /// Like ClearDetectorValue, but clears only the delta column and keeps the amplitudes.
        /// </summary>
        public void ClearDeltaLimitValue(int DetIndex)
        {
            int tempRow = m_numberOfSignals.Value;
            if (DetIndex == 1)
            {
                for (int i = tempRow; i > 0; i--)
                {
                    m_det1DeltaList.Value[i - 1] = double.NaN;
                    m_unsortedDet1DeltaList.Value[i - 1] = double.NaN;
                }
            }
            if (DetIndex == 2)
            {
                for (int i = tempRow; i > 0; i--)
                {
                    m_det2DeltaList.Value[i - 1] = double.NaN;
                    m_unsortedDet2DeltaList.Value[i - 1] = double.NaN;
                }
            }
            if (DetIndex == 3)
            {
                for (int i = tempRow; i > 0; i--)
                {
                    m_det3DeltaList.Value[i - 1] = double.NaN;
                    m_unsortedDet3DeltaList.Value[i - 1] = double.NaN;
                }
            }
        }
        /// <summary>
        /// Marks every displayed row as not on the trace, in both sets.
        /// </summary>
        public void TraceRescan()
        {
            for (int i = m_numberOfSignals.Value; i > 0; i--)
            {
                m_unsortedSignalOnTrace.Value[i - 1] = false;
                m_signalOnTrace.Value[i - 1] = false;
            }
        }

        public void DoMetersToSignal()
        {
            DoMetersToSignal(m_selectedSignal.Value);
        }
        /// <summary>
        /// Overwrites the 1-based row selected with the current meter reading at the center
        /// frequency. A row past the end posts the not-in-list error and an empty list posts the
        /// empty-list error, and both checks run before any write.
        /// </summary>
        public void DoMetersToSignal(int selected)
        {
            IFrequencyParameter metersFreq    = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            IFrequencyParameter metersRbw     = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            IFrequencyParameter metersRbwc    = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");

            if (selected > m_numberOfSignals.Value)
            {
                PromptSignalNotInListMsg();
                return;
            }
            if (m_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            // Clears the target row's select flag here; the flag is set again below when the row
            // is rewritten.
            UnselectSignalList(selected);

            int index = selected - 1;

            // Check for same freq marker and write unsorted list
            int dupFreqCounter = 0;
            // Counts rows already at this frequency, including the row being replaced. A nonzero
            // count becomes the row's same-frequency index, and zero leaves the stored index as it
            // was.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == metersFreq.Value)
                {
                    dupFreqCounter++;
                }
            }

            m_unsortedFreqList.Value[index] = metersFreq.Value;
            if (dupFreqCounter != 0)
            {
                m_unsortedSameFreqIndexList.Value[index] = dupFreqCounter;
            }
            m_unsortedTraceList.Value[index] = -1;
            m_unsortedSignalIndexList.Value[index] = -1;
            m_unsortedSignalOnTrace.Value[index] = true;
            m_unsortedMarkList.Value[index] = false;
            // The amplitude comes from the first of the three meters that is on; with all meters
            // off the row keeps its previous amplitude.
            for (int i = 0; i < 3; i++)
            {
                if (m_metersState[i].Value)
                {
                    m_unsortedAmptdList.Value[index] = m_metersCurrPower[i].Value;
                    break;
                }
            }
            m_unsortedDet1AmptdList.Value[index] = double.NaN;
            m_unsortedDet2AmptdList.Value[index] = double.NaN;
            m_unsortedDet3AmptdList.Value[index] = double.NaN;
            m_unsortedDet1DeltaList.Value[index] = double.NaN;
            m_unsortedDet2DeltaList.Value[index] = double.NaN;
            m_unsortedDet3DeltaList.Value[index] = double.NaN;
            m_unsortedDet1LISN.Value[index] = "";
            m_unsortedDet2LISN.Value[index] = "";
            m_unsortedDet3LISN.Value[index] = "";
            m_unsortedDetAmptdUseAntUnitList.Value[index] = false;
            m_unsortedCompositeAmpcorList.Value[index] = double.NaN;
            m_unsortedRbwList.Value[index] = metersRbw.Value;	//store this in Hz
            m_unsortedRbwxList.Value[index] = metersRbwc.Value;	//store this in Hz
            // The RBW type is derived from the current EMC standard and RBW filter bandwidth.
            m_unsortedRbwTypeList.Value[index] = EmiUtilities.GetSigListEmcStd((EmcStandard)m_emcStandard.Value, (RbwFilterBw)m_rbwFiltBw.Value);
            m_unsortedSelectList[index].Value = true;
            // Packs the current local time and date into the digit form used by the time and date
            // columns.
            m_unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000
                                         + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            m_unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000
                                        + DateTime.Now.Date.Month * 100 + DateTime.Now.Day;
            // The APD cells take the new stamps and return to their empty defaults; the APD mark
            // is left as it was.
            if (m_apdLicense)
            {
                m_apdSignalListUnsortedTime.Value[index] = m_unsortedSignalListTime.Value[index];
                m_apdSignalListUnsortedDate.Value[index] = m_unsortedSignalListDate.Value[index];
                m_apdSignalListUnsortedTrace.Value[index] = -1;
                m_apdSignalListUnsortedDistLevel.Value[index] = double.NaN;
                m_apdSignalListUnsortedProbability.Value[index] = double.NaN;
                m_apdSignalListUnsortedAPDMethod.Value[index] = APDMethod.DistLevel;
                m_apdSignalListUnsortedDistLevelDelta.Value[index] = double.NaN;
                m_apdSignalListUnsortedProbabilityDelta.Value[index] = double.NaN;
                m_apdSignalListUnsortedOnLimitLine.Value[index] = false;
                m_apdSignalListUnsortedRbw.Value[index] = double.NaN;
            }

            // Use default sorting order
            PerformSortingNotSelect();
        }

        /// <summary>
        /// Appends a row at the current center frequency.
        /// </summary>
        public void DoMetersToList()
        {
            IFrequencyParameter metersFreq    = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            DoMetersToList(metersFreq.Value);
        }
        /// <summary>
        /// Appends a row at freq from the current meter state. When the stored count has reached
        /// its maximum, the whole list is cleared first with the usual messages, so the new row
        /// becomes row 1. The row is written at the old stored count, which is then incremented.
        /// With skipSorting, the new row reaches the display lists only when a later sort or copy
        /// runs.
        /// </summary>
        public void DoMetersToList(double freq, bool skipSorting = false)
        {
            IFrequencyParameter metersRbw     = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            IFrequencyParameter metersRbwc    = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            if (m_numberOfUnsortedSignals.Value == m_numberOfUnsortedSignals.MaxValue)
            {
                DeleteAll();
            }
            int index = m_numberOfUnsortedSignals.Value;
            // Clears the current selection's flags before the new row takes the selection; a
            // selection of 0 clears row 0's flag.
            UnselectSignalList(m_selectedSignal.Value);
            m_numberOfUnsortedSignals.Value++;
            IFrequencyParameter span = m_data.SafeGet<IFrequencyParameter>("Span");
            //Check for same freq marker
            int dupFreqCounter = 0;
            // Repeats are counted over the display count, which does not yet include the new row.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == freq)
                {
                    dupFreqCounter++;
                }
            }

            m_unsortedFreqList.Value[index] = freq;
            if (dupFreqCounter != 0)
            {
                m_unsortedSameFreqIndexList.Value[index] = dupFreqCounter;
            }
            m_unsortedTraceList.Value[index] = -1;
            m_unsortedSignalIndexList.Value[index] = -1;
            m_unsortedSignalOnTrace.Value[index] = true;
            m_unsortedMarkList.Value[index] = false;
            for (int i = 0; i < 3; i++)
            {
                if (m_metersState[i].Value)
                {
                    m_unsortedAmptdList.Value[index] = m_metersCurrPower[i].Value;
                    break;
                }
            }
            m_unsortedDet1AmptdList.Value[index] = double.NaN;
            m_unsortedDet2AmptdList.Value[index] = double.NaN;
            m_unsortedDet3AmptdList.Value[index] = double.NaN;
            m_unsortedDet1DeltaList.Value[index] = double.NaN;
            m_unsortedDet2DeltaList.Value[index] = double.NaN;
            m_unsortedDet3DeltaList.Value[index] = double.NaN;
            m_unsortedDet1LISN.Value[index] = "";
            m_unsortedDet2LISN.Value[index] = "";
            m_unsortedDet3LISN.Value[index] = "";
            m_unsortedDetAmptdUseAntUnitList.Value[index] = false;
            m_unsortedCompositeAmpcorList.Value[index] = double.NaN;
            m_unsortedRbwList.Value[index] = (double)metersRbw.Value;	//store this in Hz
            m_unsortedRbwxList.Value[index] = (double)metersRbwc.Value;	//store this in Hz
            m_unsortedRbwTypeList.Value[index] = EmiUtilities.GetSigListEmcStd((EmcStandard)m_emcStandard.Value, (RbwFilterBw)m_rbwFiltBw.Value);
            m_unsortedSelectList[index].Value = true;
            m_unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000
                                         + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            m_unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000
                                        + DateTime.Now.Date.Month * 100 + DateTime.Now.Day;
            // Only the APD mark and stamps are written here; the other APD cells keep the empty
            // defaults that the delete paths leave in free slots.
            if (m_apdLicense)
            {
                m_apdSignalListUnsortedMark.Value[index] = false;
                m_apdSignalListUnsortedTime.Value[index] = m_unsortedSignalListTime.Value[index];
                m_apdSignalListUnsortedDate.Value[index] = m_unsortedSignalListDate.Value[index];
            }
            if (!skipSorting)
            {
                PerformSorting();
            }
        }

        /// <summary>
        /// Selects the newest stored row, which is the last one appended, then sorts or copies;
        /// derived handlers can override this.
        /// </summary>
        public virtual void PerformSorting()
        {
            m_unsortedSelectList[m_numberOfUnsortedSignals.Value - 1].Value = true;

            // Use default sorting order
            PerformSortingNotSelect();
        }

        /// <summary>
        /// Appends a row like DoMetersToList, but fills the detector columns from the MAM detector
        /// values and deltas and stores a composite correction computed at freq.
        /// </summary>
        public void AddMacfToList(double freq)
        {
            IFrequencyParameter metersRbw     = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            IFrequencyParameter metersRbwc    = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            IAmplitudeParameterArray mamValue = m_data.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            IRelativeAmplitudeParameterArray mamDelta = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta");

            if (m_numberOfUnsortedSignals.Value == m_numberOfUnsortedSignals.MaxValue)
            {
                DeleteAll();
            }
            int index = m_numberOfUnsortedSignals.Value;
            UnselectSignalList(m_selectedSignal.Value);
            m_numberOfUnsortedSignals.Value++;
            IFrequencyParameter span = m_data.SafeGet<IFrequencyParameter>("Span");
            //Check for same freq marker
            int dupFreqCounter = 0;
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == freq)
                {
                    dupFreqCounter++;
                }
            }

            m_unsortedFreqList.Value[index] = freq;
            if (dupFreqCounter != 0)
            {
                m_unsortedSameFreqIndexList.Value[index] = dupFreqCounter;
            }
            m_unsortedTraceList.Value[index] = -1;
            m_unsortedSignalIndexList.Value[index] = -1;
            m_unsortedSignalOnTrace.Value[index] = true;
            m_unsortedMarkList.Value[index] = false;
            for (int i = 0; i < 3; i++)
            {
                if (m_metersState[i].Value)
                {
                    m_unsortedAmptdList.Value[index] = m_metersCurrPower[i].Value;
                    break;
                }
            }

            // A value of exactly -999 means the detector has no reading and becomes NaN, the
            // empty-cell value; for example, mamValue[1] = -999 leaves detector 2 empty.
            m_unsortedDet1AmptdList.Value[index] = (mamValue[0].Value != -999) ? mamValue[0].Value : double.NaN;
            m_unsortedDet2AmptdList.Value[index] = (mamValue[1].Value != -999) ? mamValue[1].Value : double.NaN;
            m_unsortedDet3AmptdList.Value[index] = (mamValue[2].Value != -999) ? mamValue[2].Value : double.NaN;
            m_unsortedDet1DeltaList.Value[index] = (mamDelta[0].Value != -999) ? mamDelta[0].Value : double.NaN;
            m_unsortedDet2DeltaList.Value[index] = (mamDelta[1].Value != -999) ? mamDelta[1].Value : double.NaN;
            m_unsortedDet3DeltaList.Value[index] = (mamDelta[2].Value != -999) ? mamDelta[2].Value : double.NaN;
            
            m_unsortedDet1LISN.Value[index] = "";
            m_unsortedDet2LISN.Value[index] = "";
            m_unsortedDet3LISN.Value[index] = "";
            m_unsortedDetAmptdUseAntUnitList.Value[index] = false;

            // Every correction entry is set to center freq with zero span and rebuilt from its
            // points, and the combined correction is read at freq only after all of them are
            // rebuilt.
            m_ampcorHandler.SetCenterFreqAll(freq);
            m_ampcorHandler.SetSpanAll(0.0);
            for (int i = 0; i < m_ampcorHandler.Length; i++)
            {
                m_ampcorHandler[i].BuildFromXY();
            }
            m_unsortedCompositeAmpcorList.Value[index] = m_ampcorHandler.GetCorrectionValue(freq);
            m_unsortedRbwList.Value[index] = (double)metersRbw.Value;	//store this in Hz
            m_unsortedRbwxList.Value[index] = (double)metersRbwc.Value;	//store this in Hz
            m_unsortedRbwTypeList.Value[index] = EmiUtilities.GetSigListEmcStd((EmcStandard)m_emcStandard.Value, (RbwFilterBw)m_rbwFiltBw.Value);
            m_unsortedSelectList[index].Value = true;
            m_unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000
                                         + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            m_unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000
                                        + DateTime.Now.Date.Month * 100 + DateTime.Now.Day;
            if (m_apdLicense)
            {
                m_apdSignalListUnsortedMark.Value[index] = false;
                m_apdSignalListUnsortedTime.Value[index] = m_unsortedSignalListTime.Value[index];
                m_apdSignalListUnsortedDate.Value[index] = m_unsortedSignalListDate.Value[index];
            }
            PerformSorting();
        }

        /// <summary>
        /// Overwrites the selected row with the meters' maximum readings, after the same range and
        /// empty checks as DoMetersToSignal.
        /// </summary>
        public void DoMetersMaxToSignal()
        {
            int selected = m_selectedSignal.Value;
            if (selected > m_numberOfSignals.Value)
            {
                PromptSignalNotInListMsg();
                return;
            }
            if (m_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            UnselectSignalList(selected);
            DoMetersMaxToList(selected - 1);
        }
        /// <summary>
        /// Appends a row of maximum readings, clearing a full list first as DoMetersToList does.
        /// </summary>
        public void DoMetersMaxToList()
        {
            if (m_numberOfUnsortedSignals.Value == m_numberOfUnsortedSignals.MaxValue)
            {
                DeleteAll();
            }
            int index = m_numberOfUnsortedSignals.Value;
            UnselectSignalList(m_selectedSignal.Value);
            m_numberOfUnsortedSignals.Value++;
            DoMetersMaxToList(index);
        }
        /// <summary>
        /// Writes the maximum readings into the given 0-based row and then sorts or copies.
        /// </summary>
        public void DoMetersMaxToList(int index)
        {
            IAmplitudeParameterArray maxPower = m_data.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorPower);
            IFrequencyParameter metersFreq    = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            IFrequencyParameter metersRbw     = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            IFrequencyParameter metersRbwc    = m_data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            IEnumParameterArray<Detector>      metersDetType = m_data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);
            IEnumParameterArray<DetectorMAM> signalListType = m_data.SafeGet<IEnumParameterArray<DetectorMAM>>("Signal List Det Type");

            // The frequency comes from the measurement engine's CenterFrequency variable, not from
            // the UI center frequency parameter.
            double freq = (double)_macMeas.Variables["CenterFrequency"].Value;
            //Check for same freq marker
            int dupFreqCounter = 0;
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == freq)
                {
                    dupFreqCounter++;
                }
            }

            m_unsortedFreqList.Value[index] = (double)freq;
            if (dupFreqCounter != 0)
            {
                m_unsortedSameFreqIndexList.Value[index] = dupFreqCounter;
            }
            m_unsortedTraceList.Value[index] = -1;
            m_unsortedSignalIndexList.Value[index] = -1;
            m_unsortedSignalOnTrace.Value[index] = true;
            m_unsortedMarkList.Value[index] = false;
            for (int i = 0; i < 3; i++)
            {
                if (m_metersState[i].Value)
                {
                    // The row amplitude is the maximum power of the first meter that is on.
                    m_unsortedAmptdList.Value[index] = maxPower[i].Value;
                    break;
                }
            }
            // clear detector values before assigning
            List<double> det1Values = new List<double>(){Double.NaN, Double.NaN, Double.NaN};
            // Each of the three detector columns takes the maximum power of the first enabled
            // meter whose detector equals the equivalent of the column's chosen type. A column set
            // to None, or with no matching meter, stays NaN. For example, if column 2's type maps
            // to meter 0's detector and meter 0 is on, detector 2 gets maxPower[0].
            for (int i = 0; i < 3; i++)
            {
                //For each det1/2/3
                for (int j = 0; j < 3; j++)
                {
                    //Compare to all maxdetectors
                    if (((Detector)(metersDetType[j].Value) == DetectorCoupling.GetDetectorEquivalent(signalListType[i].Value))
                         && m_metersState[j].Value && (signalListType[i].Value != DetectorMAM.None))
                    {
                        det1Values[i] = maxPower[j].Value;
                        break;
                    }
                }
            }
            m_unsortedDet1AmptdList.Value[index] = det1Values[0];
            m_unsortedDet2AmptdList.Value[index] = det1Values[1];
            m_unsortedDet3AmptdList.Value[index] = det1Values[2];

            m_unsortedDet1DeltaList.Value[index] = double.NaN;
            m_unsortedDet2DeltaList.Value[index] = double.NaN;
            m_unsortedDet3DeltaList.Value[index] = double.NaN;
            m_unsortedDet1LISN.Value[index] = "";
            m_unsortedDet2LISN.Value[index] = "";
            m_unsortedDet3LISN.Value[index] = "";
            m_unsortedDetAmptdUseAntUnitList.Value[index] = false;
            m_unsortedCompositeAmpcorList.Value[index] = double.NaN;
            m_unsortedRbwList.Value[index] = (double)metersRbw.Value;	//store this in Hz
            m_unsortedRbwxList.Value[index] = (double)metersRbwc.Value;	//store this in Hz
            m_unsortedRbwTypeList.Value[index] = EmiUtilities.GetSigListEmcStd((EmcStandard)m_emcStandard.Value, (RbwFilterBw)m_rbwFiltBw.Value);
            m_unsortedSelectList[index].Value = true;
            m_unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000
                                         + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            m_unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000
                                        + DateTime.Now.Date.Month * 100 + DateTime.Now.Day;

            if (m_apdLicense)
            {
                m_apdSignalListUnsortedTime.Value[index] = m_unsortedSignalListTime.Value[index];
                m_apdSignalListUnsortedDate.Value[index] = m_unsortedSignalListDate.Value[index];
                m_apdSignalListUnsortedTrace.Value[index] = -1;
                m_apdSignalListUnsortedDistLevel.Value[index] = double.NaN;
                m_apdSignalListUnsortedProbability.Value[index] = double.NaN;
                m_apdSignalListUnsortedAPDMethod.Value[index] = APDMethod.DistLevel;
                m_apdSignalListUnsortedDistLevelDelta.Value[index] = double.NaN;
                m_apdSignalListUnsortedProbabilityDelta.Value[index] = double.NaN;
                m_apdSignalListUnsortedOnLimitLine.Value[index] = false;
                m_apdSignalListUnsortedRbw.Value[index] = double.NaN;
                // Unlike DoMetersToSignal, this path also clears the APD mark.
                m_apdSignalListUnsortedMark.Value[index] = false;
            }

            // Use default sorting order
            PerformSortingNotSelect();
        }

        /// <summary>
        /// Rebuilds the scratch record array from the storage lists, one record per stored row,
        /// carrying every column so that a sort moves whole rows.
        /// </summary>
        public void UpdateFreqAmpRecord()
        {
            m_signalListRecord = new SignalListRecord[m_numberOfUnsortedSignals.Value];

            int checkCount = m_numberOfUnsortedSignals.Value;
            for (int i = 0; i < checkCount; i++)
            {
                m_signalListRecord[i] = new SignalListRecord();
                m_signalListRecord[i].Mark = m_unsortedMarkList.Value[i];
                m_signalListRecord[i].Frequency = m_unsortedFreqList.Value[i];
                m_signalListRecord[i].SameFreqIndex = m_unsortedSameFreqIndexList.Value[i];
                m_signalListRecord[i].Amplitude = m_unsortedAmptdList.Value[i];
                m_signalListRecord[i].SiganlOnTrace = m_unsortedSignalOnTrace.Value[i];
                m_signalListRecord[i].SignalListIndex = m_unsortedSignalIndexList.Value[i];
                m_signalListRecord[i].Amplitude1 = m_unsortedDet1AmptdList.Value[i];
                m_signalListRecord[i].Amplitude2 = m_unsortedDet2AmptdList.Value[i];
                m_signalListRecord[i].Amplitude3 = m_unsortedDet3AmptdList.Value[i];
                m_signalListRecord[i].Delta1 = m_unsortedDet1DeltaList.Value[i];
                m_signalListRecord[i].Delta2 = m_unsortedDet2DeltaList.Value[i];
                m_signalListRecord[i].Delta3 = m_unsortedDet3DeltaList.Value[i];
                m_signalListRecord[i].UseAntennaUnit = m_unsortedDetAmptdUseAntUnitList.Value[i];
                m_signalListRecord[i].CompositeAmpcor = m_unsortedCompositeAmpcorList.Value[i];
                m_signalListRecord[i].WhichTrace = m_unsortedTraceList.Value[i];
                m_signalListRecord[i].Det1LISN = m_unsortedDet1LISN.Value[i];
                m_signalListRecord[i].Det2LISN = m_unsortedDet2LISN.Value[i];
                m_signalListRecord[i].Det3LISN = m_unsortedDet3LISN.Value[i];
                m_signalListRecord[i].RBW = m_unsortedRbwList.Value[i];
                m_signalListRecord[i].RBWX = m_unsortedRbwxList.Value[i];
                m_signalListRecord[i].RBWType = m_unsortedRbwTypeList.Value[i];
                m_signalListRecord[i].Select = m_unsortedSelectList[i].Value;
                m_signalListRecord[i].Comment = m_unsortedSignalListComment.Value[i];
                m_signalListRecord[i].TimeStampDate = m_unsortedSignalListDate.Value[i];
                m_signalListRecord[i].TimeStampTime = m_unsortedSignalListTime.Value[i];

                if (m_apdLicense)
                {
                    m_signalListRecord[i].APDMark = m_apdSignalListUnsortedMark.Value[i];
                    m_signalListRecord[i].APDWhichTrace = m_apdSignalListUnsortedTrace.Value[i];
                    m_signalListRecord[i].APDDistLevel = m_apdSignalListUnsortedDistLevel.Value[i];
                    m_signalListRecord[i].APDPrblty = m_apdSignalListUnsortedProbability.Value[i];
                    m_signalListRecord[i].APDDistLevelDelta = m_apdSignalListUnsortedDistLevelDelta.Value[i];
                    m_signalListRecord[i].APDPrbltyDelta = m_apdSignalListUnsortedProbabilityDelta.Value[i];
                    m_signalListRecord[i].APDMethod = m_apdSignalListUnsortedAPDMethod.Value[i];
                    m_signalListRecord[i].APDOnLimitLine = m_apdSignalListUnsortedOnLimitLine.Value[i];
                    m_signalListRecord[i].APDRbw = m_apdSignalListUnsortedRbw.Value[i];
                    m_signalListRecord[i].APDComment = m_apdSignalListUnsortedComment.Value[i];
                    // An APD date of 0 or an APD time of NaN falls back to the row's main stamp,
                    // so after a sort round trip the APD stamps are filled in.
                    if (m_apdSignalListUnsortedDate.Value[i] == 0)
                    {
                        m_signalListRecord[i].APDTimeStampDate = m_signalListRecord[i].TimeStampDate; ;
                    }
                    else
                    {
                        m_signalListRecord[i].APDTimeStampDate = m_apdSignalListUnsortedDate.Value[i];
                    }
                    if (double.IsNaN(m_apdSignalListUnsortedTime.Value[i]))
                    {
                        m_signalListRecord[i].APDTimeStampTime = m_signalListRecord[i].TimeStampTime;
                    }
                    else
                    {
                        m_signalListRecord[i].APDTimeStampTime = m_apdSignalListUnsortedTime.Value[i];
                    }
                }
            }
        }
        /// <summary>
        /// Sorts with the field comparer and, for descending order, reverses the ascending result.
        /// Array.Sort is not stable, so rows with equal keys may come out in any order.
        /// </summary>
        private void SortObjects(CompareClass pSortBy, bool pSortAscending)
        {
            Array.Sort(m_signalListRecord, pSortBy);
            if (!pSortAscending)
            {
                Array.Reverse(m_signalListRecord);
            }
        }
        /// <summary>
        /// Snaps an RBW in Hz to a power of ten: within each decade it returns the lower bound when
        /// the value is below half the upper bound, and the upper bound otherwise. For example, 200
        /// Hz gives 100, 9000 Hz gives 10000 and 120000 Hz gives 100000. Values below 10 give 1 or
        /// 10 by the same rule, and values above 1e9 or NaN give 0.
        /// </summary>
        private double GetRoundedRbw(double rbw)
        {
            if (rbw < 10)
            {
                return (rbw / 2) < 2.5 ? 1 : 10;
            }
            else if (rbw >= 10 && rbw <= 100)
            {
                return (rbw / 2) < 25 ? 10 : 100;
            }
            else if (rbw >= 100 && rbw <= 1000)
            {
                return (rbw / 2) < 250 ? 100 : 1000;
            }
            else if (rbw >= 1000 && rbw <= 10000)
            {
                return (rbw / 2) < 2500 ? 1000 : 10000;
            }
            else if (rbw >= 10000 && rbw <= 100000)
            {
                return (rbw / 2) < 25000 ? 10000 : 100000;
            }
            else if (rbw >= 100000 && rbw <= 1000000)
            {
                return (rbw / 2) < 250000 ? 100000 : 1000000;
            }
            else if (rbw >= 1000000 && rbw <= 10000000)
            {
                return (rbw / 2) < (2.5 * 1000000) ? 1000000 : 10000000;
            }
            else if (rbw >= 10000000 && rbw <= 100000000)
            {
                return (rbw / 2) < (25 * 1000000) ? 10000000 : 100000000;
            }
            else if (rbw >= 100000000 && rbw <= 1000000000)
            {
                return (rbw / 2) < (250 * 1000000) ? 100000000 : 1000000000;
            }

            return 0;
        }
        /// <summary>
        /// Divides the frequency by the snapped RBW and keeps the digits before '.' in the
        /// round-trip text, which truncates toward zero for ordinary values; 150004 / 10000 =
        /// 15.0004 gives 15.
        /// </summary>
        private double GetRoundedFreq(double freq, double roundedRbw)
        {
            return Convert.ToDouble((freq / roundedRbw).ToString("R").Split('.')[0]);
        }

        /// <summary>
        /// Rebuilds the records from storage and sorts them by the chosen key: frequency, a
        /// detector amplitude or delta, or time stamp. It then writes them back over the storage
        /// lists and copies them to display. An unrecognised key leaves the order unchanged, but
        /// the lists are still rewritten and copied.
        /// </summary>
        public void SortSignlListRecord(bool isAscending)
        {
            UpdateFreqAmpRecord();
            
            SortSignals sortBy = (SortSignals)m_sortSignals.Value;
            switch (sortBy)
            {
                case SortSignals.Freq:
                    SortObjects(new CompareClass(CompareField.Frequency), isAscending);
                    break;
                case SortSignals.DetectorAmplitude:
                    switch ((SelectDetector)m_sortByDetectorAmptd.Value)
                    {
                        case SelectDetector.Detector1: SortObjects(new CompareClass(CompareField.Amptd1), isAscending);
                            break;
                        case SelectDetector.Detector2: SortObjects(new CompareClass(CompareField.Amptd2), isAscending);
                            break;
                        case SelectDetector.Detector3: SortObjects(new CompareClass(CompareField.Amptd3), isAscending);
                            break;
                    }
                    break;
                case SortSignals.DetectorDelta:
                    switch ((SelectDetector)m_sortByDetectorDelta.Value)
                    {
                        case SelectDetector.Detector1: SortObjects(new CompareClass(CompareField.Delta1), isAscending);
                            break;
                        case SelectDetector.Detector2: SortObjects(new CompareClass(CompareField.Delta2), isAscending);
                            break;
                        case SelectDetector.Detector3: SortObjects(new CompareClass(CompareField.Delta3), isAscending);
                            break;
                    }
                    break;
                case SortSignals.Time:
                    SortObjects(new CompareClass(CompareField.TimeStamp), isAscending);
                    break;
            }

            CopySignalListRecordToUnsorted();
            CopyUnsortedToSortedList();
        }
        /// <summary>
        /// Writes each record back to storage row by row from 0. The record count equals the stored
        /// count, so no other rows are touched.
        /// </summary>
        protected void CopySignalListRecordToUnsorted()
        {
            int index = 0;
            
            foreach (SignalListRecord rec in m_signalListRecord)
            {
                m_unsortedMarkList.Value[index] = rec.Mark;
                m_unsortedFreqList.Value[index] = rec.Frequency;
                m_unsortedSameFreqIndexList.Value[index] = rec.SameFreqIndex;
                m_unsortedAmptdList.Value[index] = rec.Amplitude;
                m_unsortedSignalOnTrace.Value[index] = rec.SiganlOnTrace;
                m_unsortedSignalIndexList.Value[index] = rec.SignalListIndex;
                m_unsortedDet1AmptdList.Value[index] = rec.Amplitude1;
                m_unsortedDet2AmptdList.Value[index] = rec.Amplitude2;
                m_unsortedDet3AmptdList.Value[index] = rec.Amplitude3;
                m_unsortedDet1DeltaList.Value[index] = rec.Delta1;
                m_unsortedDet2DeltaList.Value[index] = rec.Delta2;
                m_unsortedDet3DeltaList.Value[index] = rec.Delta3;
                m_unsortedDetAmptdUseAntUnitList.Value[index] = rec.UseAntennaUnit;
                m_unsortedCompositeAmpcorList.Value[index] = rec.CompositeAmpcor;
                m_unsortedDet1LISN.Value[index] = rec.Det1LISN;
                m_unsortedDet2LISN.Value[index] = rec.Det2LISN;
                m_unsortedDet3LISN.Value[index] = rec.Det3LISN;
                m_unsortedTraceList.Value[index] = rec.WhichTrace;
                m_unsortedRbwList.Value[index] = rec.RBW;
                m_unsortedRbwxList.Value[index] = rec.RBWX;
                m_unsortedRbwTypeList.Value[index] = rec.RBWType;
                m_unsortedSelectList[index].Value = rec.Select;
                m_unsortedSignalListTime.Value[index] = rec.TimeStampTime;
                m_unsortedSignalListDate.Value[index] = rec.TimeStampDate;
                m_unsortedSignalListComment.Value[index] = rec.Comment;

                if (m_apdLicense)
                {
                    m_apdSignalListUnsortedMark.Value[index] = rec.APDMark;
                    m_apdSignalListUnsortedTrace.Value[index] = rec.APDWhichTrace;
                    m_apdSignalListUnsortedDistLevel.Value[index] = rec.APDDistLevel;
                    m_apdSignalListUnsortedProbability.Value[index] = rec.APDPrblty;
                    m_apdSignalListUnsortedAPDMethod.Value[index] = rec.APDMethod;
                    m_apdSignalListUnsortedDistLevelDelta.Value[index] = rec.APDDistLevelDelta;
                    m_apdSignalListUnsortedProbabilityDelta.Value[index] = rec.APDPrbltyDelta;
                    m_apdSignalListUnsortedOnLimitLine.Value[index] = rec.APDOnLimitLine;
                    m_apdSignalListUnsortedRbw.Value[index] = rec.APDRbw;
                    m_apdSignalListUnsortedTime.Value[index] = rec.APDTimeStampTime;
                    m_apdSignalListUnsortedDate.Value[index] = rec.APDTimeStampDate;
                    m_apdSignalListUnsortedComment.Value[index] = rec.APDComment;
                }
                index++;
            }
        }

        protected void PromptSignalNotInListMsg()
        {
                m_msgService.PostErrorMsg((ScpiStatusNumber)(-200),
                    m_resources.GetMessage("EMIReceiver.SignalSelectedNotInList"));
        }

        /// <summary>
        /// Clears the select flag of a 1-based row in both sets; a value of 0 or less clears row 0.
        /// </summary>
        public void UnselectSignalList(int currSelectIndex)
        {
            int index = (currSelectIndex <= 0) ? 0 : currSelectIndex - 1;
            m_selectList[index].Value = false;
            m_unsortedSelectList[index].Value = false;
        }

        /// <summary>
        /// Reads the Auto Sort switch on each call. When on, it sorts by the current key and order;
        /// when off, it only copies storage to display, keeping insertion order. It persists in
        /// both cases.
        /// </summary>
        public void PerformSortingNotSelect()
        {
            if (m_data.SafeGet<IBooleanParameter>("Auto Sort").Value)
            {
                if (m_sortOrder.Value.Equals(SortOrder.Ascending))
                {
                    SortSignlListRecord(true);
                }
                else
                {
                    SortSignlListRecord(false);
                }
            }
            else
            {
                CopyUnsortedToSortedList();
            }
            m_app.SavePowerOnPersistents();
        }
        /// <summary>
        /// Copies the first stored-count rows from storage to display, re-applying each row's
        /// detector amplitude unit and, when APD is available, the current Y axis unit on APD
        /// levels. Rows beyond the count are not touched.
        /// </summary>
        public virtual void CopyUnsortedToSortedList()
        {
            for (int i = 0; i < m_numberOfUnsortedSignals.Value; i++)
            {
                m_markList.Value[i] = m_unsortedMarkList.Value[i];
                m_freqList.Value[i] = m_unsortedFreqList.Value[i];
                m_sameFreqIndexList.Value[i] = m_unsortedSameFreqIndexList.Value[i];
                m_amptdList.Value[i] = m_unsortedAmptdList.Value[i];
                m_signalOnTrace.Value[i] = m_unsortedSignalOnTrace.Value[i];
                m_signalIndexList.Value[i] = m_unsortedSignalIndexList.Value[i];
                m_det1AmptdList.Value[i] = m_unsortedDet1AmptdList.Value[i];
                m_det2AmptdList.Value[i] = m_unsortedDet2AmptdList.Value[i];
                m_det3AmptdList.Value[i] = m_unsortedDet3AmptdList.Value[i];
                m_det1DeltaList.Value[i] = m_unsortedDet1DeltaList.Value[i];
                m_det2DeltaList.Value[i] = m_unsortedDet2DeltaList.Value[i];
                m_det3DeltaList.Value[i] = m_unsortedDet3DeltaList.Value[i];
                m_detAmptdUseAntUnitList.Value[i] = m_unsortedDetAmptdUseAntUnitList.Value[i];
                m_compositeAmpcorList.Value[i] = m_unsortedCompositeAmpcorList.Value[i];
                // The row's use-antenna-unit flag is copied just above, so the unit chosen here
                // follows the new row, not the one previously displayed.
                m_det1AmptdList.Value.AmplitudeUnit[i] = m_detAmptdUseAntUnitList.Value[i]
                            ? m_lastAntennaYAxisUnit.Value
                            : m_lastNonAntennaYAxisUnit.Value;
                m_det2AmptdList.Value.AmplitudeUnit[i] = m_detAmptdUseAntUnitList.Value[i]
                            ? m_lastAntennaYAxisUnit.Value
                            : m_lastNonAntennaYAxisUnit.Value;
                m_det3AmptdList.Value.AmplitudeUnit[i] = m_detAmptdUseAntUnitList.Value[i]
                            ? m_lastAntennaYAxisUnit.Value
                            : m_lastNonAntennaYAxisUnit.Value;
                m_traceList.Value[i] = m_unsortedTraceList.Value[i];
                m_Det1LISN.Value[i] = m_unsortedDet1LISN.Value[i];
                m_Det2LISN.Value[i] = m_unsortedDet2LISN.Value[i];
                m_Det3LISN.Value[i] = m_unsortedDet3LISN.Value[i];
                m_rbwList.Value[i] = m_unsortedRbwList.Value[i];
                m_rbwxList.Value[i] = m_unsortedRbwxList.Value[i];
                m_rbwTypeList.Value[i] = m_unsortedRbwTypeList.Value[i];
                m_selectList[i].Value = m_unsortedSelectList[i].Value;
                m_signalListTime.Value[i] = m_unsortedSignalListTime.Value[i];
                m_signalListDate.Value[i] = m_unsortedSignalListDate.Value[i];
                m_signalListComment.Value[i] = m_unsortedSignalListComment.Value[i];

                if (m_apdLicense)
                {
                    m_apdSignalListMark.Value[i] = m_apdSignalListUnsortedMark.Value[i];
                    m_apdSignalListTrace.Value[i] = m_apdSignalListUnsortedTrace.Value[i];
                    m_apdSignalListDistLevel.Value[i] = m_apdSignalListUnsortedDistLevel.Value[i];
                    m_apdSignalListDistLevel.Value.AmplitudeUnit[i] = m_yAxisUnit.Value;
                    m_apdSignalListProbability.Value[i] = m_apdSignalListUnsortedProbability.Value[i];
                    m_apdSignalListAPDMethod.Value[i] = m_apdSignalListUnsortedAPDMethod.Value[i];
                    m_apdSignalListDistLevelDelta.Value[i] = m_apdSignalListUnsortedDistLevelDelta.Value[i];
                    m_apdSignalListProbabilityDelta.Value[i] = m_apdSignalListUnsortedProbabilityDelta.Value[i];
                    m_apdSignalListDate.Value[i] = m_apdSignalListUnsortedDate.Value[i];
                    m_apdSignalListTime.Value[i] = m_apdSignalListUnsortedTime.Value[i];
                    m_apdSignalListOnLimitLine.Value[i] = m_apdSignalListUnsortedOnLimitLine.Value[i];
                    m_apdSignalListRbw.Value[i] = m_apdSignalListUnsortedRbw.Value[i];
                    m_apdSignalListComment.Value[i] = m_apdSignalListUnsortedComment.Value[i];
                }
            }

            // The display count is written after all rows are copied;
            // OnNumberOfSignals_ValueChanged is subscribed to it and resets the selection range.
            m_numberOfSignals.Value = m_numberOfUnsortedSignals.Value;
        }
        /// <summary>
        /// Converts storage detector amplitudes to or from a per-MHz form using each row's own RBW,
        /// with conversionType giving the direction. APD levels use the row's APD RBW, or the
        /// current RBW when that is NaN. Only the storage lists change, so callers copy or sort
        /// afterward.
        /// </summary>
        public void ConvertPerMHzDetectorAmplitudeList(bool conversionType)
        {
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                m_unsortedDet1AmptdList.Value[i] = PerMHzUtilities.ConvertToOrFromPerMHzValue(m_unsortedRbwList.Value[i], m_unsortedDet1AmptdList.Value[i], conversionType);
                m_unsortedDet2AmptdList.Value[i] = PerMHzUtilities.ConvertToOrFromPerMHzValue(m_unsortedRbwList.Value[i], m_unsortedDet2AmptdList.Value[i], conversionType);
                m_unsortedDet3AmptdList.Value[i] = PerMHzUtilities.ConvertToOrFromPerMHzValue(m_unsortedRbwList.Value[i], m_unsortedDet3AmptdList.Value[i], conversionType);

                // The APD flag is read again from the platform database for each row, not taken
                // from m_apdLicense.
                Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
                bool apdLicense = platformDatabase.SafeGet<bool>("ApdAvailable");
                if (apdLicense)
                {
                    var unsortedApdRb = double.IsNaN(m_apdSignalListUnsortedRbw.Value[i]) ? m_data.SafeGet<IFrequencyParameter>("Resolution Band Width").Value
                        : m_apdSignalListUnsortedRbw.Value[i];
                    m_apdSignalListUnsortedDistLevel.Value[i] = PerMHzUtilities.ConvertToOrFromPerMHzValue(unsortedApdRb, m_apdSignalListUnsortedDistLevel.Value[i], conversionType);
                }
            }
        }

        /// <summary>
        /// Handles changes to the Y axis unit and to the display frequency list. Once power-on
        /// recall is done, it asks whether the new unit needs a per-MHz conversion relative to the
        /// last non-antenna unit, and converts and re-sorts if so. It then records the new unit as
        /// the last antenna or non-antenna unit, switches the other one to the matching per-MHz or
        /// plain form, and re-applies the row units.
        /// </summary>
        private void OnYAxisUnit_ValueChanged(object sender, EventArgs e)
        {
            var powerOnRecallDone = m_data.SafeGet<IBooleanParameter>("PonPersistentRecallDone");
            if (powerOnRecallDone.Value)
            {
                // The comparison must use the last non-antenna unit before it is overwritten
                // below.
                bool? conversionType = PerMHzUtilities.TypeOfPerMHzConversionNeeded(m_lastNonAntennaYAxisUnit.Value, m_yAxisUnit.Value);
                if (conversionType.HasValue)
                {
                    ConvertPerMHzDetectorAmplitudeList(conversionType.Value);
                    PerformSortingNotSelect();
                }
            }
            // An antenna unit becomes the last antenna unit, while the last non-antenna unit keeps
            // its kind but follows the new unit's per-MHz state; the else branch is the mirror
            // case.
            if (EmiUtilities.IsAntennaUnit(m_yAxisUnit))
            {
                m_lastAntennaYAxisUnit.Value = m_yAxisUnit.Value;
                m_lastNonAntennaYAxisUnit.Value = PerMHzUtilities.IsPerMHz(m_yAxisUnit.Value)
                                                  ? PerMHzUtilities.GetPerMHzUnit(m_lastNonAntennaYAxisUnit.Value, false)
                                                  : PerMHzUtilities.GetNonPerMHzUnit(m_lastNonAntennaYAxisUnit.Value, false);
            }
            else
            {
                m_lastNonAntennaYAxisUnit.Value = m_yAxisUnit.Value;
                m_lastAntennaYAxisUnit.Value = PerMHzUtilities.IsPerMHz(m_yAxisUnit.Value)
                                               ? PerMHzUtilities.GetPerMHzUnit(m_lastAntennaYAxisUnit.Value, false)
                                               : PerMHzUtilities.GetNonPerMHzUnit(m_lastAntennaYAxisUnit.Value, false);
            }
            SynchAmplitudeUnit();
        }
        /// <summary>
        /// Reacts only when a row's select flag turns on: it widens the selection maximum if
        /// needed, sets the 1-based selection to that row and couples the center frequency. The
        /// selection parameter's own handler then clears the previous row's flags.
        /// </summary>
        private void OnSignalListSelect_ValueChanged(object sender, EventArgs e)
        {
            int changedIndex = m_selectList.FindIndex(sender);
            if (m_selectList[changedIndex].Value)
            {
                if (m_selectedSignal.MaxValue < (changedIndex + 1))
                {
                    m_selectedSignal.MaxValue = changedIndex + 1;
                }
                m_selectedSignal.Value = changedIndex + 1;
                CoupleSelectedSignalToCF();
            }
        }
        /// <summary>
        /// Clears the previous selection's row in both select sets, mapping 0 to row 0, and sets
        /// the flags of the new selection's row. When the list has rows and the selection is 0, the
        /// minimum rises to 1.
        /// </summary>
        private void OnSelectedSignal_ValueChanged(object sender, EventArgs e)
        {
            if (m_numberOfSignals.Value != 0 && m_selectedSignal.Value == 0)
            {
                m_selectedSignal.MinValue = 1;
            }
            int prevSelected = (m_selectedSignal.PreviousValue <= 0) ? 0 : m_selectedSignal.PreviousValue - 1;
            m_selectList[prevSelected].Value = false;
            m_unsortedSelectList[prevSelected].Value = false;
            if (m_selectedSignal.Value > 0)
            {
                m_selectList[m_selectedSignal.Value - 1].Value = true;
                m_unsortedSelectList[m_selectedSignal.Value - 1].Value = true;
            }
        }
        /// <summary>
        /// Maintain selected Signal values
        /// </summary>
        private void OnNumberOfSignals_ValueChanged(object sender, EventArgs e)
        {
            // Under the shared lock, an empty list gets a selection range of 0 to 0, and otherwise
            // the range is 1 to count.
            lock (m_stateLock)
            {
                if (m_numberOfSignals.Value == 0)
                {
                    m_selectedSignal.MinValue = 0;
                    m_selectedSignal.MaxValue = 0;
                    return;
                }
                m_selectedSignal.MaxValue = m_numberOfSignals.Value;
                m_selectedSignal.MinValue = 1;
            }
        }
    }
}
