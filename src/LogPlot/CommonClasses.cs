/*
 * Keeps the log-plot frequency, view and trace settings consistent with each other. Two
 * center-frequency limit handlers react to new clip limits by bounding the center frequency and
 * setting its default. They then pull the stop offset, span and start offset back inside the upper
 * limit. A WPF view-switch handler maps the displayed view name to the view enum on first change,
 * and maps the enum and marker-table flag back to a name on adjust. The small table dependency
 * classes keep the view enum, its integer mirror and the decade, spurious and marker table flags
 * in step. LogPlotListValue is trace data carrying frequency offsets and processing flags.
 */
using System;
using System.Collections;
using Common.DR;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using EE = Common.ExceptionExtension;
using BriroDor.Vsa.Interfaces;
using BriroDor.BackusDsp;

namespace BriroDor.Measurements.LogPlot
{
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
                    : base(dic)
        { 
        }

        /// <summary>
        /// The default center frequency starts at 1 GHz and is replaced in two cases: the
        /// preselected RF port, which also caps span and center frequency first, and the EXM input.
        /// After the limits are applied, if center plus stop offset exceeds clipMax, the stop
        /// offset is cut back to clipMax minus center. The start offset is then held at no more
        /// than a tenth of the new stop. Example: clipMax 3e9, CF 2e9, stop 1.5e9 gives stop 1e9,
        /// and a start offset above 1e8 becomes 1e8.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
                InputFreqSetParameter cfParameter = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
                IFrequencyParameter spanParameter = _dic.SafeGet<IFrequencyParameter>("Span");
                IFrequencyParameter startParameter = _dic.SafeGet<IFrequencyParameter>(NameStrings.StartOffset);
                IFrequencyParameter stopParameter = _dic.SafeGet<IFrequencyParameter>(NameStrings.StopOffset);
                IEnumParameter inputPortParameter = _dic.SafeGet<IEnumParameter>("Input Port");
                IEnumParameter rfInputPortParameter = _dic.SafeGet<IEnumParameter>("RF Input Port");
                ActiveDatabase db = _dic.SafeGet<ActiveDatabase>("ActiveDB");
                Hashtable platformDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
                double defaultValue = 1e9; // Default value is 1G

                if (inputPortParameter.Value.Equals(SignalInput.RF) &&
                    rfInputPortParameter.Value.Equals(RfInputPort.Preselected1))
                {
                    // Unboxing requires the platform database entry to be stored as a double; any
                    // other boxed type throws.
                    defaultValue = (double)platformDatabase["RFPreselPort2CFDef"];
                   
                    // Span
                    if (spanParameter.Value > clipMax)
                    {
                        spanParameter.Value = clipMax;
                    }

                    // CF
                    if (cfParameter.Value > (clipMax - spanParameter.Value / 2))
                    {
                        cfParameter.Value = clipMax - spanParameter.Value / 2;
                    }
                }
                else if (inputPortParameter.Value.Equals(SignalInput.Exm1))
                {
                    double minFreq = (double)db["ExmCfHwMin"];
                    double maxFreq = (double)db["ExmCfHwMax"];
                    // The default is the midpoint of the EXM hardware range, so 1e9 and 3e9 give
                    // 2e9.
                    defaultValue = (minFreq + maxFreq) / 2;
                }

                // The refresh comes before the new limits and default are written, and the offset
                // check below reads the center value after the limits are set.
                cfParameter.Refresh();
                FreqAdjUtilities.SafeSetMinMaxValue(cfParameter, clipMin, clipMax);
                cfParameter.DefaultValue = defaultValue;

