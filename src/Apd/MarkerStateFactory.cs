/*
 * Builds the APD marker settings on top of the common marker factory. It creates a per-marker
 * amplitude array for the X value of normal markers, plus a peak-search action and an all-off
 * action. Both actions are registered in the data dictionary and bound to SCPI commands under this
 * measurement's CALCulate marker node. ConnectScpi then replaces the marker X SCPI child with a
 * command and query that go through InputMarkerX and QueryMarkerX. Input is stored in dBm for
 * normal markers and passed through unchanged for other marker types, while queries read back from
 * the marker data handler.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// For APD Single marker
    /// </summary>
    public class MarkerStateFactory : BriroDor.Measurements.CommonMarkerStateFactory
    {
        MarkerDataHandler m_handler;
        ApdMeasurement m_apdMeas;
        string m_measNode;
        IDataDictionary m_data;
        public delegate void ImmediateActionDelegate_Int(int markerNum);
        delegate void Delegate_int_double(int markerNum, double val);
        delegate double double_Delegate_int(int markerNum);
        IAmplitudeParameterArray m_markerXNormalArray;
        ImmediateAction m_markerMax;
        public MarkerStateFactory(
            IDataDictionary data,
            string scpiMeasNode,
            int markerCount,
            Type markerYType,
            Type markerXType,
            Enum markerTraceDefaultValue,
            MarkerDataHandlerBase dataHandler,
            IMeasurement meas)
            : base(scpiMeasNode, markerCount, markerYType, markerXType, markerTraceDefaultValue, dataHandler)
        {
            m_data = data;
            // These casts throw InvalidCastException unless the handler and measurement are the
            // APD types.
            m_handler = (MarkerDataHandler)dataHandler;
            m_apdMeas = (ApdMeasurement)meas;
            m_measNode = meas.ScpiName;

            #region Adding Settings
            m_markerXNormalArray = new AmplitudeParameterArray();
            m_markerXNormalArray.Key = NameStrings.MarkerXNormal;
            m_markerXNormalArray.Size = ApdMeasurement.MARKER_NUM;
            m_markerXNormalArray.SaveRecallType = SaveRecallType.MarkerLevel;

            // Each entry is keyed by its zero-based index and shown one-based, so index 0 is keyed
            // "0" and displayed "Mkr1"; NaN is accepted and other values are limited to
            // MIN_DISTLEVEL through MAX_DISTLEVEL.
            for (int i = 0; i < ApdMeasurement.MARKER_NUM; i++)
            {
                m_markerXNormalArray[i].Key = i.ToString();
                m_markerXNormalArray[i].DisplayName = "Mkr" + (i + 1).ToString();
                m_markerXNormalArray[i].NanAllowed = true;
                m_markerXNormalArray[i].MinValue = ApdMeasurement.MIN_DISTLEVEL;
                m_markerXNormalArray[i].MaxValue = ApdMeasurement.MAX_DISTLEVEL;
                m_markerXNormalArray[i].AllowReentrantCalls = true;
                // The unit and impedance parameters are fetched from the data dictionary, so each
                // entry is tied to the measurement's current Y axis unit and impedance.
                m_markerXNormalArray[i].AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                m_markerXNormalArray[i].Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
                m_markerXNormalArray[i].InternalUnit = default(AntennaAmplitudeUnit);

                // Step keys move by the current X scale per division, and the knob moves along a
                // linear sequence of BUCKET_SIZE.
                m_markerXNormalArray[i].StepProvider = new MarkerXStepProvider(m_data);
                m_markerXNormalArray[i].RpgProvider = new LinearSequenceProvider(ApdMeasurement.BUCKET_SIZE);
                m_markerXNormalArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_markerXNormalArray[i].RpgTicksPerRevolution = 160;
            }

            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            // The action is an array action, so its callback receives the marker number, which is
            // passed on to the handler's peak search.
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate = new ImmediateActionDelegate_Int(m_handler.PeakSearchMax);
            m_data.Add("PeakSearchAction", m_markerMax);

            // The marker count goes in angle brackets as the suffix bound of the MARKer header.
            m_apdMeas.ScpiExtender.SetImmediateActionCommand(
                m_markerMax,
                ":CALCulate:" + m_measNode + ":MARKer<" + ApdMeasurement.MARKER_NUM + ">:MAXimum[:PEAK]"
                );

            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(m_handler.MarkerAllOff);
            m_data.Add("AllOffAction", m_markerAOff);
            m_apdMeas.ScpiExtender.SetImmediateActionCommand(
                m_markerAOff,
                ":CALCulate:" + m_measNode + ":MARKer<>:AOFF");
            #endregion Adding Settings
        }

        public void ConnectScpi(ScpiTree tree)
        {
            // The marker node must already exist in the tree, and any X child it has is removed
            // before the new X command and query are added.
            ScpiNode node = tree.FindNode(":CALCulate:" + m_measNode + ":MARKer");
            ScpiNode markerXScpi = node.FindChild("X");
            if (node != null)
            {
                node.DeleteGrandchild(markerXScpi);
            }

            // Both the command and the query take the marker index from the MARKer node's numeric
            // suffix and share one value element, which parses and formats X with fixed accuracy
            // of 20.
            NumericSuffixDataElement index = node.NumericSuffix;
            FrequencyDataElement val = new FrequencyDataElement(0.0, AccuracyFactory.Fixed(20));
            DecimalNumericParameter parValue = new DecimalNumericParameter(val);
            CommandUIAction action1 = new CommandUIAction(new Delegate_int_double(InputMarkerX), null, index, val);
            ScpiCommand command = new ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { parValue }, action1);

            QueryUIAction action2 = new QueryUIAction(new double_Delegate_int(QueryMarkerX), val, index);
            ScpiQuery query = new ScpiQuery(null, action2, parValue);

            node.AddChild("X", command, query);
        }

        public void InputMarkerX(int index, double val)
        {
            // SCPI suffixes are one-based, so MARKer2:X writes marker index 1.
            int markerNum = index - 1;

            // Normal markers store the value in dBm, converted from the current Y axis unit and
            // impedance; other marker types write the raw value to the base X array.
            if (m_handler.GetMarkerType(markerNum) == MarkerType.Normal)
            {
                // Input the X value normally
                m_markerXNormalArray[markerNum].Value = YAxisConversion.ConvertToDbm(
                    val,
                    m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit").Value,
                    m_data.SafeGet<IImpedanceParameter>("Impedance"));

            }
            else
            {
                m_markerXArray[markerNum].Value = val;
            }
        }
        public double QueryMarkerX(int index)
        {
            int markerNum = index - 1;
            // The value returned comes from the marker data handler rather than from either
            // settings array.
            return m_handler.GetMarkerScpiX(markerNum);
         
        }
      
    }
}
