/*
 * Switches which per-range scan settings are editable when the step/time control mode changes. In
 * Dwell mode each range's step and measurement time are editable, and scan points and scan time
 * are locked. In the other mode this is reversed, and each range's step is recomputed from its
 * start, stop and point count. The time-domain scan type also locks the step in Dwell mode and the
 * scan points in the other mode. Locked parameters get a message from the EMIReceiver resource
 * manager obtained at construction.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
    public class StepTimeControlDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_stepTimeControl;
        private IFrequencyParameterArray m_rangeStep;
        private IBooleanParameterArray m_rangeStepMode;
        private ITimeParameterArray m_rangeMeasTime;
        private IBooleanParameterArray m_rangeMeasTimeMode;
        private IIntParameterArray m_rangeScanPoints;
        private IBooleanParameterArray m_rangeScanPointsMode;
        private ITimeParameterArray m_rangeScanTime;
        private IBooleanParameterArray m_rangeScanTimeMode;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        private IFrequencyParameterArray m_rangeStartFreq;
        private IFrequencyParameterArray m_rangeStopFreq;
        private IEnumParameter m_scanType;

        /// <summary>
        /// Only the StepTimeControl parameter is passed to the base, with no superior types; the
        /// constructor caches the per-range arrays, scan type and the resource manager used for
        /// disabled messages.
        /// </summary>
        public StepTimeControlDepInfo(IDataDictionary info)
            : base((IParameter)(IEnumParameter)info[NameStrings.StepTimeControl])
        {
            m_stepTimeControl = (IEnumParameter)info[NameStrings.StepTimeControl];
            m_rangeStep = (IFrequencyParameterArray)info[NameStrings.RangeStep];
            m_rangeStepMode = (IBooleanParameterArray)info[NameStrings.RangeStepMode];
            m_rangeMeasTime = (ITimeParameterArray)info[NameStrings.RangeMeasTime];
            m_rangeMeasTimeMode = (IBooleanParameterArray)info[NameStrings.RangeMeasTimeMode];
            m_rangeScanPoints = (IIntParameterArray)info[NameStrings.RangeScanPoints];
            m_rangeScanPointsMode = (IBooleanParameterArray)info[NameStrings.RangeScanPointsMode];
            m_rangeScanTime = (ITimeParameterArray)info[NameStrings.RangeScanTime];
            m_rangeScanTimeMode = (IBooleanParameterArray)info[NameStrings.RangeScanTimeMode];
            m_rangeStartFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStopFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_scanType = info.SafeGet<IEnumParameter>(NameStrings.ScanType);
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
        }
        public override void FirstChange()
        {
            if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Dwell)
            {
                // Indices 0 to 9 are hard-coded, so every per-range array must hold at least ten
                // entries.
                for (int idx = 0; idx < 10; idx++)
                {
                    // With the time-domain scan type the step and its mode stay disabled even in
                    // Dwell mode.
                    if((ScanType)m_scanType.Value != ScanType.TimeDomain)
                    {
                        m_rangeStep[idx].Enabled = true;
                        m_rangeStepMode[idx].Enabled = true;
                    }
                    else
                    {
                        m_rangeStep[idx].Enabled = false;
                        m_rangeStepMode[idx].Enabled = false;
                    }
                    m_rangeMeasTime[idx].Enabled = true;
                    m_rangeMeasTimeMode[idx].Enabled = true;
                    m_rangeScanPoints[idx].Enabled = false;
                    m_rangeScanPointsMode[idx].Enabled = false;
                    m_rangeScanTime[idx].Enabled = false;
                    m_rangeScanTimeMode[idx].Enabled = false;

                    // All four locked scan-point and scan-time parameters get the same
                    // NoScanTimePoints message.
                    m_rangeScanPoints[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");
                    m_rangeScanPointsMode[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");
                    m_rangeScanTime[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");
                    m_rangeScanTimeMode[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");
                }
            }
            else
            {
                for (int idx = 0; idx < 10; idx++)
                {
                    m_rangeStep[idx].Enabled = false;
                    m_rangeStepMode[idx].Enabled = false;
                    m_rangeMeasTime[idx].Enabled = false;
                    m_rangeMeasTimeMode[idx].Enabled = false;

                    // These messages belong to the step and meas-time parameters, which are
                    // re-enabled briefly below but end disabled.
                    m_rangeStep[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoStepDwell");
                    m_rangeStepMode[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoStepDwell");
                    m_rangeMeasTime[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoStepDwell");
                    m_rangeMeasTimeMode[idx].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoStepDwell");

                    // Scan points become editable here unless the scan type is time-domain.
                    if((ScanType)m_scanType.Value != ScanType.TimeDomain)
                    {
                        m_rangeScanPoints[idx].Enabled = true;
                        m_rangeScanPointsMode[idx].Enabled = true;
                    }
                    else
                    {
                        m_rangeScanPoints[idx].Enabled = false;
                        m_rangeScanPointsMode[idx].Enabled = false;
                    }
                    // Scan time is editable in this mode for every scan type.
                    m_rangeScanTime[idx].Enabled = true;
                    m_rangeScanTimeMode[idx].Enabled = true;

                    // Step and meas time are re-enabled only around the step write and disabled
                    // right after, so the write happens while they are enabled and the range ends
                    // with them locked.
                    m_rangeStep[idx].Enabled = true;
                    m_rangeStepMode[idx].Enabled = true;
                    m_rangeMeasTime[idx].Enabled = true;
                    m_rangeMeasTimeMode[idx].Enabled = true;

                    // Step is the span divided by the number of intervals, e.g. start 30 MHz, stop
                    // 1030 MHz and 1001 points give 1000 MHz / 1000 = 1 MHz.
                    m_rangeStep[idx].Value = (m_rangeStopFreq[idx].Value - m_rangeStartFreq[idx].Value) / (m_rangeScanPoints[idx].Value - 1);

                    m_rangeStep[idx].Enabled = false;
                    m_rangeStepMode[idx].Enabled = false;
                    m_rangeMeasTime[idx].Enabled = false;
                    m_rangeMeasTimeMode[idx].Enabled = false;
                }
            }
        }
    }
}
