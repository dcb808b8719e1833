/*
 * Holds a fixed set of string constants, grouped into spectrum, IQ and other entries, that other
 * code shares as names or keys. Because they are const, their values are copied into compiled
 * callers, so a change takes effect only after those callers are rebuilt.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.ComplexSpectrum {
    //=====================================================================================
    [DesignerCategory("")]
    public class NameStringDisplay {
        //=====================================================================================
        public const string CommonImpedance = "CommonImpedance";

        // Spectrum
        public const string XRefLevelArray = "SPEC_XRefLevelArray";
        /// <summary>
        /// Each entry ending in Array pairs with a scalar entry below, for example XRefLevelArray
        /// with XRefLevel, and its value differs only by the Array suffix.
        /// </summary>
        public const string XScalePerDivArray = "SPEC_XScalePerDivArray";
        public const string XRefPositionArray = "SPEC_XRefPositionArray";
        public const string XAutoScaleArray = "SPEC_XAutoScaleArray";
        public const string YRefLevelArray = "SPEC_YRefLevelArray";
        public const string YScalePerDivArray = "SPEC_YScalePerDivArray";
        public const string YRefPositionArray = "SPEC_YRefPositionArray";
        public const string YAutoScaleArray = "SPEC_YAutoScaleArray";

        public const string XRefLevel = "SPEC_XRefLevel";
        public const string XScalePerDiv = "SPEC_XScalePerDiv";
        public const string XRefPosition = "SPEC_XRefPosition";
        public const string XAutoScale = "SPEC_XAutoScale";
        /// <summary>
        /// These three Y entries have no SPEC_ prefix, and YRefLevel's value is YRefValue, so any
        /// code comparing by value must use these exact strings rather than the constant names.
        /// </summary>
        public const string YRefLevel = "YRefValue";
        public const string YScalePerDiv = "YScalePerDiv";
        public const string YRefPosition = "YRefPosition";
        public const string YAutoScale = "SPEC_YAutoScale";
        /// <summary>
        /// This value contains spaces, unlike most others here; the IQ version below adds IQ after
        /// a further space.
        /// </summary>
        public const string YAxisUnit = "Y Axis Unit";

        // IQ
        public const string XRefLevelIQ = "SPEC_XRefLevelIQ";
        public const string XScalePerDivIQ = "SPEC_XScalePerDivIQ";
        public const string XRefPositionIQ = "SPEC_XRefPositionIQ";
        public const string XAutoScaleIQ = "SPEC_XAutoScaleIQ";
        public const string YRefLevelIQ = "SPEC_YRefLevelIQ";
        public const string YScalePerDivIQ = "SPEC_YScalePerDivIQ";
        public const string YRefPositionIQ = "SPEC_YRefPositionIQ";
        public const string YAutoScaleIQ = "SPEC_YAutoScaleIQ";
        public const string YAxisUnitIQ = "Y Axis Unit IQ";

        // Others
        public const string ActiveWindow = "SPEC_ActiveWindow";
        /// <summary>
        /// Y auto-scale requests have one name for the spectrum view and one for the IQ view,
        /// separate from the XAutoScale and YAutoScale entries above.
        /// </summary>
        public const string DoYAutoScale_Spec = "SPEC_DoYAutoScale_Spec";
        public const string DoYAutoScale_IQ = "SPEC_DoYAutoScale_IQ";
        public const string ResultsUpdated = "SPEC_ResultsUpdated";
        public const string PendingUpdateUI = "SPEC_PendingUpdateUI";
        public const string ComplexSpectrumViewContainer = "ComplexSpectrumViewContainer";
        public const string SpectrumControl = "SpectrumControl";
        public const string IQTraceControl = "IQTraceControl";
    }
}
