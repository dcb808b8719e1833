/*
 * Defines the zero-span marker parameters for the combined GSM measurement on top of the common
 * marker factory, which receives the CGSM:ZSPan node, the marker count, the double and time array
 * types, Trace1 and the data handler. The constructor adds a per-marker function type array and
 * three band arrays (span, right and left), each built around one of the handler's GetBand
 * methods. It then renames the base class's marker arrays. All element keys come from
 * GetMarkerParamElementKey with the zero-based index, while display names use the one-based marker
 * number.
 */
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.CombinedGsm
{
	/// <summary>
	/// Marker state factory for the zero span view.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]//To eliminate warning.
	internal class MarkerStateFactory : CommonMarkerStateFactory
	{		
        #region Private members

        private IEnumParameterArray<MarkerFunctionType> m_markerFuncTypeArray;
        private ExtendedTimeParameterArray m_bandSpanArray;
        private ExtendedTimeParameterArray m_bandRightArray;
        private ExtendedTimeParameterArray m_bandLeftArray;

        #endregion
		/// <summary>
		/// Constructor.
		/// </summary>
		public MarkerStateFactory(int markerCount, CGSMMarkerDataHandler dataHandler)
			: base(
                    "CGSM:ZSPan"
                    ,markerCount
                    ,typeof(ExtendedDoubleParameterArray)
                    ,typeof(ExtendedTimeParameterArray)
                    ,MarkerTraceEnum.Trace1
                    ,dataHandler
			)
		{
            // The allowed trace list is taken from the visible trace data before any marker array
            // is built.
            m_TraceAllowedEnums = TraceBaseDataHandler.GetVisibleTraceDataList();

            //1
            m_markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(
                MarkerFunctionType.Off, true);
            m_markerFuncTypeArray.Key = "MarkerFunctionType";
            m_markerFuncTypeArray.Size = markerCount;
            m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
            m_markerFuncTypeArray.SaveRecallType = SaveRecallObjectType.Data;
            // One command covers the whole array, and the slot between the angle brackets is
            // filled from MarkerArrayCommandFormatterIndex. The band arrays below use the same
            // form.
            SetScpiCommand(m_markerFuncTypeArray, ":CALCulate:CGSM:ZSPan:MARKer<" + MarkerArrayCommandFormatterIndex + ">:FUNCtion", false);
            for (int i = 0; i < markerCount; i++)
            {
                int index = i + 1;
                // The key uses the zero-based i, but the display name uses i + 1. For example, i =
                // 0 gives "Marker1 Function Type".
                m_markerFuncTypeArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_markerFuncTypeArray[i].DisplayName = "Marker" + index.ToString() + " Function Type";
            }

            //2
            m_bandSpanArray = new ExtendedTimeParameterArray(
                dataHandler.GetBandSpan);
            m_bandSpanArray.Key = "MarkerBandSpan";
            m_bandSpanArray.Size = markerCount;
            m_bandSpanArray.SaveRecallType = SaveRecallObjectType.Data;
            SetScpiCommand(
                m_bandSpanArray
                ,":CALCulate:CGSM:ZSPan:MARKer<"
                + MarkerArrayCommandFormatterIndex
                + ">:FUNCtion:BAND:SPAN"
                ,false);
            for (int i = 0; i < markerCount; i++)
            {
                int index = i + 1;
                m_bandSpanArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_bandSpanArray[i].DisplayName = "Marker" + index.ToString() + " Band Span";
                // NaN is both allowed and the default, and the limits span the full double range,
                // so each element accepts any double or NaN. Reentrant calls are enabled and the
                // knob step count is set to 160 ticks per revolution.
                m_bandSpanArray[i].NanAllowed = true;
                m_bandSpanArray[i].AllowReentrantCalls = true;
                m_bandSpanArray[i].DefaultValue = double.NaN;
                m_bandSpanArray[i].MaxValue = double.MaxValue;
                m_bandSpanArray[i].MinValue = double.MinValue;
                m_bandSpanArray[i].RpgTicksPerRevolution = 160;
            }

            //3
            m_bandRightArray = new ExtendedTimeParameterArray(
                dataHandler.GetBandRight);
            m_bandRightArray.Key = "MarkerBandRight";
            m_bandRightArray.Size = markerCount;
            m_bandRightArray.SaveRecallType = SaveRecallObjectType.Data;
            SetScpiCommand(
                m_bandRightArray
                , ":CALCulate:CGSM:ZSPan:MARKer<"
                + MarkerArrayCommandFormatterIndex
                + ">:FUNCtion:BAND:RIGHt"
                , false);
            for (int i = 0; i < markerCount; i++)
            {
                int index = i + 1;
                m_bandRightArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_bandRightArray[i].DisplayName = "Marker" + index.ToString() + " Band Right";
                // Same element setup as the band span: NaN default, full double range, reentrant
                // calls allowed and 160 ticks per revolution.
                m_bandRightArray[i].NanAllowed = true;
                m_bandRightArray[i].AllowReentrantCalls = true;
                m_bandRightArray[i].DefaultValue = double.NaN;
                m_bandRightArray[i].MaxValue = double.MaxValue;
                m_bandRightArray[i].MinValue = double.MinValue;
                m_bandRightArray[i].RpgTicksPerRevolution = 160;
            }

            //4
            m_bandLeftArray = new ExtendedTimeParameterArray(
                dataHandler.GetBandLeft);
            m_bandLeftArray.Key = "MarkerBandLeft";
            m_bandLeftArray.Size = markerCount;
            m_bandLeftArray.SaveRecallType = SaveRecallObjectType.Data;
            SetScpiCommand(
                m_bandLeftArray
                , ":CALCulate:CGSM:ZSPan:MARKer<"
                + MarkerArrayCommandFormatterIndex
                + ">:FUNCtion:BAND:LEFT"
                , false);
            for (int i = 0; i < markerCount; i++)
            {
                int index = i + 1;
                m_bandLeftArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_bandLeftArray[i].DisplayName = "Marker" + index.ToString() + " Band Left";
                // The left band elements repeat the span and right settings exactly.
                m_bandLeftArray[i].NanAllowed = true;
                m_bandLeftArray[i].AllowReentrantCalls = true;
                m_bandLeftArray[i].DefaultValue = double.NaN;
                m_bandLeftArray[i].MaxValue = double.MaxValue;
                m_bandLeftArray[i].MinValue = double.MinValue;
                m_bandLeftArray[i].RpgTicksPerRevolution = 160;
            }

            // Relabels the coupling parameter inherited from the base factory.
            m_markerCoupling.DisplayName = "Couple Markers";

            // These base arrays are indexed up to markerCount - 1, so each must hold at least
            // markerCount elements. The base constructor received the same count.
            for (int i = 0; i < markerCount; i++)
            {
                int index = i + 1;
                this.m_markerTypeArray[i].DisplayName = "Marker" + index.ToString() + " Mode";
                this.m_markerRefArray[i].DisplayName = "Marker" + index.ToString() + " Reference to";
                this.m_markerStateArray[i].DisplayName = "Marker" + index.ToString() + " State";
                this.m_markerTraceArray[i].DisplayName = "Marker" + index.ToString() + " Trace";
                this.m_markerXArray[i].DisplayName = "Marker" + index.ToString() + " X";
                this.m_markerXIndexArray[i].DisplayName = "Marker" + index.ToString() + " X Position";
                this.m_markerYArray[i].DisplayName = "Marker" + index.ToString() + " Y";
            }
		}
	}
}
