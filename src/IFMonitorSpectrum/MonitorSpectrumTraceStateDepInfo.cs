/*
 * Keeps the monitor spectrum's view flags, view-type enum, trace averaging state, peak search
 * flags and marker trace arrays consistent with each other whenever one of them changes. The three
 * view flags (IF spectrum, limits table, IF spectrum frequency scan) each add themselves to a
 * shared "ViewList" in the data dictionary, and a first change to any of them uses that list to
 * leave only one view on. ViewTypeDepInfo names those dep infos and FreqScanGraphOnDepInfo as
 * superiors and turns whichever flag is on into a ViewType value. Trace type and trace update
 * changes recompute Average State, and the two marker trace arrays copy the changed element into
 * each other. The WPF view selection builds a view name from the MAM window flag, the expand meter
 * flag and the view menu.
 */
namespace BriroDor.Measurements.IFMonitorSpectrum
{
    using System;
    using System.Collections.Generic;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;

    /// <summary>
    /// Static helpers shared by the view dep infos; both read the same "ViewList" list from the
    /// data dictionary, so constructors must call AddList before any FirstChange relies on
    /// DisableInactiveViews.
    /// </summary>
    public class ViewDisplayCommon
    {
        public static void AddList(IBooleanParameter viewOnBoolean, IDataDictionary data)
        {
            List<IBooleanParameter> list = data.SafeGet<List<IBooleanParameter>>("ViewList");
            // Checking Contains first means a parameter registered by more than one dep info
            // appears in the list only once.
            if (!(list.Contains(viewOnBoolean)))
            {
                list.Add(viewOnBoolean);
            }
        }

        /// <summary>
        /// When the changed view was turned on, every other registered view is switched off. When
        /// it was turned off, a default view is switched on and all others off: the frequency-scan
        /// view if FreqScanGraphOn is set, else the IF spectrum view.
        /// </summary>
        public static void DisableInactiveViews(IBooleanParameter firstChangeView, IDataDictionary data)
        {
            List<IBooleanParameter> list = data.SafeGet<List<IBooleanParameter>>("ViewList");
            IBooleanParameter freqScanGraphOn = data.SafeGet<IBooleanParameter>(NameStrings.FreqScanGraphOn);
            if (firstChangeView.Value)
            {
                foreach (IBooleanParameter parameter3 in list)
                {
                    // Views are matched by Key rather than by reference, so the parameter that
                    // triggered the change keeps the value just given to it.
                    if (parameter3.Key != firstChangeView.Key)
                    {
                        parameter3.Value = false;
                    }
                }
            }
            else
            {
                foreach (IBooleanParameter parameter3 in list)
                {
                    string str;
                    if (freqScanGraphOn.Value)
                    {
                        str = NameStrings.IFSpecFSViewOn;
                    }
                    else
                    {
                        str = NameStrings.IFSpectrumViewOn;
                    }
                    // The view that was just turned off is switched back on if it is the default.
                    // For example, turning the IF spectrum view off while FreqScanGraphOn is false
                    // sets it true again, so it cannot be turned off this way.
                    if (parameter3.Key == str)
                    {
                        parameter3.Value = true;
                    }
                    else
                    {
                        parameter3.Value = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Watches the IF spectrum view flag and makes it exclusive among the registered views on its
    /// first change.
    /// </summary>
    public class IFSpecViewStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_IFSpecViewOn;

        public IFSpecViewStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(NameStrings.IFSpectrumViewOn), data)
        {
            // _externalObj is the parameter handed to the base constructor, so this is the same IF
            // spectrum view flag.
            m_IFSpecViewOn = (IBooleanParameter)_externalObj;
            ViewDisplayCommon.AddList(m_IFSpecViewOn, data);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // The base handling runs first, and only then are the other views switched off.
            ViewDisplayCommon.DisableInactiveViews(m_IFSpecViewOn, _data);
        }
    }
    /// <summary>
    /// Same pattern as the IF spectrum view, but for the limits table editor flag.
    /// </summary>
    public class LimitLineTableViewDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_limitsTableViewOn;

        public LimitLineTableViewDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("LimitsTableEditorState"), data)
        {
            m_limitsTableViewOn = (IBooleanParameter)_externalObj;
            ViewDisplayCommon.AddList(m_limitsTableViewOn, data);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            ViewDisplayCommon.DisableInactiveViews(m_limitsTableViewOn, _data);
        }
    }
    /// <summary>
    /// Same pattern again, for the IF spectrum frequency-scan view flag.
    /// </summary>
    public class IFSpecFSViewStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_IFSpecFSViewOn;

