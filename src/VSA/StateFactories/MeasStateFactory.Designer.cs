using System;
using System.Globalization;
using System.Xml.Serialization;

namespace BriroDor.Measurements.VSA.StateFactories
{
    #region Properties
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MeasStateFactory
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MeasStateFactory()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroDor.Measurements.VSA.StateFactories.MeasStateFactory", typeof(MeasStateFactory).Assembly);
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
        ///   Looks up a localized string similar to Avg Update.
        /// </summary>
        internal static string _AverageUpdate_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_AverageUpdate_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delay.
        /// </summary>
        internal static string _GateDelay_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_GateDelay_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        internal static string _GateLength_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_GateLength_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block Size.
        /// </summary>
        internal static string _InputBlockSize_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_InputBlockSize_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Center Frequency.
        /// </summary>
        internal static string _InputCenter_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_InputCenter_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Center Freq Step.
        /// </summary>
        internal static string _InputCenterStep_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_InputCenterStep_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Range.
        /// </summary>
        internal static string _InputRange_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_InputRange_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Span.
        /// </summary>
        internal static string _InputSpan_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_InputSpan_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Num of Avgs.
        /// </summary>
        internal static string _NumberOfAverages_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_NumberOfAverages_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power.
        /// </summary>
        internal static string _ObwThreshold_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwThreshold_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power (Trace 2).
        /// </summary>
        internal static string _ObwThresholdTrace2_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwThresholdTrace2_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power (Trace 3).
        /// </summary>
        internal static string _ObwThresholdTrace3_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwThresholdTrace3_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power (Trace 4).
        /// </summary>
        internal static string _ObwThresholdTrace4_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwThresholdTrace4_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power (Trace 5).
        /// </summary>
        internal static string _ObwThresholdTrace5_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwThresholdTrace5_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OBW Power (Trace 6).
        /// </summary>
        internal static string _ObwThresholdTrace6_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ObwThresholdTrace6_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Avg + Overlap.
        /// </summary>
        internal static string _OverlapAverageMaxPercentage_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_OverlapAverageMaxPercentage_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overlap.
        /// </summary>
        internal static string _OverlapMaxPercentage_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_OverlapMaxPercentage_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Res BW.
        /// </summary>
        internal static string _ResBW_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_ResBW_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main Length.
        /// </summary>
        internal static string _TimeMainLength_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_TimeMainLength_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Level (Mag).
        /// </summary>
        internal static string _TriggerMagLevel_DisplayName
        {
            get
            {
                return ResourceManager.GetString("_TriggerMagLevel_DisplayName", resourceCulture);
            }
        }
    }
    #endregion
}
