/*
 * Maintains the DirtyMarker flag that marks shown results as stale. A change in any superior
 * listed below sets the flag and raises the InvalidData bit through the message service. An
 * application preset or a measurement swap sets only the flag. FirstChange clears an earlier
 * InvalidData bit before Adjust raises it again. Changes to average number or average type are
 * ignored while averaging is off.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class DirtyMarkerDepInfo : DRCL.DataObjDepInfo
    {
        public DirtyMarkerDepInfo(IDataDictionary data, MeasurementBase theMeasurement)
            : base(
            data.SafeGet<IBooleanParameter>("DirtyMarker"),
            data, m_superiors)
        {
            m_IsDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_AvgState = data.SafeGet<IBooleanParameter>("Average State");
            m_theMeasurement = theMeasurement;
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
            // sign up for the appliction's preset events
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            // A measurement swap reuses the preset handler, so it also sets the flag without
            // touching the status bit.
            m_theMeasurement.ParentApplication.MeasurementSwappedEvent += app_Presetting;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Remove older [Invalid Data] message - Adjust() will handle adding message
            //  Only remove if already exists, greatly reduces messaging timing impact
            if( m_IsDirty.Value )
                m_MessageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
        }

        /// <summary>
        /// set the dirty flag when a dependent is changed
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator the average check is skipped, and the flag and status bit are
            // always set.
            if(_dependencyResolver.Instigator != null)
            {
                string name = _dependencyResolver.Instigator.Name;
                // Average number and type only matter while averaging is on, so with Average State
                // false their changes leave both the flag and the status bit alone.
                if (name == typeof(AvgNumberDepInfo).Name ||
                    name == typeof(AvgTypeDepInfo).Name)
                {
                    if (!m_AvgState.Value) 
                        return;
                }
            }
            // We want the message to be in the Status/Questionable/Integrity in order 
            // to be viewable when in the next screen next mode
            m_MessageService.SetStatusBit( StatusQuestionableIntegrity.InvalidData );
            m_IsDirty.Value = true;               
        }

        /// <summary>
        /// Handles both Presetting and MeasurementSwappedEvent; it sets only the flag and leaves
        /// the InvalidData status bit as it was.
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsDirty.Value = true;
        }
        #region FIELDS

        /// <summary>
        /// Static so the constructor can pass it to the base initializer. Unlike the restart list,
        /// it includes the input port infos but not the preamp, pre-ADC filter, AdcDither or
        /// microwave path infos.
        /// </summary>
        private static Type[] m_superiors = new Type[] 
        { 
            typeof(AvgTypeDepInfo),
            typeof(AvgModeDepInfo),
            typeof(AvgStateDepInfo),
            typeof(AvgNumberDepInfo),
            typeof(CenterFrequencyDepInfo),
            typeof(CaptureTimeDepInfo),
            typeof(IFGainDepInfo),  
            typeof(InfoBWTypeDepInfo),
            typeof(InfoBWDepInfo),
            typeof(VideoBwDepInfo),
            typeof(TriggerRestartDepInfo),
            typeof(InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(SystemRFInputPortDepInfo),
            typeof(RFInputPortDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(RefOscDepInfo),
            typeof(DataAcqModeDepInfo),
            typeof(SweepPointsDepInfo),
            typeof(ListSweepFreqDepInfo),
            typeof(ListSweepEattDepInfo),
            typeof(ListSweepGateSourceDepInfo),
            typeof(ListSweepGateRecoveryTimeDepInfo),
            typeof(DetectorDepInfo),
            typeof(GateHoldoffDepInfo),
            typeof(GateHoldoffTypeDepInfo)
        };

        private IBooleanParameter m_IsDirty;
        private IBooleanParameter m_AvgState;
        private readonly MeasurementBase m_theMeasurement;
        private IMessageService m_MessageService;
        #endregion
    }
}
