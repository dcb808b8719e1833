/*
 * Creates frequency-scan parameters that no SCPI command reaches: resolution bandwidth shape,
 * sweep-time auto rule, total range points, range preset, and range and total sweep times. Each
 * gets a key and a default that is also copied into its value. The two enums and the point count
 * are registered with the SCPI extender with a null command and a null query, and the two time
 * parameters are not registered at all.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.FrequencyScan
{
    [System.ComponentModel.DesignerCategory("")]
    public class MiscStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The fields are protected, so derived factories can read or reconfigure these parameters.
        /// </summary>
        protected IEnumParameter m_filterType;
        protected IEnumParameter m_autoSweepTimeRules;
        protected IIntParameter m_totalRangePoints;
        protected IEnumParameter m_cisprPreset;
        protected ITimeParameter m_rangeSweepTime;
        protected ITimeParameter m_totalSweepTime;

        public MiscStateFactory(IDataDictionary data, string measNode)
            : base("MiscStateFactory")
        {

            m_filterType = new EnumParameter<FilterType>();
            m_filterType.Key = "Resolution Bandwidth Shape";
            m_filterType.Value = m_filterType.DefaultValue = FilterType.Gaussian;
            _scpiExtender.SetScpiCommand(m_filterType, null);
            _scpiExtender.SetScpiQuery(m_filterType, null);
            m_autoSweepTimeRules = new EnumParameter<SwpTimeAutoRule>();
            m_autoSweepTimeRules.Key = "Sweep Time Auto Rule";
            m_autoSweepTimeRules.Value = m_autoSweepTimeRules.DefaultValue = SwpTimeAutoRule.Normal;
            _scpiExtender.SetScpiCommand(m_autoSweepTimeRules, null);
            _scpiExtender.SetScpiQuery(m_autoSweepTimeRules, null);

            m_totalRangePoints = new IntParameter();
            m_totalRangePoints.CustomerVisible = true;
            m_totalRangePoints.Value = m_totalRangePoints.DefaultValue = 1;
            // The point count starts at 1, and its upper bound is
            // FreqScanMeasurement.MAX_TRACE_POINT; no minimum is set here.
            m_totalRangePoints.MaxValue = FreqScanMeasurement.MAX_TRACE_POINT;
            m_totalRangePoints.DisabledErrorMessage = "";
            m_totalRangePoints.Key = NameStrings.TotalRangePoints;
            m_totalRangePoints.SaveRecallType = 22;
            _scpiExtender.SetScpiCommand(m_totalRangePoints, null);
            _scpiExtender.SetScpiQuery(m_totalRangePoints, null);

            m_cisprPreset = new EnumParameter<RangePreset>();
            m_cisprPreset.Key = NameStrings.RangePreset;
            m_cisprPreset.Value = m_cisprPreset.DefaultValue = RangePreset.CISPRA;
            _scpiExtender.SetScpiCommand(m_cisprPreset, null);
            _scpiExtender.SetScpiQuery(m_cisprPreset, null);

            m_rangeSweepTime = new TimeParameter();
            m_rangeSweepTime.Key = NameStrings.TotalRangeTime;
            // Both sweep times start at 0 seconds for default and value, and the limits set after
            // them span 0.001 s to 4000 s.
            m_rangeSweepTime.DefaultValue = 0;
            m_rangeSweepTime.Value = m_rangeSweepTime.DefaultValue;
            m_rangeSweepTime.MinValue = 0.001;
            m_rangeSweepTime.MaxValue = 4000; //4000s

            m_totalSweepTime = new TimeParameter();
            m_totalSweepTime.Key = NameStrings.TotalSweepTime;
            // Only the total sweep time gets a display name; the range sweep time is known only by
            // its key.
            m_totalSweepTime.DisplayName = "Sweep Time";
            m_totalSweepTime.DefaultValue = 0;
            m_totalSweepTime.Value = m_totalSweepTime.DefaultValue;
            m_totalSweepTime.MinValue = 0.001;
            m_totalSweepTime.MaxValue = 4000; //4000s
        }
    }
}
