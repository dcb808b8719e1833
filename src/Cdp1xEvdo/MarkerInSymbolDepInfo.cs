/*
 * Keeps each of the 12 markers' positions within the measured span. The limit is a factor chosen
 * by channel type (16 data, 128 MAC, 32 for enum value 0, 64 otherwise) times the measurement
 * interval. Positions above that limit minus one are clamped to it. Adjust clamps every marker,
 * while ElementFirstChanged clamps only the edited marker and only for one trace value.
 */
using System;
using Common.DR;
using BriroDor.Utility;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class MarkerInSymbolDepInfo : ParameterArrayDepInfo
    {
        public const Int32 MARKER_NUM = 12;
        private IIntParameter _measInterval;
        private IDoubleParameterArray _markerInSymbolArray;
        private IIntParameterArray _markerTraceArray;
        private IEnumParameter _chanType;

        public MarkerInSymbolDepInfo(IEnumParameter chanType, IIntParameter measInterval, IDoubleParameterArray markerInSymbol,
                IIntParameterArray markerTraceArray 
            )
            : base(markerInSymbol, null,
                typeof (MeasIntervalDepInfo),
                typeof (MarkerTraceArrayDepInfo)
            )
        {
            _chanType = chanType;
            _measInterval = measInterval;
            _markerInSymbolArray = markerInSymbol;
            _markerTraceArray = markerTraceArray;
        }


        public override void ElementFirstChanged(Int32 indexThatChanged)
        {
            // Compares the raw trace value, not the value minus one, so only a raw value of 5 is
            // clamped here.
            Int32 traceNum = _markerTraceArray[indexThatChanged].Value;
            if (traceNum != 5 /* Fake */)
            {
                return;
            }

            Int32 samplePerSymbol = 0;

            if ((BurstType) (_chanType.Value) == BurstType.Data)
            {
                samplePerSymbol = 16;
            }
            else if ((BurstType) (_chanType.Value) == BurstType.MAC)
            {
                samplePerSymbol = 128;
            }
            else if ((Int32)(BurstType)(_chanType.Value) == 0) /* Preamble */
            {
                samplePerSymbol = 32;
            }
            else /* Header */
            {
                samplePerSymbol = 64;
            }

            Int32 captureIntervalInSlots = _measInterval.Value;
            // Example: Data with interval 16 gives 256, so the highest allowed position is 255.
            Int32 captureIntervalInBits = samplePerSymbol*captureIntervalInSlots;

            Int32 sampleIndex = (Int32) (_markerInSymbolArray[indexThatChanged].Value);
            if (sampleIndex > (captureIntervalInBits - 1)) // 0-base
            {
                _markerInSymbolArray[indexThatChanged].Value = captureIntervalInBits - 1;
            }
        }


        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            // When a marker's trace changes onto the fake result, its position is reset to 0
            // before the clamping below.
            if (instigator is FakeMarkerTraceArrayDepInfo)
            {
                Int32 traceNum = _markerTraceArray[instigator.ChangedIndex].Value - 1;
                if (traceNum == 5 /*Fake*/)
                {
                    _markerInSymbolArray[instigator.ChangedIndex].Value = 0;
                }
            }

            Int32 samplePerSymbol;

            if ((BurstType) (_chanType.Value) == BurstType.Data)
            {
                samplePerSymbol = 16;
            }
            else if ((BurstType) (_chanType.Value) == BurstType.MAC)
            {
                samplePerSymbol = 128;
            }
            else if ((Int32)(BurstType)(_chanType.Value) == 0) /* Preamble */
            {
                samplePerSymbol = 32;
            }
            else /* Header */
            {
                samplePerSymbol = 64;
            }

            Int32 captureIntervalInSlots = _measInterval.Value;
            Int32 captureIntervalInBits = samplePerSymbol*captureIntervalInSlots;

            // Clamps all 12 markers whatever trace they are on, so a shorter measurement interval
            // pulls every marker inward.
            for (Int32 i = 0; i < MARKER_NUM; ++i)
            {
                Int32 sampleIndex = (Int32) (_markerInSymbolArray[i].Value);
                if (sampleIndex > (captureIntervalInBits - 1)) // 0-base
                {
                    _markerInSymbolArray[i].Value = captureIntervalInBits - 1;
                }
            }
        }
    }
}
