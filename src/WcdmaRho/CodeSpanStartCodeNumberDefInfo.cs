using System;
using Common.DR;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Subclasses DataObjDepInfo to set the default start code number when the 
    ///code span setting transitions to full span.
    /// </summary>
    public class CodeSpanStartCodeNumberDefInfo : DataObjDepInfo
    {
        #region Private members

        /// <summary>
        /// CDP Start Code Index
        /// </summary>
        private readonly IIntParameter m_startCodeNumber;

        /// <summary>
        /// CDP Stop Code Index
        /// </summary>
        private readonly IIntParameter m_stopCodeNumber;

        /// <summary>
        /// Radio Device
        /// </summary>
        private readonly IEnumParameter m_deviceSelection;

        /// <summary>
        /// Code Span Expand
        /// </summary>
        private readonly IBooleanParameter m_codeSpanExpand;

        /// <summary>
        /// Marker Abs XPosition
        /// </summary>
        private readonly IDoubleParameterArray m_markerAbsXArray;

        /// <summary>
        /// Selected Marker
        /// </summary>
        private readonly IIntParameter m_selectedMarker;

        /// <summary>
        /// Marker Type
        /// </summary>
        private readonly IEnumParameterArray m_markerTypeArray;

        /// <summary>
        /// Marker Trace
        /// </summary>
        private readonly IEnumParameterArray m_markerTraceArray;

        #endregion // Private members.

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="startCodeNumber">CDP Start Code Index</param>
        /// <param name="stopCodeNumber">CDP Stop Code Index</param>
        /// <param name="deviceSelection">Radio Device</param>
        /// <param name="codeSpanExpand">Code Span Expand</param>
        /// <param name="markerAbsXArray">Marker AbsX Position</param>
        /// <param name="selectedMarker">Selected Marker</param>
        /// <param name="markerTypeArray">Marker Type</param>
        /// <param name="markerTraceArray">Marker Trace</param>
        public CodeSpanStartCodeNumberDefInfo(IIntParameter startCodeNumber,
                                           IIntParameter stopCodeNumber,
                                           IEnumParameter deviceSelection,
                                           IBooleanParameter codeSpanExpand,
                                           IDoubleParameterArray markerAbsXArray,
                                           IIntParameter selectedMarker,
                                           IEnumParameterArray markerTypeArray,
                                           IEnumParameterArray markerTraceArray)
            : base(startCodeNumber, typeof(CodeSpanStopCodeNumberDefInfo),
                   typeof(CodeSpanExpandDepInfo))
        {
            // Only stores the parameter references. Their values are read again whenever a change
            // is processed.
            m_startCodeNumber = startCodeNumber;
            m_stopCodeNumber = stopCodeNumber;
            m_deviceSelection = deviceSelection;
            m_codeSpanExpand = codeSpanExpand;
            m_markerAbsXArray = markerAbsXArray;
            m_selectedMarker = selectedMarker;
            m_markerTypeArray = markerTypeArray;
            m_markerTraceArray = markerTraceArray;
        }

        #endregion // Constructors.

        #region Public methods.

        /// <summary>
        /// Called whenever this Object Dependency processes its change for the very first time.
        /// </summary>
        public override void FirstChange()
        {
            // Have the base DataObjDepInfo take care of the first change operation.
            base.FirstChange();

            // The span limit depends on the selected radio device, so it is looked up again on
            // each first change.
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice) m_deviceSelection.Value);

            // Caps the start code at the base length minus 64. For a base length of 256, any start
            // of 193 or more becomes 192. Lower values are left unchanged.
            if (m_startCodeNumber.Value >= baseCodeLength - 64 + 1)
            {
                m_startCodeNumber.Value = baseCodeLength - 64;
            }
        }

        /// <summary>
        /// Adjust the start code number value according to the value of other parameters.
        /// </summary>
        public override void Adjust()
        {
            // With no instigator there is no change to react to, so the start code is left
            // untouched.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
           
            // Constrain the start code number first.
            int startCodeNum;
            int stopCodeNum;
            int baseCodeLength;

            // The instigator is matched by name, so this string must stay equal to the name the
            // expand dependency reports.
            if (_dependencyResolver.Instigator.Name == "CodeSpanExpandDepInfo") // The change was triggered by Code Span Expand.
            {
                if (m_codeSpanExpand.Value) // Just switch to Zoom span setting.
                {
                    // The selected marker number is one-based, while the marker arrays are indexed
                    // from zero. Marker 1 reads element 0.
                    int selectedMarker = m_selectedMarker.Value - 1;
                    // The marker X position is cast to int, which drops the fraction: 40.7 becomes
                    // code 40.
                    AdjustForExpand((MarkerType)m_markerTypeArray[selectedMarker].Value,
                                    (MarkerTrace)m_markerTraceArray[selectedMarker].Value,
                                    (int)(m_markerAbsXArray[selectedMarker].Value));
                }
                else // Switch from Zoom span to Full span setting.
                {
                    // Returning to full span always restarts the view at code 0.
                    m_startCodeNumber.Value = 0;
                }
            }
            else
            {
                startCodeNum = m_startCodeNumber.Value;
                stopCodeNum = m_stopCodeNumber.Value;
                baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice) m_deviceSelection.Value);
                // A start at or past the stop is pulled back to leave a 64-code window ending at
                // the stop. A stop of 100 gives a start of 37.
                if (startCodeNum >= stopCodeNum) // The change was triggered by CDP Stop Code Index parameters.
                {
                    startCodeNum = stopCodeNum - 63; // Startcode numbers symmetric about stopcode
                }
              
                // Keeps a full 64-code window inside the base length. For 256 codes the start is
                // capped at 192.
                if (startCodeNum > baseCodeLength - 64)
                {
                    startCodeNum = baseCodeLength - 64;
                }

                // Checked after the upper cap so that a small base length, or a stop below 63,
                // still ends at 0 rather than a negative start.
                if (startCodeNum < 0)
                {
                    startCodeNum = 0;
                }
                m_startCodeNumber.Value = startCodeNum;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Helper function to adjust start code index
        /// </summary>
        /// <param name="markerType">Marker type of CDP or RMS</param>
        /// <param name="theTrace">Selected Trace</param>
        /// <param name="xIndex">Marker index</param>
        private void AdjustForExpand(MarkerType markerType, MarkerTrace theTrace, int xIndex)
        {
            // Due to decimation, bounds of marker may not be known, to be safe use base length
            int baseCodeLength = CodeSpanUtility.GetBaseCodeLength((RadioDevice) m_deviceSelection.Value);

            int newStartCodeNum;
            int newStopCodeNum;

            if ((markerType != MarkerType.Ref) && (theTrace == MarkerTrace.Cdp))
            {
                // Opens a 64-code window centred on the marker. A marker at 10 first gives
                // -22..42, and the range adjustment below then moves it inside the base length.
                newStartCodeNum = xIndex - 32;
                newStopCodeNum = xIndex + 32;

                CodeSpanUtility.AdjustStartStopCodeNumberInRange(ref newStartCodeNum,
                                                                     ref newStopCodeNum, baseCodeLength);

                // Only the start is written here. The adjusted stop value is not stored by this
                // method.
                m_startCodeNumber.Value = newStartCodeNum;
            }
            else
            {
                // Reference markers and other traces have no code position to centre on, so the
                // window is centred on the middle of the base length. For 256 codes the start is
                // 127 - 32 = 95.
                int markerIndex = baseCodeLength/2 - 1;
                m_startCodeNumber.Value = markerIndex - 32;
            }
        }

        #endregion
    }
}
