/*
 * Holds the parameter set for a disturbance list made of three tables: a sorted table, an unsorted
 * table and an exception table. Each table is a group of parallel per-row columns capped at
 * MAX_NUM_OF_SIGNAL rows, and the set also carries sort, delete-all and zoom controls. The
 * constructor builds each column from a prefilled default array, registers the immediate actions
 * in the measurement's data dictionary and binds the sort and delete SCPI commands. ConnectScpi
 * then adds the zoom and comment commands to the tree. Callbacks read shared settings back from
 * the data dictionary by key, hand sorting and clearing to the measurement's list data handler,
 * and persist power-on state afterwards. Zoom in and zoom out share m_distZoomNum as a stack depth
 * into the dictionary arrays that store earlier x-axis reference and scale values.
 */
using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// State factory named by the measurement node plus a fixed suffix, so each measurement node
    /// gets its own factory name. It owns the list parameters and implements the callbacks bound to
    /// them.
    /// </summary>
    public class DistListStateFactory : StateFactoryBase
    {
        /// <summary>Data dictionary containing the members of the state and factory.</summary>
        IDataDictionary m_data;
        /// <summary>
        /// The same object as the constructor's measurement argument, cast to its concrete type.
        /// Callbacks reach DistListDataHandler, DanClickAnalysis and SavePowerOnPersistents through
        /// it.
        /// </summary>
        private DanMeasurement m_danMeas;
        /// <summary>
        // Dist List table
        /// </summary>
        IIntParameter m_numOfDisturbances;
        /// <summary>
        /// Per-row selection flags for the sorted table, one for each of the MAX_NUM_OF_SIGNAL
        /// possible rows, all defaulting to false.
        /// </summary>
        IBooleanParameterArray m_selectList;

        //Column Data
        SAListParameter<double> m_pkDistList;
        /// <summary>
        /// Sorted-table columns: row i of every column belongs to the same disturbance.
        /// EditSignalComment relies on this when it pairs location, date, time and millisecond at
        /// one row index.
        /// </summary>
        SAListParameter<double> m_qpdDistList;
        SAListParameter<double> m_distDuration;
        SAListParameter<string> m_typeOfDist;
        SAListParameter<double> m_distListTime;
        SAListParameter<int> m_distListDate;
        SAListParameter<string> m_distListComment;
        SAListParameter<int> m_distLocation;
        SAListParameter<int> m_traceLength;
        SAListParameter<int> m_exceptionKey;
        SAListParameter<int> m_milisecond;
        SAListParameter<double> m_distRelativeTime;

        /// <summary>
        /// Unsorted Dist List table
        /// </summary>
        IIntParameter m_numOfUnsortedDists;
        /// <summary>
        /// Per-row selection flags for the unsorted table; PerformSorting sets the flag of the
        /// newest unsorted row before a sort.
        /// </summary>
        IBooleanParameterArray m_unsortedSelectList;

        //Column Data
        SAListParameter<double> m_unsortedDistDuration;
        SAListParameter<string> m_unsortedTypeOfDist;
        SAListParameter<double> m_unsortedPkAmptdList;
        SAListParameter<double> m_unsortedQpdAmptdList;
        SAListParameter<double> m_unsortedDistListTime;
        SAListParameter<int> m_unsortedDistListDate;
        SAListParameter<string> m_unsortedDistListComment;
        SAListParameter<int> m_unsortedDistLocation;
        SAListParameter<int> m_unsortedTraceLength;
        SAListParameter<int> m_unsoftedExceptionKey;
        SAListParameter<int> m_unsortedMilisecond;
        SAListParameter<double> m_unsortedDistRelativeTime;

        /// <summary>
        // Dist List table info 
        /// </summary>
        IIntParameter m_selectedDist;
        IAmplitudeUnitParameter m_yAxisUnit;

        //Column Data
        SAListParameter<double> m_exceptionPkDistList;
        SAListParameter<double> m_exceptionQpdDistList;
        SAListParameter<double> m_exceptionDistDuration;
        SAListParameter<int> m_exceptionDistLocation;
        SAListParameter<int> m_exceptionTraceLength;
        SAListParameter<int> m_exceptionDistDate;
        SAListParameter<int> m_exceptionDistMilisecond;
        SAListParameter<double> m_exceptionDistRelativeTime;
        SAListParameter<double> m_exceptionDistTime;

        /// <summary>Column Sort Data</summary>
        IEnumParameter m_sortDists;
        IEnumParameter m_sortByDetectorAmptd;
        IEnumParameter m_sortOrder;
        IEnumParameter _sortBy;
        IBooleanParameter m_autoSort;
        ImmediateAction m_performDistSorting;
        #region Delete All Distributions

        ///<summary>
        /// Delete All Dist
        ///</summary>
        ImmediateAction m_deleteAllDists;
        #endregion

        /// <summary>
        /// Signal List loaded state
        /// </summary>
        IBooleanParameter m_distListLoaded;

        #region Selected Distribution Zoom Out

        /// <summary>
        /// Zoom into each selected Distribution
        /// </summary>
        ImmediateAction m_selectedDistZoom;

        /// <summary>
        /// Zoom out to prior view for each selected Distribution
        /// </summary>
        ImmediateAction m_distZoomOut;

        /// <summary>
        /// Check if signal is the most zoomed in view. If it is, this will be true.
        /// </summary>
        IBooleanParameter m_distAtFullZoom;

        /// <summary>
        /// Store number of zoom actions done to signal for zoom out to be able to get correct values
        /// </summary>
        IIntParameter m_distZoomNum;

        /// <summary>
        /// Store prior start values for zoom out.
        /// </summary>
        IFrequencyParameterArray m_distZoomPrevStart;

        /// <summary>
        /// Store prior stop values for zoom out.
        /// </summary>
        IFrequencyParameterArray m_distZoomPrevStop;

        #endregion

        /// <summary>Hold IResourceManager object containing DAN resource strings.</summary>
        private ISAResourceManager m_resources;

        /// <summary>The application's IMessageService for pushing errors to StatusBar and Audit Log.</summary>
        private IMessageService _msgService;

        /// <summary>
        /// Delegate signatures used only to wrap callbacks for SCPI actions in ConnectScpi: zoom
        /// out takes no argument, zoom takes a 1-based disturbance number, and comment edit and
        /// query take that number.
        /// </summary>
        private delegate void Delegate_DistZoomOut();
        private delegate void Delegate_SelectedSignal(int distNum);
        private delegate void EditSignalCommentDelegate(int num, string name);
        private delegate string GetSignalCommentDelegate(int num);

        /// <summary>
        /// Capacity shared by every list column and selection array, and the upper bound of both
        /// disturbance counts; a row index is valid from 0 to 1999.
        /// </summary>
        private const int MAX_NUM_OF_SIGNAL = 2000;

        /// <summary>Callback method delegate for immediate action set commands</summary>
        public delegate void ImmediateActionDelegate();
        /// <summary>Measurement node string used in SCPI commands.</summary>
        string m_measNode;
        /// <summary>
        /// Constructor for DistListStateFactory class.
        /// </summary>
        /// <param name="theMeas">Measurement that is using the State Machine.</param>
        /// <param name="measNode">string of measurement node</param>
        public DistListStateFactory(IMeasurement theMeas, string measNode)
            : base(measNode + "SignalListStateFactory")
        {
            //Store reference and add Member Factories
            m_data = ((IDataContainer) theMeas).DataDictionary;
            //Scpi command to name of factory.
            m_measNode = measNode;
            // Both casts on this and the line above throw InvalidCastException if the measurement
            // is not a DanMeasurement that also exposes IDataContainer.
            m_danMeas = (DanMeasurement)theMeas;

            //Y axis units
            m_yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);

            //Get resource object from the resource manager
            ISAResourceManagerFactory resourceFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Error texts posted by the comment and delete-all callbacks are looked up in this
            // resource manager with keys prefixed by the same resource set name.
            m_resources = resourceFactory.GetResourceManager("EMIReceiver");
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();

            // Column Data delegate
            System.Func<double> doubleFunc = () => { return Double.NaN; };
            System.Func<string> stringFunc = () => { return string.Empty; };
            System.Func<int> intFunc = () => { return 0; };

            // Each column gets its own default ColumnData built by CreateColumnData, so every
            // table starts with MAX_NUM_OF_SIGNAL prefilled entries rather than an empty list.
            ColumnData<double> defaultPkSignalList = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultQpdSignalList = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultDistDuration = CreateColumnData<double>(doubleFunc);
            ColumnData<string> defaultSigType = CreateColumnData<string>(stringFunc);
            ColumnData<double> defaultSignalListTime = CreateColumnData<double>(doubleFunc);
            ColumnData<int> defaultSignalListDate = CreateColumnData<int>(intFunc);
            ColumnData<string> defaultSignalListComment = CreateColumnData<string>(stringFunc);
            ColumnData<int> defaultSignalLocation = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultTraceLength = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultExceptionKey = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultMilisecond = CreateColumnData<int>(intFunc);
            ColumnData<double> defaultDistRelativeTime = CreateColumnData<double>(doubleFunc);

            // Defaults for the unsorted table, built the same way and kept separate from the
            // sorted table's defaults.
            ColumnData<double> defaultUnsortedPkAmptd = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultUnsortedQpdAmptd = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultUnsortedDistDuration = CreateColumnData<double>(doubleFunc);
            ColumnData<string> defaultUnsortedSignalType = CreateColumnData<string>(stringFunc);
            ColumnData<double> defaultUnsortedTime = CreateColumnData<double>(doubleFunc);
            ColumnData<int> defaultUnsortedDate = CreateColumnData<int>(intFunc);
            ColumnData<string> defaultUnsortedComment = CreateColumnData<string>(stringFunc);
            ColumnData<int> defaultUnsortedLocation = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultUnsortedTraceLength = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultUnsortedExceptionKey = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultUnsortedMilisecond = CreateColumnData<int>(intFunc);
            ColumnData<double> defaultUnsortedDistRelativeTime = CreateColumnData<double>(doubleFunc);

            // Defaults for the exception table, which has a location and time but no type, comment
            // or exception-key column.
            ColumnData<double> defaultUnsortedExceptionPkAmptd = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultUnsortedExceptionQpdAmptd = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultUnsortedExceptionDuration = CreateColumnData<double>(doubleFunc);
            ColumnData<int> defaultUnsortedExceptionLocation = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultUnsortedExceptionTraceLength = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultUnsortedExceptionDate = CreateColumnData<int>(intFunc);
            ColumnData<int> defaultUnsortedExceptionMilisecond = CreateColumnData<int>(intFunc);
            ColumnData<double> defaultUnsortedExceptionRelativeTime = CreateColumnData<double>(doubleFunc);
            ColumnData<double> defaultUnsortedExceptionTime = CreateColumnData<double>(doubleFunc);

            #region Selected Distribution Parameters

            // Selected disturbance number read by DoSelectedDistZoom; as set here its range is
            // fixed at 0 to 0, and knob and step changes move it by 1.
            m_selectedDist = new IntParameter
            {
                Key = NameStrings.SelectedDist,
                SaveRecallType = SaveRecallType.CheckForAdvancedMode,
                DefaultValue = 0,
                MinValue = 0,
                MaxValue = 0,
                DisplayName = "Select Signal",
                RpgTicksPerRevolution = 24,
                RpgProvider = new LinearSequenceProvider(1),
                StepProvider = new LinearSequenceProvider(1),
            };

            // Row count of the sorted table, from 0 to MAX_NUM_OF_SIGNAL. Callbacks treat 0 as an
            // empty list and use the count as the highest valid 1-based disturbance number.
            m_numOfDisturbances = new IntParameter
            {
                Key = NameStrings.NumberOfDists,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                MinValue = 0,
                MaxValue = MAX_NUM_OF_SIGNAL,
                DefaultValue = 0
            };

            m_selectList = new BooleanParameterArray
            {
                Size = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistListSelect,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
            };
            // Sets the default of each of the 2000 selection flags to false, so a preset clears
            // every selection.
            for (int index = 0; index < MAX_NUM_OF_SIGNAL; index++)
            {
                m_selectList[index].DefaultValue = false;
            }
            
            // default value
            defaultDistDuration.FormatString = "{0:F4}s";
            // Duration column for the sorted table, using the seconds format set just above; like
            // the other columns it is persisted across power cycles.
            m_distDuration = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistDuration,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultDistDuration,
                Value = defaultDistDuration
            };

            // default value
            defaultPkSignalList.FormatString = "{0:A5}dBm";
            // Peak and quasi-peak amplitude columns use the same dBm format string, so the two
            // detector columns render alike.
            m_pkDistList = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistListPkAmptd,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultPkSignalList,
                Value = defaultPkSignalList
            };

            // default value
            defaultQpdSignalList.FormatString = "{0:A5}dBm";
            m_qpdDistList= new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistListQpdAmptd ,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultQpdSignalList,
                Value = defaultQpdSignalList
            };

            // default value
            m_typeOfDist = new SAListParameter<string>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.TypeOfDist,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultSigType,
                Value = defaultSigType
            };

            // default value
            defaultSignalListTime.FormatString = "{00:00:00:00}";
            // Time-of-day column; EditSignalComment compares these doubles with == when it pairs
            // sorted and unsorted rows, so both tables must hold identical values for the same
            // disturbance.
            m_distListTime = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistListTime,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultSignalListTime,
                Value = defaultSignalListTime
            };

            // default value
            m_distListDate = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistListDate,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultSignalListDate,
                Value = defaultSignalListDate
            };

            // default value
            m_distListComment = new SAListParameter<string>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistListComment,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultSignalListComment,
                Value = defaultSignalListComment
            };

            // default value
            m_distLocation = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistLocation,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultSignalLocation,
                Value = defaultSignalLocation
            };

            // default list
            m_distRelativeTime = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.DistRelativeTime,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultDistRelativeTime,
                Value = defaultDistRelativeTime
            };

            // default list
            m_milisecond = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.Milisecond,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultMilisecond,
                Value = defaultMilisecond
            };

            // default list
            m_traceLength = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.TraceLength,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultTraceLength,
                Value = defaultTraceLength
            };

            // default list
            m_exceptionKey = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionKey,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultExceptionKey,
                Value = defaultExceptionKey
            };

            #endregion

            #region Unsorted Distribution Parameters
            // Row count of the unsorted table. It bounds the search in EditSignalComment, and
            // PerformSorting uses it to locate the newest row.
            m_numOfUnsortedDists = new IntParameter
            {
                Key = NameStrings.UnsortedNumberOfDists,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                MinValue = 0,
                MaxValue = MAX_NUM_OF_SIGNAL,
                DefaultValue = 0
            };

            // Selection flags for the unsorted table, cleared to false by the loop below in the
            // same way as the sorted table.
            m_unsortedSelectList = new BooleanParameterArray
            {
                Size = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistListSelect,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
            };
            for (int index = 0; index < MAX_NUM_OF_SIGNAL; index++)
            {
                m_unsortedSelectList[index].DefaultValue = false;
            }

            // default value
            defaultUnsortedDistDuration.FormatString = "{0:F4}s";
            // The unsorted table repeats the sorted table's columns, keys and formats under its
            // own keys. It keeps rows in arrival order while the sorted table is rebuilt from it.
            m_unsortedDistDuration = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistDuration,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedDistDuration,
                Value = defaultUnsortedDistDuration
            };

            // Same dBm format as the sorted peak column, so a row renders identically in both
            // tables.
            defaultUnsortedPkAmptd.FormatString = "{0:A5}dBm";
            m_unsortedPkAmptdList = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistListPkAmptd,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedPkAmptd,
                Value = defaultUnsortedPkAmptd
            };

            // default value
            defaultUnsortedQpdAmptd.FormatString = "{0:A5}dBm";
            m_unsortedQpdAmptdList = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistListQpdAmptd,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedQpdAmptd,
                Value = defaultUnsortedQpdAmptd
            };

            // default value
            m_unsortedTypeOfDist = new SAListParameter<string>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedTypeOfDist,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedSignalType,
                Value = defaultUnsortedSignalType
            };

            // default value
            m_unsortedDistListTime = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistListTime,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedTime,
                Value = defaultUnsortedTime
            };

            // default value
            m_unsortedDistListDate = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistListDate,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedDate,
                Value = defaultUnsortedDate
            };

            // default value
            m_unsortedDistListComment = new SAListParameter<string>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistListComment,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedComment,
                Value = defaultUnsortedComment
            };

            // default value
            m_unsortedDistLocation = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistLocation,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedLocation,
                Value = defaultUnsortedLocation
            };

            // default list
            m_unsortedTraceLength = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedTraceLength,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedTraceLength,
                Value = defaultUnsortedTraceLength
            };

            // default value
            m_unsoftedExceptionKey = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedExceptionKey,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionKey,
                Value = defaultUnsortedExceptionKey
            };

            // default value
            m_unsortedMilisecond = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedMilisecond,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedMilisecond,
                Value = defaultUnsortedMilisecond
            };

            // default value
            m_unsortedDistRelativeTime = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.UnsortedDistRelativeTime,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedDistRelativeTime,
                Value = defaultUnsortedDistRelativeTime
            };
            #endregion

            #region sort
            // Auto sort switch, saved with marker state. DoSort and PerformSortingNotSelect read
            // the AutoSort key from the data dictionary and decide from it whether to sort.
            m_autoSort = new BooleanParameter
            {
                Key = NameStrings.AutoSort,
                SaveRecallType = SaveRecallType.MarkersState,
                DefaultValue = true,
                Value = true
            };

            // Binds the switch to :CALCulate:<node>:DLISt:SORT:AUTO, where <node> is the
            // measurement node passed to the constructor.
            SetScpiCommand(m_autoSort, ":CALCulate:" + measNode + ":DLISt:SORT:AUTO");


            // Sort key type, defaulting to time; it is separate from m_sortOrder, which only
            // chooses the ascending or descending direction.
            m_sortDists = new EnumParameter<SortDisturbances>(true)
            {
                DefaultValue = SortDisturbances.Time,
                Value = SortDisturbances.Time, 
                Key = NameStrings.SortDisturbances, 
                SaveRecallType = SaveRecallType.MarkersState
            }; //do not confuse this sorting type with sorting order (Ascending/Descending).

            SetScpiCommand(m_sortDists, ":CALCulate:" + measNode + ":DLISt:SORT:TYPE");

            // Chooses which detector amplitude the sort uses when sorting by amplitude; it
            // defaults to peak.
            m_sortByDetectorAmptd = new EnumParameter<SelectDetector>(true)
            {
                DefaultValue = SelectDetector.Peak,
                Value = SelectDetector.Peak,
                Key = NameStrings.SortByDetectorAmptd, 
                SaveRecallType = SaveRecallType.MarkersState
            };

            SetScpiCommand(m_sortByDetectorAmptd, ":CALCulate:" + measNode + ":DLISt:SORT:DAMPlitude" );

            // DoSort and PerformSortingNotSelect map Ascending to SortDistListRecord(true) and any
            // other value to SortDistListRecord(false).
            m_sortOrder = new EnumParameter<SortOrder>(true)
            {
                DefaultValue = SortOrder.Ascending,
                Value = SortOrder.Ascending,
                Key = NameStrings.SortOrder,
                SaveRecallType = SaveRecallType.MarkersState
            };

            SetScpiCommand(m_sortOrder, ":CALCulate:" + measNode + ":DLISt:SORT:ORDer");

            /// set up sort lists, immediate action for perform sort
            m_performDistSorting = new ImmediateAction();
            // The sort action is registered in the data dictionary before its callback is set;
            // running it calls DoSort, which does nothing while auto sort is off.
            m_data.Add(NameStrings.PerformDistSorting, m_performDistSorting);
            m_performDistSorting.CallbackDelegate = new ImmediateActionDelegate(this.DoSort);
            
            // The IMMediate node is optional in the SCPI header, so the command works with or
            // without that final keyword.
            SetScpiCommand(m_performDistSorting, ":CALCulate:" + m_measNode + ":DLISt:SORT[:IMMediate]");

            //dist list sorting
            _sortBy = new EnumParameter<DanListSortBy>(true)
            {
                Key = "SortBy",
                DefaultValue = DanListSortBy.Time,
                Value = DanListSortBy.Time,
                SaveRecallType = SaveRecallType.MarkersState
            };
            
            // Delete-all action; DoDeleteAllDists posts an error on an empty list and otherwise
            // clears every disturbance through the data handler.
            m_deleteAllDists = new ImmediateAction();
            m_data.Add(NameStrings.DeleteAllDists, m_deleteAllDists);
            m_deleteAllDists.CallbackDelegate = new ImmediateActionDelegate(this.DoDeleteAllDists);

            // Binds delete-all to :CALCulate:<node>:DLISt:DELete:ALL.
            SetScpiCommand(m_deleteAllDists, ":CALCulate:" + m_measNode + ":DLISt:DELete:ALL");

            #endregion sort

            /// signal list loaded
            m_distListLoaded = new BooleanParameter
            {
                Key = NameStrings.DistListLoaded,
                SaveRecallType = SaveRecallType.None,
                DefaultValue = false,
                Value = false
            };


            #region Selected Distribution Parameters
            // Zoom-in action for the selected disturbance. When the action is disabled it reports
            // the common function-not-on message; when run it calls DoSelectedDistZoom.
            m_selectedDistZoom = new ImmediateAction();
            m_data.Add(NameStrings.SelectedDistZoom, m_selectedDistZoom);
            m_selectedDistZoom.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.MeasFunctionNotOn);
            m_selectedDistZoom.CallbackDelegate = new ImmediateActionDelegate(DoSelectedDistZoom);

            // Zoom-out action; its SCPI form is added later in ConnectScpi as the OUT child of
            // ZOOM.
            m_distZoomOut = new ImmediateAction();
            m_data.Add(NameStrings.DistZoomOut, m_distZoomOut);
            m_distZoomOut.CallbackDelegate = new ImmediateActionDelegate(DoDistZoomOut);

            // Set by each zoom in and zoom out after it changes the scale. While true, DoDistZoom
            // refuses to zoom in further and posts an error.
            m_distAtFullZoom = new BooleanParameter
            {
                Key = NameStrings.DistAtFullZoom,
                DefaultValue = false,
                SaveRecallType = SaveRecallType.MarkersState,
            };

            // Zoom depth, which doubles as the next free slot in the stored previous-value arrays.
            // Zoom in writes slot n and then increments n; zoom out decrements n and then reads
            // slot n. For example, after two zoom-ins n is 2 and slots 0 and 1 are filled, and one
            // zoom out sets n to 1 and restores slot 1.
            m_distZoomNum = new IntParameter
            {
                Key = NameStrings.DistZoomNum,
                Value = 0,
                DefaultValue = 0,
                MaxValue = 5, // Maximum amount of times it can zoom in
                SaveRecallType = SaveRecallType.None
            };

            // Start and stop storage sized to DanMeasurement.MAX_ZOOM_NUM and not saved; the zoom
            // callbacks here store their values in the PrevXRef and PrevXScalePerDiv dictionary
            // arrays.
            m_distZoomPrevStart = new FrequencyParameterArray
            {
                Key = NameStrings.DistZoomOutPrevStart,
                SaveRecallType = SaveRecallType.None,
                Size = DanMeasurement.MAX_ZOOM_NUM
            };

            m_distZoomPrevStop = new FrequencyParameterArray
            {
                Key = NameStrings.DistZoomOutPrevStop,
                SaveRecallType = SaveRecallType.None,
                Size = DanMeasurement.MAX_ZOOM_NUM
            };

            #endregion

            #region Exception List

            // Exception-table columns, built from the exception defaults and persisted across
            // power cycles like the other tables.
            m_exceptionDistDuration= new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistDuration,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionDuration,
                Value = defaultUnsortedExceptionDuration
            };

            m_exceptionPkDistList = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistListPkAmptd,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionPkAmptd,
                Value = defaultUnsortedExceptionPkAmptd
            };

            m_exceptionQpdDistList = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistListQpdAmptd,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionQpdAmptd,
                Value = defaultUnsortedExceptionQpdAmptd
            };

            m_exceptionDistLocation = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistLocation,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionLocation,
                Value = defaultUnsortedExceptionLocation
            };

            m_exceptionTraceLength = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionTraceLength,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionTraceLength,
                Value = defaultUnsortedExceptionTraceLength
            };

            m_exceptionDistRelativeTime = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistRelativeTime,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionRelativeTime,
                Value = defaultUnsortedExceptionRelativeTime
            };

            // default value
            m_exceptionDistDate = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistDate,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionDate,
                Value = defaultUnsortedExceptionDate
            };

            // default value
            m_exceptionDistTime = new SAListParameter<double>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistTime,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionTime,
                Value = defaultUnsortedExceptionTime
            };

            // default value
            m_exceptionDistMilisecond = new SAListParameter<int>
            {
                MaxLength = MAX_NUM_OF_SIGNAL,
                Key = NameStrings.ExceptionDistMilisecond,
                SaveRecallType = SaveRecallType.PowerOnPersistent,
                DefaultValue = defaultUnsortedExceptionMilisecond,
                Value = defaultUnsortedExceptionMilisecond
            };
        }

        #endregion
        /// <summary>
        /// Allocates a MAX_NUM_OF_SIGNAL-element array, fills it through Initialize with the
        /// supplied generator, and wraps it as column data. For example, the NaN generator yields
        /// 2000 NaN entries.
        /// </summary>
        private ColumnData<T> CreateColumnData<T>(System.Func<T> func)
        {
            return new ColumnData<T>(new T[MAX_NUM_OF_SIGNAL].Initialize<T>(func));
        }

        /// <summary>
        /// Adds the zoom and comment SCPI commands. The tree must already contain :CALCulate and
        /// :CALCulate:DANalyzer:DLISt when this runs, because both are looked up and not created.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            // :CALCulate:EMI
            tree.FindNode(":CALCulate").AddChild("EMI", null, null);
            // EMI and SLISt are added as bare nodes with no command and no query.
            ScpiNode emiNode = tree.FindNode(":CALCulate:EMI");

            // :CALCulate:EMI:SLISt
            emiNode.AddChild("SLISt", null, null);
            ScpiNode sListNode = tree.FindNode(":CALCulate:EMI:SLISt");

            // :CALCulate:DANalyzer:DLISt
            ScpiNode dListNode = tree.FindNode(":CALCulate:DANalyzer:DLISt");

            #region Selected Distribution

            // The numeric argument of DLISt:ZOOM is parsed into selectedSigElement, and the
            // command action passes that value to DoDistZoom as the 1-based disturbance number;
            // the node has no query form.
            IntDataElement selectedSigElement = new IntDataElement(1, 1, 10000);
            DecimalNumericParameter<int> selectedSigNumeric = new DecimalNumericParameter<int>(selectedSigElement);
            UIAction doSelectedSignalZoom = new CommandUIAction(new Delegate_SelectedSignal(DoDistZoom), null, selectedSigElement);
            ScpiCommand selectedSigCommand = new ScpiCommand(new ScpiParameter[] { selectedSigNumeric }, doSelectedSignalZoom);
            dListNode.AddChild("ZOOM", selectedSigCommand, null);

            // :CALCulate:DANalyzer:DLISt:ZOOM:OUT
            UIAction zoomOutAction = new CommandUIAction(new Delegate_DistZoomOut(DoDistZoomOut), null);
            ScpiCommand zoomOutCommand = new ScpiCommand(new ScpiParameter[0], zoomOutAction);
            // ZOOM must be added before this lookup, because OUT is attached as its child and
            // takes no parameters.
            ScpiNode zoomNode = dListNode.FindChild("ZOOM");
            zoomNode.AddChild("OUT", zoomOutCommand, null);
            #endregion

            #region Full Signal List
            // :CALCulate:DANalyzer:DLISt
            ScpiNode danList = tree.FindNode("CALCulate:DANalyzer");
            // The DLISt node is added under DANalyzer and then looked up again, so the COMMent
            // command hangs off whatever node the tree returns for that path.
            danList.AddChild("DLISt");

            ScpiNode eListNode = tree.FindNode("CALCulate:DANalyzer:DLISt");

            // :CALCulate:DANalyzer:DLISt:COMMent
            IntDataElement sigNumElement = new IntDataElement(0);
            ScpiNumericParameter<int> sigNumParam = new ScpiNumericParameter<int>(sigNumElement);
            StringDataElement newComment = new StringDataElement(string.Empty);
            StringParameter newCommentParam = new StringParameter(newComment);
            UIAction actionEditCommentNew = new CommandUIAction(new EditSignalCommentDelegate(EditSignalComment), null, sigNumElement, newComment);
            ScpiCommand scpiEditCommentNew = new ScpiCommand(new ScpiParameter[] { sigNumParam, newCommentParam }, actionEditCommentNew);

            GetSignalCommentDelegate gsc = new GetSignalCommentDelegate(GetSignalComment);
            // The query is built with newComment as its result element and sigNumElement as its
            // argument, and the response formats newComment as a string.
            UIAction getCommentAction = new QueryUIAction(gsc, newComment, sigNumElement); 
            ScpiQuery getCommentScpi = new ScpiQuery(new ScpiParameter[] { sigNumParam }, getCommentAction, new ScpiParameter[] { newCommentParam });

            // COMMent takes a number and text as a command, and a number as a query that returns
            // that row's comment.
            eListNode.AddChild("COMMent", scpiEditCommentNew, getCommentScpi);
            #endregion
        }

        #region Callbacks

        /// <summary>
        /// Switch sorting mode. Only sort signals if Auto Sort is enable.
        /// </summary>
        public void DoSort()
        {
            // AutoSort is read by key from the data dictionary rather than through m_autoSort.
            // When it is off, the action returns without sorting or saving.
            if ((m_data.SafeGet<IBooleanParameter>(NameStrings.AutoSort)).Value)
            {
                // An empty sorted table returns early, so nothing is sorted and nothing is saved.
                if (m_numOfDisturbances.Value == 0) { return; }
                else
                {
                    IEnumParameter sortOrderParam = m_data.SafeGet<IEnumParameter>(NameStrings.SortOrder);

                    if ((SortOrder)sortOrderParam.Value == SortOrder.Ascending)
                    {
                        m_danMeas.DistListDataHandler.SortDistListRecord(true);
                    }
                    else
                    {
                        m_danMeas.DistListDataHandler.SortDistListRecord(false);
                    }

                    // Persists the reordered lists so that the sorted order survives a power
                    // cycle.
                    m_danMeas.SavePowerOnPersistents();
                }
            }
        }

        /// <summary>
        /// Delete all Dists
        /// </summary>
        public void DoDeleteAllDists()
        {
            // A zero row count posts the empty-list error and leaves the handler untouched.
            if (m_numOfDisturbances.Value == 0)
            {
                PromptDistListIsEmptyMsg();
            }
            else
            {
                m_danMeas.DistListDataHandler.ClearAllDists();
            }
        }

        /// <summary>
        /// A callback for when a distribution on the list is double clicked. If a distribution is double clicked, 
        /// it will zoom in to that distribution.
        /// </summary>
        public void DoSelectedDistZoom()
        {
            // Passes the selected disturbance number unchanged; DoDistZoom treats it as 1-based
            // when it asks for the disturbance time.
            DoDistZoom(m_selectedDist.Value);
        }

        public void DoDistZoom(int selectedDist)
        {
            int index = selectedDist - 1;

            // Once the full-zoom flag is set, zoom in posts an execution error and changes neither
            // the axis nor the zoom depth.
            if (m_distAtFullZoom.Value) // If the distribution is already at maximum zoom, don't zoom and prompt error message.
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.MeasFunctionNotOn));
            }
            else                        // If the distribution isn't already at maximum zoom, then zoom in to that distribution.
            {
                // Get all the necessary parameters
                // This allows the disturbance analyzer to store necessary values and allow for zoom out.

                ITimeParameter currentStart = m_data.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
                // Despite the local names, start holds the x-axis reference level and stop holds
                // the x scale per division, both taken from the data dictionary.
                ITimeParameter currentStop = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
                IIntParameter zoomLevel = m_data.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
                // Dictionary arrays that keep earlier reference and scale values; m_distZoomNum is
                // used as the index into both.
                IDoubleParameterArray prevStart = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PrevXRef);
                IDoubleParameterArray prevStop = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PrevXScalePerDiv);

                // Zoom in by storing the prior x-axis start and stop values and then setting the new x-axis values
                if (currentStop.MinValue <= (currentStop.Value / 10))
                {
                    // The old values go into slot m_distZoomNum before the depth is incremented,
                    // so zoom out can decrement and read the same slot.
                    prevStart[m_distZoomNum.Value].Value = currentStart.Value;
                    prevStop[m_distZoomNum.Value].Value = currentStop.Value;
                    // Centers the view on the disturbance time using the old scale, which is why
                    // this line must come before the scale is divided. In the example above, the
                    // reference becomes the time minus 0.5 ms, and then the scale becomes 100 µs.
                    currentStart.Value = m_danMeas.DanClickAnalysis.GetDistTime(selectedDist) - (currentStop.Value / 2);
                    currentStop.Value = currentStop.Value / 10;
                    m_distZoomNum.Value++;
                }

                // To check if signal is at fully zoomed in or not
                if (currentStop.MinValue <= (currentStop.Value / 10))
                {
                    m_distAtFullZoom.Value = false;
                }
                else
                {
                    m_distAtFullZoom.Value = true;
                }
            }
        }
        /// <summary>
        /// When the Zoom Out button is clicked, the previously stored x-axis values are recalled and 
        /// applied. This results in zooming out to prior values. The amount of zoom out correlates with
        /// the amount of times zoomed in, thus if zoom in has been used five times, this will result in
        /// a zoom out of five times (i.e. zoom to prior xstart and xstop values before the zoom in).
        /// </summary>
        private void DoDistZoomOut()
        {
            // Get all the necessary parameters from DAN
            // Allows DAN to store parameters for after zoom out to reapply.
            ITimeParameter currentStart = m_data.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
            ITimeParameter currentStop = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            IIntParameter zoomLevel = m_data.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
            IDoubleParameterArray prevStart = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PrevXRef);
            IDoubleParameterArray prevStop = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PrevXScalePerDiv);

            // If the zoom number is 0 already, don't do anything.
            if (m_distZoomNum.Value == 0)
            {
                return;
            }

            // Zoom Out to the prior parameters stored when zoomed in
            // Zooms out of amount times zoom in has been applied, then restores values.
            if (m_distZoomNum.Value != 0)
            {
                // Pops one level: decrementing first points at the slot that the most recent zoom
                // in wrote, and both axis values are restored from it.
                m_distZoomNum.Value--;
                currentStart.Value = prevStart[m_distZoomNum.Value].Value;
                currentStop.Value = prevStop[m_distZoomNum.Value].Value;
            }

            // Check to see if the signal at the zoom out time is at full zoom or not, and set the atFullZoom parameter.
            if (currentStop.MinValue <= (currentStop.Value / 10))
            {
                m_distAtFullZoom.Value = false;
            }
            else
            {
                m_distAtFullZoom.Value = true;
            }
        }

        /// <summary>
        /// The number is 1-based; an out-of-range value posts the not-in-list error, and both
        /// tables are left unchanged.
        /// </summary>
        private void EditSignalComment(int index, string comment)
        {
            if (index < 1 || index > m_numOfDisturbances.Value)
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.DisturbanceSelectedNotInList"));
                return;
            }
            // The comment is written to the sorted row and to the unsorted row holding the same
            // disturbance, then persisted so it survives power cycles. Valid numbers run from 1 to the
            // sorted disturbance count; anything else posts an error and changes nothing.
            int sortedRow = index - 1;
            // Scans the unsorted rows for the first one whose location, date, time and millisecond
            // all equal the sorted row's values. Only that first match gets the comment; if none
            // matches, only the sorted row is updated.
            for (int row = 0; row < m_numOfUnsortedDists.Value; row++)
            {
                if (m_unsortedDistLocation.Value[row] == m_distLocation.Value[sortedRow]
                    && m_unsortedDistListDate.Value[row] == m_distListDate.Value[sortedRow]
                    && m_unsortedDistListTime.Value[row] == m_distListTime.Value[sortedRow]
                    && m_unsortedMilisecond.Value[row] == m_milisecond.Value[sortedRow])
                {
                    m_unsortedDistListComment.Value[row] = comment;
                    break;
                }
            }
            // The sorted row always gets the comment, whether or not an unsorted match was found.
            m_distListComment.Value[index - 1] = comment;
            m_danMeas.SavePowerOnPersistents();
        }

        /// <summary>
        /// Returns the sorted row's comment for a 1-based number. On an out-of-range number it
        /// posts the not-in-list error and returns an empty string.
        /// </summary>
        private string GetSignalComment(int index)
        {
            if (index < 1 || index > m_numOfDisturbances.Value)
            {
                _msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.DisturbanceSelectedNotInList"));
                return string.Empty;
            }

            return m_distListComment.Value[index - 1];
        }

        /// <summary>
        /// Used when a new distribution has been added and needs to be sorted, but no selection is done.
        /// </summary>
        public void PerformSortingNotSelect()
        {
            // Unlike DoSort, this path has no empty-list check. With auto sort on it sorts in the
            // chosen order, and with it off it copies the unsorted table into the sorted table, so
            // the sorted table is refreshed either way.
            if (m_data.SafeGet<IBooleanParameter>(NameStrings.AutoSort).Value)
            {
                IEnumParameter sortOrderParam = m_data.SafeGet<IEnumParameter>(NameStrings.SortOrder);

                if ((SortOrder)sortOrderParam.Value == SortOrder.Ascending)
                {
                    m_danMeas.DistListDataHandler.SortDistListRecord(true);
                }
                else
                {
                    m_danMeas.DistListDataHandler.SortDistListRecord(false);
                }
            }
            else
            {
                m_danMeas.DistListDataHandler.CopyUnsortedToSortedList();
            }

            // Saves persistents on every call, including when auto sort is off and only the copy
            // ran.
            m_danMeas.SavePowerOnPersistents();
        }
    
        /// <summary>
        /// Only used for the SCPI command to add distribution from GPIB.
        /// Plese Do not combine this with other function.
        /// If this is combined with other function, Selected Distribution will be set to the newly added distribution when in Manual Dist Mode.
        /// </summary>
        public void PerformSorting()
        {
            // The unsorted count and selection flags are read by key from the data dictionary.
            IIntParameter unsortedNumOfDists = m_data.SafeGet<IIntParameter>(NameStrings.UnsortedNumberOfDists);
            IBooleanParameterArray unsortedSelectList = m_data.SafeGet<IBooleanParameterArray>(NameStrings.UnsortedDistListSelect);

            // With no unsorted rows there is nothing to mark, so the method returns without
            // sorting or saving.
            if (unsortedNumOfDists.Value == 0) { return; }
            else
            {
                // Marks the newest unsorted row, which is index count minus 1, as selected before
                // sorting. For example, a count of 3 sets the flag at index 2.
                unsortedSelectList[unsortedNumOfDists.Value - 1].Value = true;
                PerformSortingNotSelect();
            }
        }

        /// <summary>
        /// Prompt error for the list is empty.
        /// </summary>
        private void PromptDistListIsEmptyMsg()
        {
            // Posts the empty-list message as an execution error through the message service.
            _msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.DisturbanceListEmpty"));
        }

        /// <summary>
        /// Prompt error for signal not in list
        /// </summary>
        private void PromptSignalNotInListMsg()
        {
            // Posts the same not-in-list message that EditSignalComment and GetSignalComment post
            // inline.
            _msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.DisturbanceSelectedNotInList"));
        }

        #endregion
    }
}
