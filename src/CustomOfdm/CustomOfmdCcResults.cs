using System;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Measurements.Common;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Vsa.Measurement;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfmdCcResults : MccMeasCcResult
    {
        /// <summary>
        /// Backing buffers for the vector results. The interleaved IQ buffers and the separate I/Q
        /// buffers are filled in Go.
        /// </summary>
        private ArraySegmentEx<float> _resIqRawEnvelopeArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqMeasVArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resMeasQArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resIqRefVArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefIArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _resRefQArraySegment = new ArraySegmentEx<float>();

        private SAListParameter<float>    _resIqRawDataEnvelopeV;
        private ITimeParameter            _resRfEnvelopeTraceLength;
        private SAListParameter<float>    _resBurstInfoV;
        private SAListParameter<float>    _resIqMeasDataV;
        private SAListParameter<float>    _resMeasPointIDataV;
        private SAListParameter<float>    _resMeasPointQDataV;
        private SAListParameter<float>    _resIqRefDataV;
        private SAListParameter<float>    _resRefPointIDataV;
        private SAListParameter<float>    _resRefPointQDataV;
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
        private IStringParameter _resUsers;

        /// <summary>
        /// ccIndex selects which entry of the MAC output list Go reads.
        /// </summary>
        public CustomOfmdCcResults(IDataDictionary data, ArrayManagerObserver arrManObserver, int ccIndex)
            : base(data, arrManObserver, ccIndex)
        {
            InitDataObjects();
        }

        private void InitDataObjects()
        {
            _resIqRawDataEnvelopeV        = _data.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV");
            _resRfEnvelopeTraceLength     = _data.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength");
            _resIqMeasDataV               = _data.SafeGet<SAListParameter<float>>("ResIqMeasDataV");
            _resMeasPointIDataV           = _data.SafeGet<SAListParameter<float>>("ResIMeasDataV");
            _resMeasPointQDataV           = _data.SafeGet<SAListParameter<float>>("ResQMeasDataV");
            _resIqRefDataV                = _data.SafeGet<SAListParameter<float>>("ResIqRefDataV");
            _resRefPointIDataV            = _data.SafeGet<SAListParameter<float>>("ResIRefDataV");
            _resRefPointQDataV            = _data.SafeGet<SAListParameter<float>>("ResQRefDataV");

            // Each scalar is fetched as the concrete DoubleParameter but kept through the
            // IDoubleParameter interface.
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
            _resUsers = _data.SafeGet<StringParameter>("ResUsers");
        }

        public override void AllocArraySegments()
        {
            // The interleaved IQ buffers get twice the capacity of the I-only and Q-only buffers
            // because Go reads them as I,Q pairs. Resize(0) leaves each buffer empty until Go sets
            // its length.
            AllocSegment(_resIqRawEnvelopeArraySegment, 4000000).Resize(0);
            AllocSegment(_resIqMeasVArraySegment, 8000000).Resize(0);
            AllocSegment(_resMeasIArraySegment, 4000000).Resize(0);
            AllocSegment(_resMeasQArraySegment, 4000000).Resize(0);
            AllocSegment(_resIqRefVArraySegment, 8000000).Resize(0);
            AllocSegment(_resRefIArraySegment, 4000000).Resize(0);
            AllocSegment(_resRefQArraySegment, 4000000).Resize(0);
        }

        public override void ClearArraySegmentReference()
        {
            // Each vector result becomes a single -999 value in place of segment-backed data.
            _resIqRawDataEnvelopeV.Value = new SAListValue<float>(new float[] { -999f });
            _resIqMeasDataV.Value        = new SAListValue<float>(new float[] { -999f });
            _resMeasPointIDataV.Value    = new SAListValue<float>(new float[] { -999f });
            _resMeasPointQDataV.Value    = new SAListValue<float>(new float[] { -999f });
            _resIqRefDataV.Value         = new SAListValue<float>(new float[] { -999f });
            _resRefPointIDataV.Value     = new SAListValue<float>(new float[] { -999f });
            _resRefPointQDataV.Value     = new SAListValue<float>(new float[] { -999f });
        }

        public override void Go(MacIQMeasBase macMeasBase)
        {
            BriroDor.MAC.CustomOfdm macOfdm = macMeasBase as BriroDor.MAC.CustomOfdm;
            // The carrier's own output is picked by _ccIndex from the MAC's per-carrier list.
            CustomOfdmBebopOutput oCustomOfdmBebopOutput = (macOfdm.BebopOutputList[_ccIndex]) as CustomOfdmBebopOutput;
            // The envelope has one point per I/Q pair, so 2000 raw floats give a 1000-point trace.
            int rfTraceLength = macOfdm.IqRawData.Length / 2;

            GenerateRFEnvelopeTrace(macOfdm.IqRawData, _resIqRawEnvelopeArraySegment, rfTraceLength, 0);
            _resIqRawDataEnvelopeV.Value = ListValueUtil.GetSAListValue(_resIqRawEnvelopeArraySegment); //for RF envelope generation

            _resRfEnvelopeTraceLength.Value = macOfdm.ActualAquisitionTime;

            // The measured and reference vectors are copied into the interleaved segments, and the
            // split loop below reads from those copies.
            _resIqMeasDataV.Value = ListValueUtil.CopyAndGetSAListValue(oCustomOfdmBebopOutput.FOfdmMeasV, _resIqMeasVArraySegment);
            _resIqRefDataV.Value  = ListValueUtil.CopyAndGetSAListValue(oCustomOfdmBebopOutput.FOfdmReferenceV,  _resIqRefVArraySegment);

            int n = oCustomOfdmBebopOutput.FOfdmMeasV.Length;
            _resMeasIArraySegment.Resize(n / 2);
            _resMeasQArraySegment.Resize(n / 2);
            _resRefIArraySegment.Resize(n / 2);
            _resRefQArraySegment.Resize(n / 2);
            for (int i = 0; i < n / 2; i++)
            {
                _resMeasIArraySegment[i] = _resIqMeasVArraySegment[2 * i];
                _resMeasQArraySegment[i] = _resIqMeasVArraySegment[(2 * i) + 1];
                _resRefIArraySegment[i]  = _resIqRefVArraySegment[2 * i];
                _resRefQArraySegment[i]  = _resIqRefVArraySegment[(2 * i) + 1];
            }
            _resMeasPointIDataV.Value = ListValueUtil.GetSAListValue(_resMeasIArraySegment);
            _resMeasPointQDataV.Value = ListValueUtil.GetSAListValue(_resMeasQArraySegment);
            _resRefPointIDataV.Value  = ListValueUtil.GetSAListValue(_resRefIArraySegment);
            _resRefPointQDataV.Value  = ListValueUtil.GetSAListValue(_resRefQArraySegment);
            // Most output fields are arrays, and only their first element is published. The
            // frequency error and sync correction are read as single values.
            _rmsEvm.Value = oCustomOfdmBebopOutput.FOfdmEvmV[0];
            _peakEvm.Value = oCustomOfdmBebopOutput.FOfdmPeakEvmV[0];
            _pilotEvm.Value = oCustomOfdmBebopOutput.FOfdmPilotEvmV[0];
            _dataEvm.Value = oCustomOfdmBebopOutput.FOfdmDataEvmV[0];
            _pmblEvm.Value = oCustomOfdmBebopOutput.FOfdmPmblEvmV[0];
            _freqError.Value = oCustomOfdmBebopOutput.FOfdmFreqError;
            // The symbol clock error is scaled by 1e7 before it is published.
            _symClkError.Value = oCustomOfdmBebopOutput.FOfdmSymClkError[0] * 10000000.0;
            _cpe.Value = oCustomOfdmBebopOutput.FOfdmCpe[0];
            _syncCorrection.Value = oCustomOfdmBebopOutput.FOfdmSyncCorrection;
            // The IQ offset is converted to dB with 10·log10, so 0.001 becomes -30. A value of 0
            // gives negative infinity.
            _iqOffset.Value = 10.0 * System.Math.Log10(oCustomOfdmBebopOutput.FOfdmIqOffset[0]);
            _iqQuadError.Value = oCustomOfdmBebopOutput.FOfdmIqQuadError[0];
            _iqGainImb.Value = oCustomOfdmBebopOutput.FOfdmIqGainImb[0];
            _iqTimeSkew.Value = oCustomOfdmBebopOutput.FOfdmIqTimeSkew[0];

            // Burst info arrives in groups of five floats. A group whose first float is 6.0 is
            // left out of the published list.
            int infoNValuesPerBurst = 5;
            n = oCustomOfdmBebopOutput.FOfdmBurstInfoV.Length;
            // This pass sizes the output. It takes one group off the total for the first group
            // that starts with 6.0 and then stops. For example, 15 floats whose second group
            // starts with 6.0 give n = 10.
            for (int i = 0; i < n / infoNValuesPerBurst; i++)
            {
                if (oCustomOfdmBebopOutput.FOfdmBurstInfoV[i * infoNValuesPerBurst] == 6.0f)
                {
                    n -= infoNValuesPerBurst;
                    break;
                }
            }
            var output = new float[n];

            int count = 0;
            int count2 = 0;
            while (count < oCustomOfdmBebopOutput.FOfdmBurstInfoV.Length)
            {
                float v = oCustomOfdmBebopOutput.FOfdmBurstInfoV[count];
                // The marker is only checked at the start of a group, so a 6.0 elsewhere in a
                // group is copied normally.
                if (count % infoNValuesPerBurst == 0 && v == 6.0f)
                {
                    // Skipping here adds four, and the count++ below adds one more, so the whole
                    // five-float group is passed. The count2-- cancels the count2++ below, so the
                    // output position stays where it was. In the 15-float example, the first and
                    // third groups fill output[0..9].
                    count += infoNValuesPerBurst - 1;
                    count2--;
                }
                else
                {
                    output[count2] = oCustomOfdmBebopOutput.FOfdmBurstInfoV[count];
                }
                count++;
                count2++;
            }
            _resBurstInfoV.Value = new SAListValue<float>(output);
            _resUsers.Value = oCustomOfdmBebopOutput.Users;
        }

        /// <summary>
        /// Slots 0–12 follow the field order from RMS EVM to IQ time skew. Slots 13 and 14 are
        /// always -999.
        /// </summary>
        public SAListValue<double> GetErrorSummaryResults()
        {
            double[] results = new double[15];
            results[0] = _rmsEvm.Value;
            results[1] = _peakEvm.Value;
            results[2] = _pilotEvm.Value;
            results[3] = _dataEvm.Value;
            results[4] = _pmblEvm.Value;
            results[5] = _freqError.Value;
            results[6] = _symClkError.Value;
            results[7] = _cpe.Value;
            results[8] = _syncCorrection.Value;
            results[9] = _iqOffset.Value;
            results[10] = _iqQuadError.Value;
            results[11] = _iqGainImb.Value;
            results[12] = _iqTimeSkew.Value;
            results[13] = -999.0;
            results[14] = -999.0;

            return new SAListValue<double>(results);
        }
    }
}
