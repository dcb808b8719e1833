/*
 * Holds the string keys that name the power-versus-time display parameters, graph views, controls
 * and trace states, so code that registers an entry and code that looks it up use one spelling.
 * Every member is a public const, so C# copies each value into any assembly that refers to it at
 * compile time; such callers keep the old text until they are rebuilt. Most values carry the
 * "PVT_" prefix, while ViewSwitch, ViewSwitchNum and CurrentData do not.
 */
namespace BriroDor.Measurements.LtePvT
{
	using System;
	using System.ComponentModel;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;
	using BriroDor.Dsp;
	using GpsaEngine = BriroDor.GpsaEngine;
	using BriroDor.Application.ResourceCatalog;
	using System.Drawing.Printing;
	using Keysight.SA.Data;
	using Keysight.SA.Hooks;
	using Keysight.Ccl.Api.UI;
	using System.Runtime.CompilerServices;
	
	/// <summary>
	/// Has no instance members. It only groups the constants, which callers reach through the class
	/// name.
	/// </summary>
	[DesignerCategory("")]
	public class NameStringDisplay
	{
		/// <summary>
		/// Name constant of the common impedance parameter.
		/// </summary>
		public const String CommonImpedance = "PVT_CommonImpedance";

        //
        // constants for the RfEnv Graph view
        //
        public const String XRefLevel_RfEnv = "PVT_XRefLevel_RfEnv";
        /// <summary>
        /// The RfEnv set has no Y scale-per-division key, unlike the rise and fall sets below. Its
        /// Y axis is set only by reference level, reference position and auto scale.
        /// </summary>
        public const String XScalePerDiv_RfEnv = "PVT_XScalePerDiv_RfEnv";
        public const String XRefPosition_RfEnv = "PVT_XRefPosition_RfEnv";
        public const String XAutoScale_RfEnv = "PVT_XAutoScale_RfEnv";
        public const String YRefLevel_RfEnv = "PVT_YRefLevel_RfEnv";
        public const String YRefPosition_RfEnv = "PVT_YRefPosition_RfEnv";
        public const String YAutoScale_RfEnv = "PVT_YAutoScale_RfEnv";

        //
        // constants for the Rise Time graph view
        //
        public const String XRefLevel_Rise = "PVT_XRefLevel_Rise";
        public const String XScalePerDiv_Rise = "PVT_XScalePerDiv_Rise";
        public const String XRefPosition_Rise = "PVT_XRefPosition_Rise";
        public const String XAutoScale_Rise = "PVT_XAutoScale_Rise";

        //
        // constants for the Fall Time graph view
        //
        public const String XRefLevel_Fall = "PVT_XRefLevel_Fall";
        public const String XScalePerDiv_Fall = "PVT_XScalePerDiv_Fall";
        public const String XRefPosition_Fall = "PVT_XRefPosition_Fall";
        public const String XAutoScale_Fall = "PVT_XAutoScale_Fall";
        
        /// <summary>
        /// Y-axis keys for the rise graph. The fall set that follows mirrors them, and each set
        /// includes a scale-per-division key.
        /// </summary>
        public const String YRefLevel_Rise = "PVT_YRefLevel_Rise";
        public const String YScalePerDiv_Rise = "PVT_YScalePerDiv_Rise";
        public const String YRefPosition_Rise = "PVT_YRefPosition_Rise";
        public const String YAutoScale_Rise = "PVT_YAutoScale_Rise";

        public const String YRefLevel_Fall = "PVT_YRefLevel_Fall";
        public const String YScalePerDiv_Fall = "PVT_YScalePerDiv_Fall";
        public const String YRefPosition_Fall = "PVT_YRefPosition_Fall";
        public const String YAutoScale_Fall = "PVT_YAutoScale_Fall";

        /// <summary>
        /// Max hold and min hold are separate keys, so each state is stored and looked up on its
        /// own.
        /// </summary>
        public const String MaxHoldState = "PVT_MaxHoldState";
        public const String MinHoldState = "PVT_MinHoldState";

        /// <summary>
        /// LimitMaskState and AllowToShowLimitMask are different strings, so they name two separate
        /// entries.
        /// </summary>
        public const String LimitMaskState = "PVT_LimitMaskState";
        public const String AllowToShowLimitMask = "PVT_AllowToShowLimitMask";

        /// <summary>
        /// Differs from YAutoScale_RfEnv above, so it names its own entry.
        /// </summary>
        public const String DoYAutoScale_RfEnv = "PVT_DoYAutoScale_RfEnv";

        //
        // Keys of the views.
        //
        public const String PvTViewContainer = "PVT_ViewContainer";
        /// <summary>
        /// The view, control and graph keys form parallel RfEnvelope, RfEnvelopeText and IQTrace
        /// sets. Only the container, the RF envelope and the rise-and-fall views have no matching
        /// control or graph key here.
        /// </summary>
        public const String PvTRfEnvelopeView = "PVT_RfEnvelopeView";
        public const String PvTRiseAndFallView = "PVT_RiseAndFallView";
        public const String IQTraceView = "PVT_IQTraceView";
        public const String RfEnvelopeControl = "PVT_RfEnvelopeControl";
        public const String RfEnvelopeTextControl = "PVT_RfEnvelopeTextControl";
        public const String IQTraceControl = "PVT_IQTraceControl";
        public const String RfEnvelopeGraph = "PVT_RfEnvelopeGraph";
        public const String RfEnvelopeTextGraph = "PVT_RfEnvelopeTextGraph";
        public const String IQTraceGraph = "PVT_IQTraceGraph";

        //
        // Keys of trace titles.
        //
        public const String TriggerLineState = "PVT_TriggerLineState";
        public const String BurstLineState = "PVT_BurstLineState";
        public const String RampLineState = "PVT_RampLineState";
        /// <summary>
        /// These three keys have no PVT_ prefix, unlike the other keys in the class.
        /// </summary>
        public const String ViewSwitch = "ViewSwitch";
        public const String ViewSwitchNum = "ViewSwitchNum";
        public const String CurrentData = "CurrentData";
        /// <summary>
        /// The value drops the "Power" word that the constant's name carries. Lookups match the
        /// value, not the name.
        /// </summary>
        public const String Power70usRMSTraceState = "PVT_70usRMSTraceState";
        public const String BurstTraceState = "PVT_BurstTraceState";

    }
}
