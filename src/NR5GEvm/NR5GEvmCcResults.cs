/*
 * Holds one component carrier's NR EVM results as named parameters in a data dictionary and
 * refreshes them from the MAC measurement output for that carrier. The constructor binds every
 * parameter reference once. AllocArraySegments reserves reusable float buffers with zero length.
 * Go then fills the buffers and parameters from the carrier's output entry.
 * ClearArraySegmentReference swaps the trace values for placeholders when resources are released.
 * GetErrorSummaryResults reads back the scalar values stored by the latest Go.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Calculates and maintains the EVM results and traces of one component carrier.
    /// </summary>
    public class NR5GEvmCcResults : BriroDor.Measurements.Common.MccMeasCcResult
    {
        /// <summary>
        /// Trace-valued results, bound by name in InitDataObjects and given new list values on
        /// every Go.
        /// </summary>
        private SAListParameter<float> _resIqRawDataEnvelopeV;
        private ITimeParameter _resRfEnvelopeTraceLength;
        private SAListParameter<float> _resBurstInfoV;
        private SAListParameter<float> _resIqMeasDataV;
        private SAListParameter<float> _resMeasPointIDataV;
        private SAListParameter<float> _resMeasPointQDataV;
        private SAListParameter<float> _resIqRefDataV;
        private SAListParameter<float> _resRefPointIDataV;
        private SAListParameter<float> _resRefPointQDataV;
        /// <summary>
        /// Scalar results, declared in the same order in which GetErrorSummaryResults packs them.
        /// </summary>
        private IDoubleParameter _rmsEvm;
        private IDoubleParameter _peakEvm;
        private IDoubleParameter _pilotEvm;
        private IDoubleParameter _dataEvm;
        private IDoubleParameter _pmblEvm;
        private IDoubleParameter _freqError;
        private IDoubleParameter _symClkError;
        private IDoubleParameter _cpe;
        private IDoubleParameter _syncCorrection;
        private IDoubleParameter _iqOffset;
        private IDoubleParameter _iqQuadError;
        private IDoubleParameter _iqGainImb;
        private IDoubleParameter _iqTimeSkew;

        /// <summary>
        /// Reusable backing buffers for the traces; Go resizes and writes them, and
        /// ClearArraySegmentReference replaces the trace values built from them.
        /// </summary>
        private ArraySegmentEx<float> _resIqRawEnvelopeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqMeasVArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasQArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqRefVArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefQArraySegment = new ArraySegmentEx<float>();

        /// <summary>
        /// The base stores the dictionary and carrier index used later as _data and _ccIndex;
        /// parameter references are looked up once here and reused by every later call.
        /// </summary>
        public NR5GEvmCcResults(IDataDictionary data, ArrayManagerObserver arrManObserver, int ccIndex) : 
               base(data , arrManObserver, ccIndex)
        {   
            InitDataObjects();     
        }

        private void InitDataObjects()    	
        {
            // Dictionary keys do not always match the field names, e.g. "ResIMeasDataV" feeds
            // _resMeasPointIDataV and "ResIRefDataV" feeds _resRefPointIDataV.
            _resIqRawDataEnvelopeV = _data.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV");
            _resRfEnvelopeTraceLength = _data.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength");
            _resIqMeasDataV = _data.SafeGet<SAListParameter<float>>("ResIqMeasDataV");
            _resMeasPointIDataV = _data.SafeGet<SAListParameter<float>>("ResIMeasDataV");
            _resMeasPointQDataV = _data.SafeGet<SAListParameter<float>>("ResQMeasDataV");
            _resIqRefDataV = _data.SafeGet<SAListParameter<float>>("ResIqRefDataV");
            _resRefPointIDataV = _data.SafeGet<SAListParameter<float>>("ResIRefDataV");
            _resRefPointQDataV = _data.SafeGet<SAListParameter<float>>("ResQRefDataV");

            // Scalars are fetched as DoubleParameter but held through the IDoubleParameter
            // interface.
            _rmsEvm = _data.SafeGet<DoubleParameter>("ResRmsEvm");
            _peakEvm = _data.SafeGet<DoubleParameter>("ResPkEvm");
            _pilotEvm = _data.SafeGet<DoubleParameter>("ResPilotEvm");
            _dataEvm = _data.SafeGet<DoubleParameter>("ResDataEvm");
            _pmblEvm = _data.SafeGet<DoubleParameter>("ResPbmlEvm");
            _freqError = _data.SafeGet<DoubleParameter>("ResFreqError");
            _symClkError = _data.SafeGet<DoubleParameter>("ResSymClkError");
            _cpe = _data.SafeGet<DoubleParameter>("ResCpe");
            _syncCorrection = _data.SafeGet<DoubleParameter>("ResSyncCorrection");
            _iqOffset = _data.SafeGet<DoubleParameter>("ResIqOffset");
            _iqQuadError = _data.SafeGet<DoubleParameter>("ResIqQuadError");
            _iqGainImb = _data.SafeGet<DoubleParameter>("ResIqGainImb");
            _iqTimeSkew = _data.SafeGet<DoubleParameter>("ResIqTimeSkew");

            _resBurstInfoV = _data.SafeGet<SAListParameter<float>>("ResBurstInfoV");
        }

        /// <summary>
        /// Interleaved measured and reference vectors hold I,Q pairs, so they get twice the
        /// per-component capacity: with 4,000,000 points that is 8,000,000 floats. Resize(0) leaves
        /// each buffer empty until Go sizes it.
        /// </summary>
        public override void AllocArraySegments()	
        {
            // allocate the array segment
            int maxNumberOfAcqPoints = NR5GEvmMeasurement.MaxNumberOfAcqPoints;
            AllocSegment(_resIqRawEnvelopeArraySegment, maxNumberOfAcqPoints).Resize(0);
            AllocSegment(_resIqMeasVArraySegment,maxNumberOfAcqPoints*2).Resize(0);
            AllocSegment(_resMeasIArraySegment, maxNumberOfAcqPoints).Resize(0);
            AllocSegment(_resMeasQArraySegment, maxNumberOfAcqPoints).Resize(0);
            AllocSegment(_resIqRefVArraySegment, maxNumberOfAcqPoints*2).Resize(0);
            AllocSegment(_resRefIArraySegment, maxNumberOfAcqPoints).Resize(0);
            AllocSegment(_resRefQArraySegment, maxNumberOfAcqPoints).Resize(0);
        }

        /// <summary>
        /// Every trace except burst info gets a one-element list holding -999f, so the exported
        /// values are no longer built from the segments once resources are released.
        /// </summary>
        public override void ClearArraySegmentReference()
        {
            _resIqRawDataEnvelopeV.Value = new SAListValue<float>(-999f);
            _resIqMeasDataV.Value = new SAListValue<float>(-999f);
            _resMeasPointIDataV.Value = new SAListValue<float>(-999f);
            _resMeasPointQDataV.Value = new SAListValue<float>(-999f);
            _resIqRefDataV.Value = new SAListValue<float>(-999f);
            _resRefPointIDataV.Value = new SAListValue<float>(-999f);
            _resRefPointQDataV.Value = new SAListValue<float>(-999f);
        }

        /// <summary>
        /// Expects macMeasBase to be the NR5GEvm MAC measurement and reads the output entry at this
        /// carrier's index; it needs the segments from AllocArraySegments.
        /// </summary>
        public override void Go(MacIQMeasBase macMeasBase)
        {
            BriroDor.MAC.NR5GEvm nr5gMacMeas = macMeasBase as BriroDor.MAC.NR5GEvm;
            NR5GEvmBebopOutput bebopOutPut = nr5gMacMeas.BebopOutputList[_ccIndex] as NR5GEvmBebopOutput;
            // Raw IQ data is interleaved I,Q, so the sample count is half its length: 2000 floats
            // give 1000 samples.
            int acqPoints = nr5gMacMeas.IqRawData.Length / 2;

            GenerateRFEnvelopeTrace(nr5gMacMeas.IqRawData, _resIqRawEnvelopeArraySegment, acqPoints, 0, false);
            // Export result to display
            this._resIqRawDataEnvelopeV.Value = ListValueUtil.GetSAListValue(_resIqRawEnvelopeArraySegment);
            this._resRfEnvelopeTraceLength.Value = nr5gMacMeas.ActualAquisitionTime;

            // The copies into these segments are what the de-interleaving loop below reads from.
            this._resIqMeasDataV.Value = ListValueUtil.CopyAndGetSAListValue(bebopOutPut.FOfdmMeasV, _resIqMeasVArraySegment);
            this._resIqRefDataV.Value = ListValueUtil.CopyAndGetSAListValue(bebopOutPut.FOfdmReferenceV, _resIqRefVArraySegment);

            // acqPoints is reused and now holds the measured vector's interleaved length; the
            // reference split uses the same count.
            acqPoints = bebopOutPut.FOfdmMeasV.Length;
            _resMeasIArraySegment.Resize(acqPoints / 2);
            _resMeasQArraySegment.Resize(acqPoints / 2);
            _resRefIArraySegment.Resize(acqPoints / 2);
            _resRefQArraySegment.Resize(acqPoints / 2);
            //Separate meas and ref trace I & Q value
            for (int index  = 0 ;index< acqPoints / 2; index++)
            {
                _resMeasIArraySegment[index] = _resIqMeasVArraySegment[2 * index];
                _resMeasQArraySegment[index] = _resIqMeasVArraySegment[2 * index + 1];

                _resRefIArraySegment[index] = _resIqRefVArraySegment[2 * index];
                _resRefQArraySegment[index] = _resIqRefVArraySegment[2 * index + 1];
            }
            _resMeasPointIDataV.Value = ListValueUtil.GetSAListValue(_resMeasIArraySegment);
            _resMeasPointQDataV.Value = ListValueUtil.GetSAListValue(_resMeasQArraySegment);
            _resRefPointIDataV.Value = ListValueUtil.GetSAListValue(_resRefIArraySegment);
            _resRefPointQDataV.Value = ListValueUtil.GetSAListValue(_resRefQArraySegment);

            // Most outputs are vectors and only element 0 is kept; frequency error and sync
            // correction are read as single values.
            this._rmsEvm.Value = bebopOutPut.FOfdmEvmV[0];
            this._peakEvm.Value = bebopOutPut.FOfdmPeakEvmV[0];
            this._pilotEvm.Value = bebopOutPut.FOfdmPilotEvmV[0];
            this._dataEvm.Value = bebopOutPut.FOfdmDataEvmV[0];
            this._pmblEvm.Value = bebopOutPut.FOfdmPmblEvmV[0];
            this._freqError.Value = bebopOutPut.FOfdmFreqError;
            // Symbol clock error is scaled by 1e7 before it is stored; e.g. 2.5e-7 becomes 2.5.
            this._symClkError.Value = bebopOutPut.FOfdmSymClkError[0] * 10000000;
            this._cpe.Value = bebopOutPut.FOfdmCpe[0];
            this._syncCorrection.Value = bebopOutPut.FOfdmSyncCorrection;
            // IQ offset is converted as 10·log10, so 0.001 gives -30; a zero input yields negative
            // infinity from Math.Log10.
            this._iqOffset.Value = 10 * Math.Log10(bebopOutPut.FOfdmIqOffset[0]);
            this._iqQuadError.Value = bebopOutPut.FOfdmIqQuadError[0];
            this._iqGainImb.Value = bebopOutPut.FOfdmIqGainImb[0];
            this._iqTimeSkew.Value = bebopOutPut.FOfdmIqTimeSkew[0];

            // Burst info goes into a fresh array on each call rather than a reusable segment,
            // sized to the output's current length.
            acqPoints = bebopOutPut.FOfdmBurstInfoV.Length;
            float[] vectorBurstInfo = new float[acqPoints];
            for (int index = 0; index< acqPoints; index++)
            {
                vectorBurstInfo[index] = bebopOutPut.FOfdmBurstInfoV[index]; 
            }
            this._resBurstInfoV.Value = new SAListValue<float>(vectorBurstInfo);
        }

        /// <summary>
        /// Index 0 is RMS EVM and index 12 is IQ time skew, following the field order; values are
        /// whatever the latest Go stored.
        /// </summary>
        public SAListValue<double> GetErrorSummaryResults()
        {
            double[] ds = new double[13];
            ds[0] = _rmsEvm.Value;
            ds[1] = _peakEvm.Value;
            ds[2] = _pilotEvm.Value;
            ds[3] = _dataEvm.Value;
            ds[4] = _pmblEvm.Value;
            ds[5] = _freqError.Value;
            ds[6] = _symClkError.Value;
            ds[7] = _cpe.Value;
            ds[8] = _syncCorrection.Value;
            ds[9] = _iqOffset.Value;
            ds[10] = _iqQuadError.Value;
            ds[11] = _iqGainImb.Value;
            ds[12] = _iqTimeSkew.Value;

            return new SAListValue<double>(ds);
        }
    }
}
