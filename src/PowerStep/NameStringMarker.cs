/*
 * Holds marker-related key strings as public static readonly fields, and the value of each field
 * is the same as the field's name. Callers can refer to a key through a field instead of repeating
 * the literal. Because the fields are static readonly and not const, callers read the string when
 * the program runs, so a changed value is not frozen into code built against an older copy.
 */
using System;
using System.Windows.Forms;
using BriroDor.AppCommon;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.SmiTools;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api.UI;

using BriroDor;
using BriroDor.Vsa.Measurement;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.Vsa.Trace.Interop;


namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Define constants that should possibly be defined in the fwk but are not....
    /// </summary>
	[CLSCompliant(false)]
    public class NameStringMarker
    {
        /// <summary>
        /// The x-coordinate of the marker
        /// </summary>
        public static readonly string MarkerXValue = "MarkerXValue";

        /// <summary>
        /// Key for a second X value of the marker, separate from MarkerXValue. Renaming the field
        /// does not change this string; only editing the literal does.
        /// </summary>
        public static readonly string MarkerXValueAbs = "MarkerXValueAbs";

        public static readonly string MarkerXPosition = "MarkerXPosition";

        /// <summary>
        /// Y counterpart of MarkerXValue; the two are distinct keys, not one key with an axis
        /// suffix.
        /// </summary>
        public static readonly string MarkerYValue = "MarkerYValue";

        public static readonly string SelectedMarker = "SelectedMarker";

        public static readonly string MarkerState = "MarkerState";

        public static readonly string MarkerType = "MarkerType";

        public static readonly string MarkerTrace = "MarkerTrace";

        /// <summary>
        /// Distinct from MarkerTrace, so an entry stored under one string is never found under the
        /// other.
        /// </summary>
        public static readonly string FakeMarkerTrace = "FakeMarkerTrace";

        public static readonly string RelativeTo = "RelativeTo";

        public static readonly string MarkerCoupleState = "MarkerCoupleState";

        /// <summary>
        /// Like IsAnyMarkerOn below, the string keeps the "Is" prefix exactly as the field name
        /// spells it.
        /// </summary>
        public static readonly string IsMarkerFctnOn = "IsMarkerFctnOn";
        
        public static readonly string IsAnyMarkerOn = "IsAnyMarkerOn";

        public static readonly string MarkerMax = "MarkerMax";

        /// <summary>
        /// Last key in the set; like the others, its string matches its field name exactly.
        /// </summary>
        public static readonly string MarkerAllOff = "MarkerAllOff";
    }
}
