/*
 * Helper members of the noise figure measurement: frequency-list checks that decide whether to
 * build a preselector tuning list and whether to measure one point at a time, a wait that holds
 * the fetch-complete event low while blocking on measurement completion, and a store/restore pair
 * for sweep time, auto sweep time and averaging state. StoreSweepControlSettings must run before
 * RestoreSweepControlSettings, because the restore writes back the stored fields and then clears
 * them. Persistent settings are saved through the parent application except while a calibration is
 * running.
 */
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstConfInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Serialize;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Graph;
using BriroDor.Vsa.UI;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using Scpi = Keysight.Ccl.Api.UI.Scpi;
using BriroDor.PlatformDatabase;
using System.Collections.Generic;
using System.Windows;
using BriroDor.Interfaces;
using Keysight.SA.Hooks;
using BriroDor.Hooks;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Physics;
using InstConfiguration;


namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Noise Figure Application Measurement
    /// </summary>
    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
    {
        private static readonly int TRACE_NUM = 2;
        private static readonly int MAX_POINTS = 501;
        /// <summary>
        /// The four container type values are distinct single bits, so they can be combined or
        /// tested as flags without overlapping.
        /// </summary>
        private static readonly DataContainerType LossCompDataContainerType = (DataContainerType)0x100;
        private static readonly DataContainerType ENRDataContainerType = (DataContainerType)0x200;
        private static readonly DataContainerType FreqListDataContainerType = (DataContainerType)0x400;
        private static readonly DataContainerType LimitsDataContainerType = (DataContainerType)0x800;
        private static readonly int MARKER_NUM = 4;
        private static readonly int SWEEP_POINTS = 401;
        public static readonly int POINTS_IN_METER_VIEW_TRACE = 61;


        internal delegate void NumericSuffixDelegate(int markerNum);
        private delegate void GetAmplitudeAtXDelegate(NFTraceDataType dataType, double freq, out double val);
        private delegate void GetDeltaAmpltudeDelegate(NFTraceDataType dataType, double freq1,
                                                         double freq2, out double val);
        private delegate void GetTraceMaxMinDelegate(NFTraceDataType dataType,
                                                         out ListValue val);
        private delegate void GetAmplitudeRangePlusFrequenciesDelegate(NFTraceDataType dataType,
                                                         out ListValue valList);
        private delegate ExtLOMode GetDUTLOModeDelegate();
        private delegate void SetDUTLOModeDelegate(ExtLOMode loMode);

        public delegate void DoOverlapOperationDelegate(OverlappedOperationEvent oe);

        /// <summary>
        /// When preselector is present, make list for YTF
        /// </summary>
        /// <returns>Returns true if any frequency above the YTF minimum is found in the meas freq list</returns>
        public bool AnyHighBandFreqsInMeasList(bool replaceCurrentList)
        {
            bool anyHighBandFreqFound = false;
            double[] measFreqList = m_MeasFrequencyList.Value.ToArray();

            // The YTF list is cleared before the preselector check, so with replaceCurrentList
            // true and no preselector hardware the list ends up empty.
            if (replaceCurrentList)
            {
                m_YTFFreqs.Clear();
            }

            if (m_PreselHwExist == false)
            {
                return false;
            }

            // Only frequencies strictly above 3.6e9 count: a list of 1e9, 3.6e9 and 5e9 returns
            // true and, when replacing, leaves only 5e9 in the YTF list. With replaceCurrentList
            // false the YTF list is left as it was and only the return value is computed.
            for (int i = 0; i < measFreqList.Length; i++)
            {
                bool isAddingList = false;
                double freqValue = measFreqList[i];

                if (freqValue > 3.6e9)
                {
                    isAddingList = true;
                    anyHighBandFreqFound = true;
                }

                if (isAddingList && replaceCurrentList)
                {
                    m_YTFFreqs.Add(freqValue);
                }
            }

            return anyHighBandFreqFound;
        }

        /// <summary>
        /// Check if the frequency list is in the FIXED Mode.
        /// </summary>
        private bool IsFixedMode()
        {
            return (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed;
        }

        private bool IsStripChartViewEnabled()
        {
            return m_StripChartViewEnabled.Value;
        }

        /// <summary>
        /// Check if the measurement must be done one frequency point at a time
        /// </summary>
        private bool MeasureOneFrequencyPoint()
        {
            if (IsFixedMode())
            {
                // Fixed mode
                return true;
            }

            // List mode with exactly one entry is treated like fixed mode. The length comes from
            // the user list returned by NoiseFigureFunctions, not from m_MeasFrequencyList. Any
            // other mode, or a list that is longer or empty, gives false.
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                // List mode
                IListParameter freqList = NoiseFigureFunctions.GetCurrentUserFreqList(DataDictionary);

                if (freqList.Value.Length == 1)
                {
                    // List of length 1
                    return true;
                }
            }

            return false;
        }

        private void UpdateTablePositionMaxValue()
        {
            int numberSweepPoints = NoiseFigureFunctions.GetNumberSweepPoints(DataDictionary);
            // A count of zero leaves both maximums at their previous values.
            if (numberSweepPoints != 0)
            {
                m_TablePosition.MaxValue = numberSweepPoints;
                m_DisplayTablePosition.MaxValue = numberSweepPoints;
            }
        }
        
        private void WaitMeasComplete()
        {
            // The fetch-complete event stays reset for the whole time this thread blocks on the
            // measurement-complete event, and is set again once that event has been signalled.
            // WaitOne has no timeout here, so the call blocks until the measurement side signals.
            m_WaitForFetchCompleteEvent.Reset();
            m_WaitForMeasCompleteEvent.WaitOne();
            m_WaitForFetchCompleteEvent.Set();
        }

        private void StoreSweepControlSettings()
        {
            // This snapshot is what RestoreSweepControlSettings writes back.
            m_PreCalAutoSweepTime = m_AutoSweepTime.Value;
            m_PreCalSweepTime = m_SweepTime.Value;
            m_PreCalAverageState = m_SweepAverageState.Value;
        }

        private void RestoreSweepControlSettings()
        {
            // This guard flag makes a call that arrives while the assignments below are running
            // return at once instead of restoring again.
            if(m_RestoringSwpSettings)
        {
            return;
        }

            m_RestoringSwpSettings = true;
            // Settings are restored only when averaging was recorded as on. Afterwards the stored
            // fields go back to 0, false and false, so a second restore without a new store
            // changes nothing.
            if (m_PreCalAverageState)
        {
                m_SweepTime.Value = m_PreCalSweepTime;
                m_AutoSweepTime.Value = m_PreCalAutoSweepTime;
                m_PreCalSweepTime = 0.0;
                m_PreCalAutoSweepTime = false;
                m_PreCalAverageState = false;
            }
            m_RestoringSwpSettings = false;
        }

        private void SavePowerOnPersistents()
        {
            // Persistents are not saved while m_CalInProgress is true.
            if (m_CalInProgress == false)
            {
                _parentApp.SavePowerOnPersistents();
            }
        }

    }
}