                if (cfParameter.Value + stopParameter.Value > clipMax)
                {
                    stopParameter.Value = clipMax - cfParameter.Value;
                    spanParameter.Value = (stopParameter.Value - cfParameter.Value) * 2;
                    if (startParameter.Value > (stopParameter.Value / 10))
                    {
                        startParameter.Value = stopParameter.Value / 10;
                    }
                }
        }
    }

     public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {        
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
                    : base(dic)
        { 
        }

        /// <summary>
        /// Unlike the handler above, this one writes limits and default only to the EXM-specific
        /// center-frequency sub-parameter. It resets that value to the default only when
        /// isNeedToUpdateCfValue is true. The offset clipping applies only while the input port is
        /// EXM.
        /// </summary>
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
                    InputFreqSetParameter cfParameter = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
                    IFrequencyParameter spanParameter = _dic.SafeGet<IFrequencyParameter>("Span");
                    IFrequencyParameter startParameter = _dic.SafeGet<IFrequencyParameter>(NameStrings.StartOffset);
                    IFrequencyParameter stopParameter = _dic.SafeGet<IFrequencyParameter>(NameStrings.StopOffset);
                    IEnumParameter inputPortParameter = _dic.SafeGet<IEnumParameter>("Input Port");
                    ActiveDatabase db = _dic.SafeGet<ActiveDatabase>("ActiveDB");


                    double minFreq = (double)db["ExmCfHwMin"];
                    double maxFreq = (double)db["ExmCfHwMax"];
                    double defaultValue = (minFreq + maxFreq) / 2;

                    // cf
                    cfParameter.Refresh();
                    // Fetches the EXM-specific value held inside the combined center-frequency
                    // parameter. The cast assumes that value is a frequency parameter.
                    IFrequencyParameter cfValParameter = (IFrequencyParameter)cfParameter.GetParameter(SignalInput.Exm1);

                    FreqAdjUtilities.SafeSetMinMaxValue(cfValParameter, clipMin, clipMax);
                    cfValParameter.DefaultValue = defaultValue;

                    if (isNeedToUpdateCfValue)
                    {
                        cfValParameter.Value = cfValParameter.DefaultValue;
                    }

                    // Span
                    if (inputPortParameter.Value.Equals(SignalInput.Exm1) && 
                                                              cfParameter.Value + stopParameter.Value > clipMax)
                    {
                        stopParameter.Value = clipMax - cfParameter.Value;
                        spanParameter.Value = (stopParameter.Value - cfParameter.Value) * 2;
                        if (startParameter.Value > (stopParameter.Value / 10))
                        {
                            startParameter.Value = stopParameter.Value / 10;
                        }
                    }
        }
    }

    /// <summary>
    /// Ties the WPF view name to the log-plot view enum, taking the marker-table flag into account.
    /// The two names given to the base are the dependency-info names passed along with the data
    /// dictionary.
    /// </summary>
    public class WpfLogPlotViewSwitchDepInfo : WpfViewSwitchDepInfoBase
    {
        private IBooleanParameter _markerTableOnOff;
        private IEnumParameter _viewSwitchEnum;
        
        public WpfLogPlotViewSwitchDepInfo(IDataDictionary data)
            : base(data, new string[] { "ViewSwitchDepInfo", "MarkerTableDepInfo" })
        {
            _markerTableOnOff = _data.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
            _viewSwitchEnum = _data.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
        }

        /// <summary>
        /// Reads the view name after the base class's first-change work. Only "Decade Table" and
        /// "Spurious Table" select their own enum values; any other name, including "Marker Table",
        /// maps to Normal.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            object viewName = _externalObj.Value;

            if (viewName.Equals("Decade Table"))
            {
                _viewSwitchEnum.Value = LogPlotView.Decade;
            }
            else if (viewName.Equals("Spurious Table"))
            {
                _viewSwitchEnum.Value = LogPlotView.Spurious;
            }
            else
            {
                _viewSwitchEnum.Value = LogPlotView.Normal;
            }
        }

        public override void Adjust()
        {
            // When the active view is a user view and no dependency instigated this adjust, the
            // adjust is skipped, leaving the user's view name untouched.
            if (IsActiveViewAUserView() && _dependencyResolver.Instigator == null)
            {
                return;
            }

            base.Adjust();

            // The decade and spurious views take precedence; the marker-table flag decides between
            // "Marker Table" and "Normal" only when the enum is neither.
            if (_viewSwitchEnum.Value.Equals(LogPlotView.Decade))
            {
                SetViewName("Decade Table");
            }
            else if (_viewSwitchEnum.Value.Equals(LogPlotView.Spurious))
            {
                SetViewName("Spurious Table");
            }
            else if (_markerTableOnOff.Value)
            {
                SetViewName("Marker Table");
            }
            else
            {
                SetViewName("Normal");
            }
        }
    }

    #region Table dependency class
    /// <summary>
    /// Dependency class for View Switch.
    /// </summary>
    public class ViewSwitchDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Sets the view enum from the decade and spurious table flags.
        /// </summary>
        private IEnumParameter _viewSwitch;
        private IBooleanParameter _decadeTableOnOff;
        private IBooleanParameter _spurTableOnOff;

        public ViewSwitchDepInfo(IEnumParameter viewSwitch, IBooleanParameter decadeTableOnOff, IBooleanParameter spurTableOnOff)
            : base(viewSwitch, typeof(DecadeTableDepInfo), typeof(SpurTableDepInfo))
        {
            _viewSwitch = viewSwitch;
            _decadeTableOnOff = decadeTableOnOff;
            _spurTableOnOff = spurTableOnOff;
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            // Does nothing unless another dependency instigated the adjust.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // When both flags are on, decade wins; when neither is on, the view returns to Normal.
            if (_decadeTableOnOff.Value)
            {
                _viewSwitch.Value = LogPlotView.Decade;
            }
            else if (_spurTableOnOff.Value)
            {
                _viewSwitch.Value = LogPlotView.Spurious;
            }
            else
            {
                _viewSwitch.Value = LogPlotView.Normal;
            }
        }
    }

    /// <summary>
    /// Dependency class for View Switch Enum and Num.
    /// </summary>
    public class ViewSwitchEnumAndNumDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Mirrors the integer view number into the enum; the paired class below copies in the
        /// other direction, and each names the other as its dependent.
        /// </summary>
        private IEnumParameter _viewSwitchEnum;
        private IIntParameter _viewSwitchNum;

        public ViewSwitchEnumAndNumDepInfo(IEnumParameter viewSwitchEnum, IIntParameter viewSwitchNum)
            : base(viewSwitchEnum, typeof(ViewSwitchNumAndEnumDepInfo))
        {
            _viewSwitchEnum = viewSwitchEnum;
            _viewSwitchNum = viewSwitchNum;
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            // The integer is cast directly, so view numbers must match LogPlotView's underlying
            // values.
            _viewSwitchEnum.Value = (LogPlotView)_viewSwitchNum.Value;
        }
    }

    /// <summary>
    /// Dependency class for View Switch Num and Enum.
    /// </summary>
    public class ViewSwitchNumAndEnumDepInfo : DataObjDepInfo
    {
        private IEnumParameter _viewSwitchEnum;
        private IIntParameter _viewSwitchNum;

        public ViewSwitchNumAndEnumDepInfo(IIntParameter viewSwitchNum, IEnumParameter viewSwitchEnum)
            : base(viewSwitchNum, typeof(ViewSwitchEnumAndNumDepInfo))
        {
            _viewSwitchEnum = viewSwitchEnum;
            _viewSwitchNum = viewSwitchNum;
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            // Writes the enum's underlying integer, so Normal, Decade and Spurious map to their
            // declared numeric values.
            _viewSwitchNum.Value = (int)_viewSwitchEnum.Value;
        }
    }

    /// <summary>
    /// Dependency class for Marker Table and View Switch Enum.
    /// </summary>
    public class MarkerTableAndViewEnumDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _markerTable;
        private IEnumParameter _viewSwitchEnum;

        public MarkerTableAndViewEnumDepInfo(IBooleanParameter markerTable, IEnumParameter viewSwitchEnum)
            : base(markerTable, typeof(ViewSwitchDepInfo))
        {
            _markerTable = markerTable;
            _viewSwitchEnum = viewSwitchEnum;
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            // Acts only when the adjust was instigated by a DataObjDepInfo.
            DataObjDepInfo viewSwitchDep = _dependencyResolver.Instigator as DataObjDepInfo;
            if (viewSwitchDep != null)
            {
                // Any view other than Normal turns the marker table off; a Normal view leaves the
                // flag as it was.
                if ((LogPlotView)_viewSwitchEnum.Value != LogPlotView.Normal)
                {
                    _markerTable.Value = false;
                }
            }
        }
    }

    /// <summary>
    /// Dependency class for Spur Table and View Switch Enum.
    /// </summary>
    public class SpurTableAndViewEnumDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _spurTable;
        private IEnumParameter _viewSwitchEnum;

        public SpurTableAndViewEnumDepInfo(IBooleanParameter spurTable, IEnumParameter viewSwitchEnum)
            : base(spurTable, typeof(ViewSwitchDepInfo))
        {
            _spurTable = spurTable;
            _viewSwitchEnum = viewSwitchEnum;
        }

        /// <summary>
        /// Adjust function.
        /// </summary>
        public override void Adjust()
        {
            // The flag is true exactly when the view is Spurious, so switching to any other view
            // clears it.
            _spurTable.Value = (_viewSwitchEnum.Value).Equals(LogPlotView.Spurious);
        }
    }

    /// <summary>
    /// Dependency class for Decade Table and View Switch Enum.
    /// </summary>
    public class DecadeTableAndViewEnumDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _decadeTable;
        private IEnumParameter _viewSwitchEnum;

        public DecadeTableAndViewEnumDepInfo(IBooleanParameter decadeTable, IEnumParameter viewSwitchEnum)
            : base(decadeTable, typeof(ViewSwitchDepInfo))
        {
            _decadeTable = decadeTable;
            _viewSwitchEnum = viewSwitchEnum;
        }

        public override void Adjust()
        {
            // The flag is true exactly when the view is Decade.
            _decadeTable.Value = (_viewSwitchEnum.Value).Equals(LogPlotView.Decade);
        }
    }
    #endregion Table dependency class

    /// <summary>
    /// Base class for common of Displayed Noise TraceListValue and RefTraceListvalue
    /// </summary>
    public class LogPlotListValue : SAListValue
    {
        /// <summary>
        /// The array-only constructor leaves both offsets at 0 and all five flags false.
        /// </summary>
        private double m_startOffset;
        private double m_stopOffset;
        private bool m_amRejection = false;
        private bool m_isAMCompensatedRefTrace = false;
        private bool m_isRecalledTrace = false;
        private bool m_nfeEnabled = false;
        private bool m_isDanlTrace = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public LogPlotListValue(Array array)
            : base(array)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogPlotListValue(Array array, double startOffset, double stopOffset, bool amRejection, bool nfe, bool isDanl)
            : base(array)
        {
            m_startOffset = startOffset;
            m_stopOffset = stopOffset;
            m_amRejection = amRejection;
            m_nfeEnabled = nfe;
            m_isDanlTrace = isDanl;
            // These two flags are always cleared on construction and must be set afterwards, as
            // Clone does.
            m_isAMCompensatedRefTrace = false;
            m_isRecalledTrace = false;
        }

        /// <summary>
        /// Update the startFreq and stopFreq of the trace.
        /// </summary>
        public double StartOffset
        {
            get { return m_startOffset; }
            set { m_startOffset = value; }
        }

        public double StopOffset
        {
            get { return m_stopOffset; }
            set { m_stopOffset = value; }
        }

        public bool AMRejection
        {
            get { return m_amRejection; }
            set { m_amRejection = value; }
        }

        public bool IsAMCompensatedRefTrace
        {
            get { return m_isAMCompensatedRefTrace; }
            set { m_isAMCompensatedRefTrace = value; }
        }

        public bool IsRecalledTrace
        {
            get { return m_isRecalledTrace; }
            set { m_isRecalledTrace = value; }
        }

        public bool NfeEnabled
        {
            get { return m_nfeEnabled; }
            set { m_nfeEnabled = value; }
        }

        public bool IsDanlTrace
        {
            get { return m_isDanlTrace; }
            set { m_isDanlTrace = value; }
        }

        /// <summary>
        /// Builds a new value from ToArray and the five constructor-carried fields. It then copies
        /// the two flags the constructor resets, so all seven fields match the source.
        /// </summary>
        public LogPlotListValue Clone()
        {
            var cloned = new LogPlotListValue(ToArray(), StartOffset, StopOffset, AMRejection, NfeEnabled, IsDanlTrace);
            cloned.IsAMCompensatedRefTrace = IsAMCompensatedRefTrace;
            cloned.IsRecalledTrace = IsRecalledTrace;
            return cloned;
        }
    }

}//namespace