        public IFSpecFSViewStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(NameStrings.IFSpecFSViewOn), data)
        {
            m_IFSpecFSViewOn = (IBooleanParameter)_externalObj;
            ViewDisplayCommon.AddList(m_IFSpecFSViewOn, data);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            ViewDisplayCommon.DisableInactiveViews(m_IFSpecFSViewOn, _data);
        }
    }
    /// <summary>
    /// Derives the ViewType enum from the view flags. Its superiors are the three view dep infos
    /// and the frequency-scan graph dep info, whose adjustments decide which flag is on.
    /// </summary>
    public class ViewTypeDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_sups = new System.Type[] { typeof(IFSpecViewStateDepInfo), typeof(LimitLineTableViewDepInfo), typeof(IFSpecFSViewStateDepInfo), typeof(FreqScanGraphOnDepInfo) };
        private IEnumParameter m_viewType;
        private IBooleanParameter m_IFSpecViewOn;
        private IBooleanParameter m_limitsTableViewOn;
        private IBooleanParameter m_IFSpecFSViewOn;
        private List<IBooleanParameter> m_viewList;
        private IBooleanParameter m_freqScanGraphOn;

        public ViewTypeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("ViewType"), data, m_sups)
        {
            this.m_viewType = (IEnumParameter)_externalObj;
            this.m_IFSpecViewOn = data.SafeGet<IBooleanParameter>(NameStrings.IFSpectrumViewOn);
            this.m_limitsTableViewOn = data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            this.m_IFSpecFSViewOn = data.SafeGet<IBooleanParameter>(NameStrings.IFSpecFSViewOn);
            this.m_freqScanGraphOn = data.SafeGet<IBooleanParameter>(NameStrings.FreqScanGraphOn);
            this.m_viewList = new List<IBooleanParameter>();
            this.m_viewList.Add(m_IFSpecViewOn);
            this.m_viewList.Add(m_limitsTableViewOn);
            this.m_viewList.Add(m_IFSpecFSViewOn);
        }

        public override void Adjust()
        {
            base.Adjust();
            // With no instigator, no change triggered this pass, so ViewType is left as it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string str = "";
            // Checks the flags in a fixed priority: IF spectrum, then limits table, then
            // frequency-scan view. If none is on, ViewType is left unchanged.
            if (this.m_IFSpecViewOn.Value)
            {
                str = this.m_IFSpecViewOn.Key;
                this.m_viewType.Value = ViewType.SpectrumView;
            }
            else if (this.m_limitsTableViewOn.Value)
            {
                str = this.m_limitsTableViewOn.Key;
                // The limits table shares the screen with the frequency-scan graph when that graph
                // is on, so it gets the combined view. Otherwise it gets the table-only view.
                if (m_freqScanGraphOn.Value == false)
                {
                    this.m_viewType.Value = ViewType.LimitsTableEditorView;
                }
                else
                {
                    this.m_viewType.Value = ViewType.SpectrumFSWithLTableEditorView;
                }
            }
            else if (this.m_IFSpecFSViewOn.Value)
            {
                str = this.m_IFSpecFSViewOn.Key;
                this.m_viewType.Value = ViewType.SpectrumFreqScanView;
            }
        }
    }

    /// <summary>
    /// Reacts to a change in one trace's type. That trace is made to update and display, then
    /// Average State is recomputed from all traces.
    /// </summary>
    public class TraceTypeDepInfo : ParameterArrayDepInfo
    {
        // Public Methods
        IEnumParameterArray m_traceTypeArray;
        IBooleanParameterArray m_traceUpdateArray;
        IBooleanParameterArray m_traceDisplayArray;
        IBooleanParameter m_avgState;

        public TraceTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameterArray>("Trace Type"), data, null)
        {
            m_traceTypeArray = data.SafeGet<IEnumParameterArray>("Trace Type");
            m_traceUpdateArray = data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_traceDisplayArray = data.SafeGet<IBooleanParameterArray>("Trace Display");
            m_avgState = data.SafeGet<IBooleanParameter>("Average State");

            ConnectDataTouchedEvent();
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            // If one or more of the trace types are averaging - We need to turn avg state on
            m_traceUpdateArray[indexThatChanged].Value = true;
            m_traceDisplayArray[indexThatChanged].Value = true;

            bool foundVideoAvgingTrace = false;
            // Average State is true only if at least one trace has type Avg and is updating. For
            // example, changing trace 2 to Avg also sets its update flag, so the loop finds it and
            // turns averaging on.
            for (int i = 0; i < m_traceTypeArray.Value.Count; i++)
            {
                if (m_traceTypeArray[i].Value.Equals(TraceType.Avg) && m_traceUpdateArray[i].Value == true)
                {
                    foundVideoAvgingTrace = true;
                    break;
                }
            }

            if (foundVideoAvgingTrace)
                m_avgState.Value = true;
            else
                m_avgState.Value = false;

        }


    }

    /// <summary>
    /// Recomputes Average State when a trace's update flag changes, using the same rule as
    /// TraceTypeDepInfo.
    /// </summary>
    public class TraceUpdateDepInfo : ParameterArrayDepInfo
    {
        	
	    public TraceUpdateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameterArray>("Trace Update"), data, null)
        {
            m_traceTypeArray = data.SafeGet<IEnumParameterArray>("Trace Type");
            m_traceUpdateArray = data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_avgState = data.SafeGet<IBooleanParameter>("Average State");

            ConnectDataTouchedEvent();
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            // If one or more of the trace types are averaging - We need to turn avg state on
            bool foundVideoAvgingTrace = false;
            // Iterates by the trace type array's count and indexes the update array with the same
            // index, so the update array must have at least that many elements. Turning off update
            // on the only Avg trace leaves nothing to find, and Average State becomes false.
            for (int i = 0; i < m_traceTypeArray.Value.Count; i++)
            {
                if (m_traceTypeArray[i].Value.Equals(TraceType.Avg) && m_traceUpdateArray[i].Value == true)
                {
                    foundVideoAvgingTrace = true;
                    break;
                }
            }

            if (foundVideoAvgingTrace)
                m_avgState.Value = true;
            else
                m_avgState.Value = false;

        }

    	// Private Data
	    IEnumParameterArray m_traceTypeArray;
        IBooleanParameterArray m_traceUpdateArray;
        IBooleanParameter m_avgState;


    }

    /// <summary>
    /// Keeps the spectrum view in step with the frequency-scan graph flag by swapping between the
    /// plain IF spectrum view and its frequency-scan variant. The limits table view is not touched.
    /// </summary>
    public class FreqScanGraphOnDepInfo : DataObjDepInfo
    {
        // Public Methods
        
        public FreqScanGraphOnDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>(NameStrings.FreqScanGraphOn), data)
        {
            m_freqScanGraphOn = data.SafeGet<IBooleanParameter>(NameStrings.FreqScanGraphOn);
            m_IFSpecViewOn = data.SafeGet<IBooleanParameter>(NameStrings.IFSpectrumViewOn);  
            m_limitsTableViewOn = data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            m_IFSpecFSViewOn = data.SafeGet<IBooleanParameter>(NameStrings.IFSpecFSViewOn);
        }
        
        public override void FirstChange()
        {
            base.FirstChange();
            
            //check to see which view is active before turning on Freq Scan Graph
            if (m_freqScanGraphOn.Value == true)
            {
                // The switch happens only if the plain spectrum view is the active one, so a
                // limits table view stays active when the graph is turned on.
                if (m_IFSpecViewOn.Value == true)
                {
                    m_IFSpecViewOn.Value = false;
                    m_IFSpecFSViewOn.Value = true;                    
                }
                
            }
            else if (m_IFSpecFSViewOn.Value == true)
            {
                m_IFSpecFSViewOn.Value = false;
                m_IFSpecViewOn.Value = true;
            }
        }

        // Private Data
        IBooleanParameter m_freqScanGraphOn;
        IBooleanParameter m_IFSpecViewOn;
        IBooleanParameter m_limitsTableViewOn;
        IBooleanParameter m_IFSpecFSViewOn;
    }

    /// <summary>
    /// The first time the peak excursion value is changed, peak excursion is turned on.
    /// </summary>
    public class PeakExcursionDepInfo : DataObjDepInfo
    {
        // Methods

        public PeakExcursionDepInfo(IDataDictionary info)
            : base(info.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion"), info, m_superiors)
        {
            m_pkExcursion = (IRelativeAmplitudeParameter)_externalObj;

            m_excState = _data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");

            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            m_excState.Value = true;

            // The threshold line is shown only when the threshold is already on; an existing line
            // state is left alone.
            if (m_threshState.Value && !m_lineState.Value)
            {
                m_lineState.Value = true;
            }
        }

        // Data
        static System.Type[] m_superiors = new System.Type[0];
        IRelativeAmplitudeParameter m_pkExcursion;
        IBooleanParameter m_excState;
        IBooleanParameter m_lineState;
        IBooleanParameter m_threshState;
    }

    /// <summary>
    /// Has no logic of its own. It gives the PeakThreshLineState parameter a dep info so that
    /// PeakThresholdOnDepInfo can list it as a superior.
    /// </summary>
    public class PeakThresholdLineStateDepInfo : DataObjDepInfo
    {
        public PeakThresholdLineStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PeakThreshLineState"), data)
        { }
    }

    /// <summary>
    /// Keeps the threshold flag and the threshold line flag linked in both directions.
    /// </summary>
    public class PeakThresholdOnDepInfo : DataObjDepInfo
    {
        // Methods

        static System.Type[] m_superiors = new System.Type[] { typeof(PeakThresholdLineStateDepInfo) };

        public PeakThresholdOnDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PeakThresholdOn"), data, m_superiors)
        {
            m_peakThresholdOn = data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_peakThresholdLineState = data.SafeGet<IBooleanParameter>("PeakThreshLineState");
        }

        public override void FirstChange()
        {
            // Turning the threshold off also hides its line. Turning it on leaves the line state
            // as it is.
            if (m_peakThresholdOn.Value == false)
                m_peakThresholdLineState.Value = false;
        }

        public override void Adjust()
        {
            // A visible threshold line forces the threshold on, so the line state true with the
            // threshold off cannot persist after adjustment.
            if (m_peakThresholdLineState.Value == true)
                m_peakThresholdOn.Value = true;
        }

        // Data
        IBooleanParameter m_peakThresholdOn;
        IBooleanParameter m_peakThresholdLineState;
    }

    /// <summary>
    /// Mirrors changes from the integer measurement trace array into the enum common trace array.
    /// Each dep info names the other's type, so a change on either side is copied across.
    /// </summary>
    public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
    {
        // Public Methods
        public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray, IIntParameterArray measTraceArray)
            : base(commonTraceArray, typeof(MeasTraceArrayDepInfo))
        {
            m_commonTraceArray = commonTraceArray;
            m_measTraceArray = measTraceArray;
            // Set up a hash table to convert trace number to MarkerTrace enum.
            m_conversionTable = new System.Collections.Hashtable();
            // Trace numbers 1 to 3 map to the normal traces and 4 to 6 to the frequency-scan
            // traces.
            m_conversionTable.Add(1, MarkerTraceEnum.Trace1);
            m_conversionTable.Add(2, MarkerTraceEnum.Trace2);
            m_conversionTable.Add(3, MarkerTraceEnum.Trace3);
            m_conversionTable.Add(4, MarkerTraceEnum.FSTrace1);
            m_conversionTable.Add(5, MarkerTraceEnum.FSTrace2);
            m_conversionTable.Add(6, MarkerTraceEnum.FSTrace3);

        }

        // Private Methods

        public override void Adjust()
        {
            ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (depInfo != null)
            {
                // Only the element at the instigator's ChangedIndex is copied. A trace number
                // outside 1 to 6 is not in the table, so the lookup returns null and the cast to
                // the enum throws.
                m_commonTraceArray[depInfo.ChangedIndex].Value = (MarkerTraceEnum)m_conversionTable[m_measTraceArray[depInfo.ChangedIndex].Value];
            }
        }

        // Private Data
        IEnumParameterArray m_commonTraceArray;
        IIntParameterArray m_measTraceArray;
        System.Collections.Hashtable m_conversionTable;
    }

    /// <summary>
    /// The reverse direction: it copies the enum's numeric value into the integer array without
    /// using the table. The two directions agree only if the enum's underlying values equal the
    /// table's keys.
    /// </summary>
    public class MeasTraceArrayDepInfo : ParameterArrayDepInfo
    {

        // Public Methods
        public MeasTraceArrayDepInfo(IIntParameterArray measTraceArray, IEnumParameterArray commonTraceArray)
            : base(measTraceArray, typeof(MarkerCommonTraceArrayDepInfo))
        {
            m_measTraceArray = measTraceArray;
            m_commonTraceArray = commonTraceArray;
        }

        // Private Methods
        public override void Adjust()
        {
            // An instigator that is not a parameter array dep info supplies no changed index, so
            // nothing is copied.
            ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (depInfo != null)
            {
                m_measTraceArray[depInfo.ChangedIndex].Value = (int)m_commonTraceArray[depInfo.ChangedIndex].Value;
            }

        }

        // Private Data
        IIntParameterArray m_measTraceArray;
        IEnumParameterArray m_commonTraceArray;
    }

    // each simple WPF view, view switch, should have its own dependency info/trigger point
    internal class MonSpecWpfViewSelectionDepInfo : WpfSimpleViewSwitchDepInfo
    {
        // Types/Constants
        private static string[] _sups = new string[]
        {
            "MAMWindow",NameStrings.ExpandMetersFlag,
            "ScpiViewSwitchDepInfo"
        };

        // Data
        private IBooleanParameter _mamWindow;
        /// <summary>
        /// Holds which main view is chosen; its MonitorSpectrum value gives the "Normal" family of
        /// names, any other value gives the "Scan" family.
        /// </summary>
        private IEnumParameter<MonitorSpectrumViewMenu> _viewMenu;
        private IBooleanParameter _expandMeterOn;

        // Constructor
        public MonSpecWpfViewSelectionDepInfo(IDataDictionary data)
            : base(data, _sups)
        {
            // These keys must match the superior names in _sups, because Adjust looks up the same
            // dep infos by those names.
            _mamWindow = data.SafeGet<IBooleanParameter>("MAMWindow");
            _viewMenu = data.SafeGet<IEnumParameter<MonitorSpectrumViewMenu>>("ViewMenu");
            _expandMeterOn = data.SafeGet<IBooleanParameter>(NameStrings.ExpandMetersFlag);
        }

        // Methods
        public override void FirstChange()
        {
            // A first change to this view switch clears both overlays, MAM window and expanded
            // meters.
            base.FirstChange();

            _mamWindow.Value = false;
            _expandMeterOn.Value = false;
        }

        // if expand metere is being changed, it always takes over MAM, and normal/scan/iqscan views
        // MAM takes over normal/scan/iqscan views, if MAM is being changed.
        public override void Adjust()
        {
            // Starts from the active view's name; every path below that reaches SetViewName
            // replaces it.
            string activeView = Measinfo.ActiveViewInfo.Name;
            DependencyInfo instigator = _dependencyResolver.Instigator;
            // which one is the instigator
            bool isExpandMeterVisited = _dependencyResolver.GetDependencyInfo(NameStrings.ExpandMetersFlag).Visited;
            // Visited tells which of the superiors took part in this resolution pass, and from
            // that which control the user changed.
            bool isMamWindowVisited = _dependencyResolver.GetDependencyInfo("MAMWindow").Visited;
            bool isScpiViewSwitchVisited = _dependencyResolver.GetDependencyInfo("ScpiViewSwitchDepInfo").Visited;

            // These lookups run before the instigator check, so the named dep infos must exist
            // even on a pass with no instigator.
            if (instigator == null) return;

            // A SCPI view switch takes precedence: both overlays are cleared and the base class
            // picks the view.
            if (isScpiViewSwitchVisited)
            {
                _mamWindow.Value = false;
                _expandMeterOn.Value = false;
                base.Adjust();
                return;
            }

            // If both the expand meter and MAM were changed in the same pass, the view is left
            // unchanged.
            if (isExpandMeterVisited
                && isMamWindowVisited) return;

            // Turning expanded meters on takes over from MAM, which is cleared. For example, with
            // the view menu at MonitorSpectrum the name becomes "Expand Meter".
            if (isExpandMeterVisited && _expandMeterOn.Value)
            {
                _mamWindow.Value = false;
                activeView = _viewMenu.Value == MonitorSpectrumViewMenu.MonitorSpectrum
                    ? "Expand Meter"
                    : "Scan Expand Meter";
            }
            else if (isMamWindowVisited && _mamWindow.Value)
            {
                // Turning MAM on clears the expanded meters, so the two overlays are never both
                // chosen here.
                _expandMeterOn.Value = false;
                activeView = _viewMenu.Value == MonitorSpectrumViewMenu.MonitorSpectrum
                    ? "Normal & MAM"
                    : "Scan & MAM";
            }
            else
            {
                // Reached when an overlay was turned off or anything else changed; for example,
                // turning MAM off with any non-MonitorSpectrum menu gives "Scan".
                activeView = (_viewMenu.Value == MonitorSpectrumViewMenu.MonitorSpectrum)
                    ? "Normal" : "Scan";
            }

            // The chosen name is handed to the base class to switch the displayed view.
            SetViewName(activeView);
        }
    }


    // create a scpi dep info in order to turn off mamWindow without resetting traces
    internal class MonSpecScpiViewSwitchDepInfo : ScpiViewSwitchDepInfo
    {
        // Data
        private IBooleanParameter _mamWindow;

        // Constructor
        public MonSpecScpiViewSwitchDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("ViewMenu"), "ScpiViewSwitchDepInfo")
        {
            // Registered under the name "ScpiViewSwitchDepInfo", which
            // MonSpecWpfViewSelectionDepInfo lists as a superior and checks for Visited.
            _mamWindow = data.SafeGet<IBooleanParameter>("MAMWindow");
        }

        // Methods
        public override void FirstChange()
        {
            // Only clears the MAM window flag, and writes it only when it is on. The base
            // FirstChange is not called here.
            if (_mamWindow.Value)
            {
                _mamWindow.Value = false;
            }
        }
    }
}
