using System.Globalization;
using System.Xml.Serialization;

namespace BriroDor.Measurements.VSA.StateFactories
{
    #region Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TraceStateFactory
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TraceStateFactory()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.Measurements.VSA.StateFactories.TraceStateFactory", typeof(TraceStateFactory).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Aperture.
        /// </summary>
        internal static string _Aperture_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_Aperture_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to sym/sec.
        /// </summary>
        internal static string _Aperture_FormattedValueSuffix
        {
            get
            {
                return ResourceManager.GetString("_Aperture_FormattedValueSuffix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        internal static string _DemodStateSize_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_DemodStateSize_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power.
        /// </summary>
        internal static string _ObwPower_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwPower_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Phase Offset.
        /// </summary>
        internal static string _PhsOffset_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_PhsOffset_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to deg.
        /// </summary>
        internal static string _PhsOffset_FormattedValueSuffix
        {
            get
            {
                return ResourceManager.GetString("_PhsOffset_FormattedValueSuffix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Color Mapping.
        /// </summary>
        internal static string _SpecColorMap_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_SpecColorMap_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spec Enhance.
        /// </summary>
        internal static string _SpecEnhance_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_SpecEnhance_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unwrap Reference.
        /// </summary>
        internal static string _UnwrapRef_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_UnwrapRef_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Column Center.
        /// </summary>
        internal static string _VectXCtr_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_VectXCtr_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Horizontal Length.
        /// </summary>
        internal static string _XEyeLength_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_XEyeLength_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X Reference.
        /// </summary>
        internal static string _XRefValue_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_XRefValue_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X/Div.
        /// </summary>
        internal static string _XWidth_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_XWidth_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        internal static string _YLogRatio_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_YLogRatio_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y/Div (Vector).
        /// </summary>
        internal static string _YPerDiv_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_YPerDiv_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y Reference (log).
        /// </summary>
        internal static string _YRefLevel_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_YRefLevel_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Center.
        /// </summary>
        internal static string XReferencePos_Center
        {
            get
            {
                return ResourceManager.GetString("XReferencePos_Center", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string XReferencePos_Left
        {
            get
            {
                return ResourceManager.GetString("XReferencePos_Left", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string XReferencePos_Right
        {
            get
            {
                return ResourceManager.GetString("XReferencePos_Right", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bottom.
        /// </summary>
        internal static string YReferencePos_Bottom
        {
            get
            {
                return ResourceManager.GetString("YReferencePos_Bottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center.
        /// </summary>
        internal static string YReferencePos_Center
        {
            get
            {
                return ResourceManager.GetString("YReferencePos_Center", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        internal static string YReferencePos_Top
        {
            get
            {
                return ResourceManager.GetString("YReferencePos_Top", resourceCulture);
            }
        }
    }
    #endregion
}
