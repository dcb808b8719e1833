/*
 * Holds shared constants for marker handling: integer forms of the marker type enum, and the
 * string keys under which marker settings and graph windows are looked up. Nothing here holds
 * state or logic. The values matter only because callers must use the same strings and integers as
 * the code that stores them.
 */
#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Printing;
using Common.DR;
using Common;
using Keysight.SA.Data;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Measurements.MarkerDepInfos;

#endregion

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Integer values of MarkerType, for settings stored as integers.
    /// </summary>
    public class MarkerTypeNum
    {
        /// <summary>
        /// Each value is cast from the MarkerType enum, so it follows the enum if its numbering
        /// changes. Being static readonly rather than const, it is read at run time by other
        /// assemblies instead of being copied in at compile time.
        /// </summary>
        public static readonly int Normal = (int)MarkerType.Normal;
        public static readonly int Delta = (int)MarkerType.Delta;
        public static readonly int Off = (int)MarkerType.Off;
    }    

    /// <summary>
    /// Lookup names for marker settings and graph windows. Renaming a value breaks lookups by the
    /// old string.
    /// </summary>
    [DesignerCategory(""), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors", Justification = "To be compatible with MVM")]
    public class NameStringMarker
    {
        /// <summary>
        /// Every value in this class is the same text as its field name, so a lookup key can be
        /// read straight off the identifier.
        /// </summary>
        public static readonly string MarkerXPosition = "MarkerXPosition";
        public static readonly string MarkerAbsXPosition = "MarkerAbsXPosition";
        public static readonly string MarkerXIndex = "MarkerXIndex";
        public static readonly string MarkerYPosition = "MarkerYPosition";
        public static readonly string MarkerState = "MarkerState";
        public static readonly string SelectedMarker = "SelectedMarker";
        /// <summary>
        /// Inside this class the simple name MarkerType means this string field, so the enum of the
        /// same name has to be reached through a qualified name here.
        /// </summary>
        public static readonly string MarkerType = "MarkerType";

        public static readonly string MarkerTrace = "MarkerTrace";
        public static readonly string MarkerRefTrace = "MarkerRefTrace";

        /// <summary>
        /// Keys are plain text, so a typo in a literal at a use site is not caught by the compiler.
        /// Using these fields instead of literals keeps each name in one place.
        /// </summary>
        public static readonly string MarkerCoupling = "MarkerCoupling";
        public static readonly string MarkerAOff = "MarkerAOff";
        public static readonly string MarkerInSymbol = "MarkerInSymbol";
        public static readonly string IsAnyMarkerOn = "IsAnyMarkerOn";

        public static readonly string IsMarkerFctnOn = "IsMarkerFctnOn";
        /// <summary>
        /// The Fake entries are names only. What they refer to is defined where they are used.
        /// </summary>
        public static readonly string FakeCenterFreq = "FakeCenterFreq";
        public static readonly string FakeSpan = "FakeSpan";
        public static readonly string FakeMarkerTrace = "FakeMarkerTrace";

        public static readonly string ContinuousPeakSearch = "ContinuousPeakSearch";

        // Cdp Graph trace
        public static readonly string GraphCodeDomainPower = "GraphCodeDomainPower";
        /// <summary>
        /// The graph names cover code-domain, symbol, slot, chip, IQ polar and demodulated-bit
        /// views, and follow the same rule that each value equals its field name.
        /// </summary>
        public static readonly string GraphCodeDomainMetrics = "GraphCodeDomainMetrics";
        public static readonly string GraphCodeDomainError = "GraphCodeDomainError";
        public static readonly string GraphSymbolMagError = "GraphSymbolMagError";
        public static readonly string GraphSymbolPhaseError = "GraphSymbolPhaseError";
        public static readonly string GraphSymbolEvm = "GraphSymbolEvm";
        public static readonly string GraphSymbolMetrics = "GraphSymbolMetrics";
        public static readonly string GraphSymbolPower = "GraphSymbolPower";
        public static readonly string GraphSlotPower = "GraphSlotPower";
        public static readonly string GraphChipPower = "GraphChipPower";
        public static readonly string GraphIqPolar = "GraphIqPolar";
        public static readonly string GraphDemodBits = "GraphDemodBits";
    }
}
