/*
 * Keeps the SourceMechAttenWear questionable-integrity status bit in step with the tracking source
 * settings. When tracking is off, Adjust clears the bit. Otherwise it loads the compatible source,
 * tracking state and start/stop amplitudes into a reused SweptBuckets physics request and previews
 * those settings. It sets the bit only if the preview reports a warning numbered swGattWear. A
 * private flag remembers the last state, so the message service sees only changes.
 */
using System;
using BriroDor.Application;
using BriroDor.Plugins.Common;
using BriroDor.CSAN;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics.SweptBuckets;
using Common.DR;
using Keysight.SA.Data;
using Agilent.SAPhysics;
using Agilent.Physics;

namespace BriroDor.Measurements
{
    public class SourceMechAttenWearDepInfo : DependencyInfo
    {
        //members
        private static Type[] m_sups = new Type[] 
        {
            typeof(EscTrackingEnabledDepInfo), 
            typeof(SourceStartAmplitudeDepInfo), 
            typeof(SourceStopAmplitudeDepInfo),
        };
        
        private IBooleanParameter m_tracking;
        private IAmplitudeParameter m_startAmplitude;
        private IAmplitudeParameter m_stopAmplitude;
        private IMessageService m_msg;
        private SweptBucketsRequest m_req;
        /// <summary>
        /// This mirrors the status bit last sent. Because it starts false, the first clear call
        /// sends nothing, and repeated set or clear calls reach the message service only once per
        /// change.
        /// </summary>
        private bool m_sourceWear = false;

        //constructor
        public SourceMechAttenWearDepInfo(IDataDictionary info)
            : base(m_sups)
        {
            m_tracking = info.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            m_startAmplitude = info.SafeGet<IAmplitudeParameter>("SourceStartAmplitude");
            m_stopAmplitude = info.SafeGet<IAmplitudeParameter>("SourceStopAmplitude");
            
            //message service
            m_msg = InstrumentServiceProvider.GetService<IMessageService>();

            //TG Request object
            IPhysicsRequestFactories reqFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory factory = (PhysicsRequestFactory)reqFactories.SAPhysicsRequestFactory;
            // The request is built once here and reused, so each Adjust overwrites its source,
            // state and amplitudes before previewing.
            m_req = (SweptBucketsRequest)factory.ConstructRequest("SweptBuckets");
        }

        //methods
        public override void Adjust()
        {
            base.Adjust();

            // if tracking disabled, clearbit
            if (!m_tracking.Value)
            {
                // Tracking off always clears the bit and skips the preview, even if the amplitudes
                // changed.
                ClearSourceMechAttenWear();
                return;
            }

            // Only the first VISA interface type is checked. A local source returns without
            // touching the bit, so a bit set earlier stays set.
            CompatibleSource source = EscUtils.GetCompatibleSource();
            // do not perform tg source mech atten wear, if source is local
            if (source.VisaInterfaceTypes[0] == VisaInterfaceType.None)
                return;

            // build a new tgRequest obj
            m_req.TGSelectedSource = source;
            m_req.TGState = m_tracking.Value;
            m_req.TGAmplitudeStart = m_startAmplitude.Value;
            m_req.TGAmplitudeStop = m_stopAmplitude.Value;

            // The settings are previewed rather than applied, and only the returned information
            // list is used.
            CompleteEventArgs res = m_req.PreviewSettings();

            if (ReportSourceMechAttenWear(res.ResultInformation))
                SetSourceMechAttenWear();
            else
                ClearSourceMechAttenWear();
        }

        /// <summary>
        /// A null information list counts as no wear. The first matching entry decides the result,
        /// so duplicate matches change nothing.
        /// </summary>
        private bool ReportSourceMechAttenWear(PhysicsInformation[] resultInformation)
        {
            if (resultInformation == null)
                return false;

            foreach (PhysicsInformation info in resultInformation)
            {
                // Both checks must hold: a swGattWear entry that is not of Warning severity does
                // not set the bit.
                if (info.Severity == InformationType.Warning && info.Number == (long)PhysWarnings.swGattWear)
                    return true;
            }
            return false;
        } 

        // Set bits
        private void SetSourceMechAttenWear()
        {
            if (!m_sourceWear )
            {
                m_sourceWear = true;
                m_msg.SetStatusBit(StatusQuestionableIntegrity.SourceMechAttenWear);
            }
        }

        // Clear bits
        private void ClearSourceMechAttenWear()
        {
            if (m_sourceWear)
            {
                m_sourceWear = false;
                m_msg.ClearStatusBit(StatusQuestionableIntegrity.SourceMechAttenWear);
            }
        }

    }
}
