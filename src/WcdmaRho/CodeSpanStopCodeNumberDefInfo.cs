/*
 * Keeps the code-span stop code number consistent whenever the dependency resolver reports an
 * instigator. When the instigator is named CodeSpanExpandDepInfo, turning expand on places a
 * 64-code window around the selected marker, and turning it off resets stop to the last code. Any
 * other instigator keeps stop above start and within 63 to base length minus 1. CodeSpanUtility
 * supplies the base length: 256 codes for Ms and 512 otherwise.
 */
using System.Diagnostics;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    public class CodeSpanStopCodeNumberDefInfo : DataObjDepInfo
    {
        private readonly IIntParameter m_startCodeNumber;
        private readonly IIntParameter m_stopCodeNumber;
        private readonly IEnumParameter m_deviceSelection;
        private readonly IBooleanParameter m_codeSpanExpand;
        private readonly IDoubleParameterArray m_markerAbsXArray;
        private readonly IIntParameter m_selectedMarker;
        private readonly IEnumParameterArray m_markerTypeArray;
        private readonly IEnumParameterArray m_markerTraceArray;

        /// <summary>
        /// The base receives the stop parameter along with the start-code and expand dep-info
        /// types, and Adjust later tells these apart by the instigator's name.
        /// </summary>
        public CodeSpanStopCodeNumberDefInfo(IIntParameter startCodeNumber, IIntParameter stopCodeNumber, IEnumParameter deviceSelection, IBooleanParameter codeSpanExpand, IDoubleParameterArray markerAbsXArray, IIntParameter selectedMarker, IEnumParameterArray markerTypeArray, IEnumParameterArray markerTraceArray) 
            : base(stopCodeNumber, typeof(CodeSpanStartCodeNumberDefInfo), typeof(CodeSpanExpandDepInfo))
        {
            m_startCodeNumber = startCodeNumber;
            m_stopCodeNumber = stopCodeNumber;
            m_deviceSelection = deviceSelection;
            m_codeSpanExpand = codeSpanExpand;
            m_markerAbsXArray = markerAbsXArray;
            m_selectedMarker = selectedMarker;
            m_markerTypeArray = markerTypeArray;
            m_markerTraceArray = markerTraceArray;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)m_deviceSelection.Value);

            if (_dependencyResolver.Instigator.Name == "CodeSpanExpandDepInfo")
            {
                if (m_codeSpanExpand.Value)
                {
                    // The selected marker is 1-based while the marker arrays are 0-based, so
                    // marker 1 reads index 0.
                    int marker = m_selectedMarker.Value - 1;
                    // The cast to int drops any fraction of the marker X position, so 100.7
                    // becomes code 100.
                    AdjustForExpand((MarkerType)m_markerTypeArray[marker].Value, (MarkerTrace)m_markerTraceArray[marker].Value, (int)m_markerAbsXArray[marker].Value);
                }
                else
                {
                    // With expand off, the span ends at the last code: 511 on downlink and 255 for
                    // Ms.
                    m_stopCodeNumber.Value = baseCodeLength - 1;
                }
            }
            else
            {
                int startValue = m_startCodeNumber.Value;

                int stopValue = m_stopCodeNumber.Value;
                // Order matters here: the clamp to the last code runs before the floor at 63, so
                // the floor wins. With 512 codes, start 10 and stop 5 give 73. Start 500 and stop
                // 0 give 563, which is clamped to 511. Start 0 and stop 20 pass the first two
                // checks and are then raised to 63.
                if (stopValue <= startValue)
                {
                    stopValue = startValue + 63;  //To make minimum span of 64 codes as default.
                }
                if (stopValue > baseCodeLength - 1)
                {
                    stopValue = baseCodeLength - 1;
                }
                if (stopValue < CodeSpanUtility.DEFAULT_CODE_RANGE - 1)
                {
                    stopValue = CodeSpanUtility.DEFAULT_CODE_RANGE - 1;  //To make minimum span of 64 codes as default.
                }

                m_stopCodeNumber.Value = stopValue;
            }
        }

        private void AdjustForExpand(MarkerType markerType, MarkerTrace theTrace, int xIndex)
        {
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice)m_deviceSelection.Value);

            if (markerType != MarkerType.Pn && theTrace == MarkerTrace.Cdp)
            {
                //case 1- Not in PN mode and the selected marker is on the code domain power trace.
                Debug.WriteLine("Code : Number of valid codes = " + xIndex);

                // This takes half of DEFAULT_CODE_RANGE on each side of the marker, so xIndex 200
                // gives stop 232. xIndex 10 gives -22 to 42, which the utility shifts to 0 to 63.
                // On 512 codes, xIndex 500 gives 468 to 532, which is shifted to 448 to 511. Only
                // the stop value is written here.
                int newStart = xIndex - CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
                int newEnd = xIndex + CodeSpanUtility.DEFAULT_CODE_RANGE / 2;
                CodeSpanUtility.AdjustStartStopCodeNumberInRange(ref newStart, ref newEnd, baseCodeLength);
                m_stopCodeNumber.Value = newEnd;
            }
            else
            {
                //case 2- Either PN mode or the selected marker is on another trace.
                int middleCode = (baseCodeLength / 2 - 1);
                // The middle code is 255 for 512 codes or 127 for 256, so stop becomes 287 or 159.
                m_stopCodeNumber.Value = middleCode + (CodeSpanUtility.DEFAULT_CODE_RANGE / 2);
            }
        }
    }
}
