using System;
using System.Globalization;
using System.Xml.Serialization;

namespace BriroDor.Measurements.VSA.StateFactories
{
    #region Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AcpStateFactory
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AcpStateFactory()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.Measurements.VSA.StateFactories.AcpStateFactory", typeof(AcpStateFactory).Assembly);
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
        ///   Looks up a localized string similar to Alpha.
        /// </summary>
        internal static string _AcpAlpha_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpAlpha_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Trace 2).
        /// </summary>
        internal static string _AcpAlphaTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpAlphaTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Trace 3).
        /// </summary>
        internal static string _AcpAlphaTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpAlphaTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Trace 4).
        /// </summary>
        internal static string _AcpAlphaTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpAlphaTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Trace 5).
        /// </summary>
        internal static string _AcpAlphaTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpAlphaTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Trace 6).
        /// </summary>
        internal static string _AcpAlphaTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpAlphaTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth.
        /// </summary>
        internal static string _AcpBw_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpBw_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Trace 2).
        /// </summary>
        internal static string _AcpBwTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpBwTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Trace 3).
        /// </summary>
        internal static string _AcpBwTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpBwTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Trace 4).
        /// </summary>
        internal static string _AcpBwTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpBwTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Trace 5).
        /// </summary>
        internal static string _AcpBwTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpBwTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Trace 6).
        /// </summary>
        internal static string _AcpBwTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpBwTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Ref Type.
        /// </summary>
        internal static string _AcpLimits_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpLimits_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Ref Type (Trace 2).
        /// </summary>
        internal static string _AcpLimitsTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpLimitsTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Ref Type (Trace 3).
        /// </summary>
        internal static string _AcpLimitsTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpLimitsTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Ref Type (Trace 4).
        /// </summary>
        internal static string _AcpLimitsTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpLimitsTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Ref Type (Trace 5).
        /// </summary>
        internal static string _AcpLimitsTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpLimitsTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Ref Type (Trace 6).
        /// </summary>
        internal static string _AcpLimitsTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpLimitsTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        internal static string _AcpOffset_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpOffset_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Trace 2).
        /// </summary>
        internal static string _AcpOffsetTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpOffsetTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Trace 3).
        /// </summary>
        internal static string _AcpOffsetTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpOffsetTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Trace 4).
        /// </summary>
        internal static string _AcpOffsetTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpOffsetTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Trace 5).
        /// </summary>
        internal static string _AcpOffsetTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpOffsetTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Trace 6).
        /// </summary>
        internal static string _AcpOffsetTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpOffsetTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Ref).
        /// </summary>
        internal static string _AcpRefAlpha_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefAlpha_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Ref) (Trace 2).
        /// </summary>
        internal static string _AcpRefAlphaTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefAlphaTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Ref) (Trace 3).
        /// </summary>
        internal static string _AcpRefAlphaTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefAlphaTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Ref) (Trace 4).
        /// </summary>
        internal static string _AcpRefAlphaTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefAlphaTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Ref) (Trace 5).
        /// </summary>
        internal static string _AcpRefAlphaTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefAlphaTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alpha (Ref) (Trace 6).
        /// </summary>
        internal static string _AcpRefAlphaTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefAlphaTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Ref).
        /// </summary>
        internal static string _AcpRefBw_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefBw_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Ref) (Trace 2).
        /// </summary>
        internal static string _AcpRefBwTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefBwTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Ref) (Trace 3).
        /// </summary>
        internal static string _AcpRefBwTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefBwTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Ref) (Trace 4).
        /// </summary>
        internal static string _AcpRefBwTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefBwTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Ref) (Trace 5).
        /// </summary>
        internal static string _AcpRefBwTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefBwTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bandwidth (Ref) (Trace 6).
        /// </summary>
        internal static string _AcpRefBwTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefBwTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Ref).
        /// </summary>
        internal static string _AcpRefOffset_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefOffset_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Ref) (Trace 2).
        /// </summary>
        internal static string _AcpRefOffsetTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefOffsetTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Ref) (Trace 3).
        /// </summary>
        internal static string _AcpRefOffsetTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefOffsetTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Ref) (Trace 4).
        /// </summary>
        internal static string _AcpRefOffsetTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefOffsetTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Ref) (Trace 5).
        /// </summary>
        internal static string _AcpRefOffsetTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefOffsetTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset (Ref) (Trace 6).
        /// </summary>
        internal static string _AcpRefOffsetTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AcpRefOffsetTrace6_DisplayName", resourceCulture);
            }
        }
    }
    #endregion
}
