/*
 * Defines the marker API key strings for the VSA as public static readonly fields, and each value
 * spells its field name exactly. Callers can name these fields instead of retyping the literals,
 * so a typo shows up as a compile error rather than a failed string match. Because the fields are
 * readonly rather than const, other assemblies read the values at run time instead of copying them
 * in when they compile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.GpsaEngine;

namespace BriroDor.Measurements.VSA
{
    #region enumClassDefinitions
    /// <summary>
    /// String definitions for the public MarkerAPI (for VSA)
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]

    public class NameStringMarker
    {
        // *** Do not rename API Names or Command names after release to customers ***

        public static readonly string NumMarkers = "NumMarkers";
        /// <summary>
        /// Like every key in this class, the value is a plain case-sensitive string, so code that
        /// compares against it with ordinal equality must match the casing shown here exactly.
        /// </summary>
        public static readonly string SelectedMarker = "SelectedMarker";
        public static readonly string MarkerRef = "MarkerRef";
        public static readonly string MarkerTraceNum = "MarkerTraceNum";
        public static readonly string MarkerMode = "MarkerMode";
        public static readonly string MarkerState = "MarkerState";

        public static readonly string MarkerPolar = "MarkerPolar";

        /// <summary>
        /// MarkerX
        /// </summary>
        public static readonly string MarkerX = "MarkerX";
        /// <summary>
        /// MarkerXScpi
        /// </summary>
        public static readonly string MarkerXScpi = "MarkerXScpi";
        /// <summary>
        /// The Y keys share one prefix but are three distinct strings, so a lookup that matches
        /// whole strings keeps MarkerY, MarkerYScpi and MarkerYImag apart, while one that matches
        /// on prefix would not.
        /// </summary>
        public static readonly string MarkerY = "MarkerY";
        public static readonly string MarkerYScpi = "MarkerYScpi";
        public static readonly string MarkerYImag = "MarkerYImag";
        /// <summary>
        /// MarkerZ
        /// </summary>
        public static readonly string MarkerZ = "MarkerZ";
        /// <summary>
        /// MarkerZScpi
        /// </summary>
        public static readonly string MarkerZScpi = "MarkerZScpi";
        
        // one-shot markers
        /// <summary>
        /// MarkerAdjust
        /// </summary>
        public static readonly string MarkerAdjust = "MarkerAdjust";
        /// <summary>
        /// MarkerMovePeak
        /// </summary>
        public static readonly string MarkerMovePeak = "MarkerMovePeak";
        /// <summary>
        /// MarkerMoveHigher
        /// </summary>
        public static readonly string MarkerMoveHigher = "MarkerMoveHigher";
        /// <summary>
        /// MarkerMoveLower
        /// </summary>
        public static readonly string MarkerMoveLower = "MarkerMoveLower";
        /// <summary>
        /// MarkerMoveLeft
        /// </summary>
        public static readonly string MarkerMoveLeft = "MarkerMoveLeft";
        /// <summary>
        /// MarkerMoveRight
        /// </summary>
        public static readonly string MarkerMoveRight = "MarkerMoveRight";
        /// <summary>
        /// MarkerMoveMin
        /// </summary>
        public static readonly string MarkerMoveMin = "MarkerMoveMin";
        /// <summary>
        /// MarkerTrackPeak
        /// </summary>
        public static readonly string MarkerTrackPeak = "MarkerTrackPeak";

        /// <summary>
        /// MarkerCount
        /// </summary>
        public static readonly string MarkerCount = "MarkerCount";
        /// <summary>
        /// This key starts with AllOff rather than Marker, so code that picks out marker keys by a
        /// leading Marker prefix would not include it.
        /// </summary>
        public static readonly string AllOffMarker = "AllOffMarker";

        public static readonly string MarkerCouple = "MarkerCouple"; 
        public static readonly string MarkerTable = "MarkerTable";

        /// <summary>
        /// The band keys share the MarkerBand prefix and differ only in their endings, for example
        /// Power against Density, so each must be spelled in full.
        /// </summary>
        public static readonly string MarkerBandType = "MarkerBandType";
        public static readonly string MarkerBandPowerCalc = "MarkerBandPowerCalc";
        public static readonly string MarkerBandDensityCalc  = "MarkerBandDensityCalc";
        public static readonly string MarkerBandSpan = "MarkerBandSpan";
        public static readonly string MarkerBandLeft = "MarkerBandLeft";
        public static readonly string MarkerBandRight = "MarkerBandRight";
        /// <summary>
        /// Keys from here down to MarkerDeltaToSpan all begin with Marker, then To or DeltaTo.
        /// </summary>
        public static readonly string MarkerToCF = "MarkerToCF";
        public static readonly string MarkerToRef = "MarkerToRef";
        public static readonly string MarkerToCFStep = "MarkerToCFStep";
        public static readonly string MarkerToStart = "MarkerToStart";
        public static readonly string MarkerToStop = "MarkerToStop";
        public static readonly string MarkerDeltaToCF = "MarkerDeltaToCF";
        public static readonly string MarkerDeltaToSpan = "MarkerDeltaToSpan";
        /// <summary>
        /// Like AllOffMarker, this key ends with Marker instead of starting with it, so a prefix
        /// match on Marker would miss it as well.
        /// </summary>
        public static readonly string ZeroDeltaMarker = "ZeroDeltaMarker";
   
    }   /* end of class NameStringMarker    */
    #endregion

}
