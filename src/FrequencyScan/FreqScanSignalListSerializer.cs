/*
 * Imports a saved signal list into the frequency scan measurement. When the scan is stopped, or
 * its sequence is anything other than one-shot, the sweep is first aborted and restarted through
 * the measurement's sweep-control factory. Any signals already in the list are deleted before the
 * base serializer parses the new table. A sort is then requested, so the loaded entries end up
 * ordered. The constructor caches the measurement and its data dictionary, and the import reads
 * both.
 */
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;

using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.FrequencyScan
{
    public class FreqScanSignalListSerializer : SignalListSerializer
    {
        private FreqScanMeasurement m_freqScanMeas;
        private IDataDictionary m_data;

        public FreqScanSignalListSerializer(object measSyncRoot, IMeasurement meas, ISignalListSerializer signalListSerializer)
            : base(measSyncRoot, (Keysight.SA.Data.DataDictionary) meas.DataDictionary, meas.ScpiName, signalListSerializer)
        {
            // The import dereferences this field unconditionally, so the measurement passed in
            // must be a FreqScanMeasurement.
            m_freqScanMeas = meas as FreqScanMeasurement;
            m_data = meas.DataDictionary; 
        }

        protected override void ImportSignalListString(int index, string text,
            List<IRecallWarning> warnings = null)
        {
            IBooleanParameter isScanStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IEnumParameter scanSequence = m_data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);

            // An abort/restart is skipped only for a running one-shot scan; a stopped scan or any
            // other sequence gets it.
            if (isScanStopped.Value || (ScanSequence)scanSequence.Value != ScanSequence.OneShot)
            {
                m_freqScanMeas.SweepControlStateFactory.DoAbortRestartUI(true, false, false, false);
            }

            IIntParameter numOfSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // The deletion runs only when the current list has at least one signal.
            if (numOfSignals.Value != 0)
            {
                m_freqScanMeas.SignalListDataHandler.DeleteAll(true);
            }

            // Part 2: Import actual table content.
            base.ImportSignalListString(index, text, null);  // ignore warnings
            // After table has been loaded, trigger sorting.
            m_freqScanMeas.SweepControlStateFactory.PerformSorting();
        } 
    }  // end of class
}
