using System;
using System.Globalization;
using System.Xml.Serialization;

namespace BriroDor.Measurements.VSA.StateFactories
{
    #region Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NewMeasStateFactory
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NewMeasStateFactory()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.Measurements.VSA.StateFactories.NewMeasStateFactory", typeof(NewMeasStateFactory).Assembly);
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
        ///   Looks up a localized string similar to Freq Points.
        /// </summary>
        internal static string _FreqPoints_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_FreqPoints_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up the Range (dBm) Display Name
        /// </summary>
        internal static string _RangeInDbm_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_RangeInDbm_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to dBm.
        /// </summary>
        internal static string _RangeInDbm_FormattedValueSuffix
        {
            get
            {
                return ResourceManager.GetString("_RangeInDbm_FormattedValueSuffix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Freq.
        /// </summary>
        internal static string _StartFrequency_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_StartFrequency_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop Freq.
        /// </summary>
        internal static string _StopFrequency_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_StopFrequency_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delay.
        /// </summary>
        internal static string _TriggerDelay_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_TriggerDelay_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Level (Ext).
        /// </summary>
        internal static string _TriggerExtLevel_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_TriggerExtLevel_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Holdoff.
        /// </summary>
        internal static string _TriggerHoldoff_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_TriggerHoldoff_DisplayName", resourceCulture);
            }
        }
    }
    #endregion
}
