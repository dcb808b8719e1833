/*
 * Wires change notifications from the measurement's parameters to handlers, and picks how a
 * results restart is carried out. The diagnostic acquisition event, the averaging parameters, the
 * data source and the attenuation factory's restart event all lead to AbortAndRestartMeas. Radio
 * bandwidth, segment, layer and display-type changes each go to their own handler. The fields
 * subscribed here are assigned in CreateDataObjects, so that method must run first or these
 * subscriptions hit null fields.
 */
using System;
using BriroDor.Application;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        private void InitializeDataObjectHandlers()
        {
            // Both handlers go on the same event, and a multicast event calls its handlers in the
            // order they were added, so the abort and restart starts before
            // DiagDataAcqParamGroup_UpdateDiagAcqData runs.
            this.m_diagAcqParamsEvents.UpdateDiagAcqData += new EventHandler(this.AbortAndRestartMeas);
            this.m_diagAcqParamsEvents.UpdateDiagAcqData += new EventHandler(this.DiagDataAcqParamGroup_UpdateDiagAcqData);
            this._averageMode.ValueChanged += new EventHandler(AbortAndRestartMeas);
            this._averageNumber.ValueChanged += new EventHandler(AbortAndRestartMeas);
            this._averageState.ValueChanged += new EventHandler(AbortAndRestartMeas);
            this.RegisterWithRestartHandler(this.m_dataSource);

            AttenParamFactory.RestartAttenParameterValueChanged +=
                new EventHandler(AbortAndRestartMeas);
            AttenParamFactory.InitializeEvents(this);

            this.m_radioBW.ValueChanged += new EventHandler(this.RadioBWValueChanged);
            this.m_LASegCount.ValueChanged += new EventHandler(this.LASegCountValueChanged);
            this.m_dispType.ValueChanged += new EventHandler(this.DispTypeValueChanged);
            this.m_superSegIndex.ValueChanged += new EventHandler(this.SuperSegIndexValueChanged);
            this.m_layerType.ValueChanged += new EventHandler(this.LayerTypeValueChanged);
            this.m_segIndex.ValueChanged +=new EventHandler(this.SegIndexValueChanged);
        }
        /// <summary>
        /// With averaging on, a full AbortAndRestart(false) is requested. With averaging off, only
        /// the RestartProcessResult control event is signalled and no abort is requested.
        /// </summary>
        public void RestartProcessResults(object sender, EventArgs e)
        {
            if (_averageState.Value == true)
            {
                AbortAndRestart(false);
            }
            else
            {
                SignalMeasControlEv
                    (BriroDor.Application.MeasControlEv.RestartProcessResult);
            }
        }
    }
}
