using System;
using System.Globalization;
using System.Xml.Serialization;

namespace BriroDor.Measurements.VSA.StateFactories
{
    #region Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MarkerStateFactory
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MarkerStateFactory()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.Measurements.VSA.StateFactories.MarkerStateFactory", typeof(MarkerStateFactory).Assembly);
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
        ///   Looks up a localized string similar to Band Left.
        /// </summary>
        internal static string _MarkerBandLeft_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_MarkerBandLeft_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Band Right.
        /// </summary>
        internal static string _MarkerBandRight_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_MarkerBandRight_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Band Span.
        /// </summary>
        internal static string _MarkerBandSpan_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_MarkerBandSpan_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X Position.
        /// </summary>
        internal static string _MarkerX_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_MarkerX_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y Reference.
        /// </summary>
        internal static string _MarkerY_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_MarkerY_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Z Reference.
        /// </summary>
        internal static string _MarkerZ_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_MarkerZ_DisplayName", resourceCulture);
            }
        }
    }
    #endregion
}
