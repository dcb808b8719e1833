/*
 * Keeps the boolean "TIM_DirtyMarker" parameter flagged whenever a setting that the marker results
 * depend on changes, and raises the questionable-integrity InvalidData status bit along with it.
 * The dependency resolver calls Adjust when one of the superiors listed in the static constructor
 * changes, and the instance reads Average State to decide whether a change that only affects
 * averaging counts. FirstChange clears the status bit when the marker is already dirty. A preset
 * or a measurement swap on the parent application sets the flag directly and leaves the status bit
 * alone.
 */
using System;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EtcTiming.DepInfos
{
    ///<summary>
    ///dependency infor for the marker Data object.
    ///</summary>
    public class DirtyMarkerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Shared by every instance and filled by the static constructor, which C# runs before the
        /// first instance constructor passes it to the base class.
        /// </summary>
        private static Type[] m_superiors;

        /// <summary>
        /// m_AvgState
        /// </summary>
        private IBooleanParameter m_AvgState;

        /// <summary>
        /// IsDirty
        /// </summary>
        private IBooleanParameter m_IsDirty;
        private IMessageService m_MessageService;
        private readonly MeasurementBase m_theMeasurement;

        /// <summary>
        /// Static constructor, sets up the superior dependencies.
        /// </summary>
        static DirtyMarkerDepInfo()
        {
            m_superiors = new Type[]{
                typeof(AvgModeDepInfo),
                typeof(AvgStateDepInfo),
                typeof(AvgNumberDepInfo),
                typeof(CenterFrequencyDepInfo),
                typeof(TriggerRestartDepInfo),
                typeof(InputCouplingDepInfo),
                
                typeof(SignalInputDepInfo),
                typeof(SignalInputPortDepInfo),
                typeof(SystemRFInputPortDepInfo),
                typeof(RFInputPortDepInfo),
                typeof(ExtFreqRefDepInfo),
                typeof(RefOscDepInfo),
            };
        }

        /// <summary>
        /// Constructor for marker dependency object
        /// </summary>
        /// <param name="data"></param>
        public DirtyMarkerDepInfo(IDataDictionary data, MeasurementBase theMeasurement)
            : base(data.SafeGet<IBooleanParameter>("TIM_DirtyMarker"), data, m_superiors)
        {
            this.m_IsDirty = data.SafeGet<IBooleanParameter>("TIM_DirtyMarker");
            this.m_AvgState = data.SafeGet<IBooleanParameter>("Average State");
            this.m_theMeasurement = theMeasurement;
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Both application events go to one handler, and the events keep a reference to this
            // object; a null measurement or parent application throws here.
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.MeasurementSwappedEvent += new EventHandler(app_Presetting);

        }

        /// <summary>
        /// adjuster overriten
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            
            // Average Number and Average Mode only set dirty when averaging is on.
            if (_dependencyResolver.Instigator != null)
            {
                string sName = _dependencyResolver.Instigator.Name;
                // Matches by class name. For example, an Average Number change while Average State
                // is false returns without setting the flag or the status bit.
                if (sName == typeof(AvgNumberDepInfo).Name || sName == typeof(AvgModeDepInfo).Name)
                {
                    if (m_AvgState.Value)
                    {
                        m_MessageService.SetStatusBit(StatusQuestionableIntegrity.InvalidData);
                        m_IsDirty.Value = true;
                    }
                    return;
                }
            }
            
            m_MessageService.SetStatusBit(StatusQuestionableIntegrity.InvalidData);
            m_IsDirty.Value = true;
        }

        /// <summary>
        /// called when value of relavant setting parameters are changed.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            if (m_IsDirty.Value == true)
            {
                m_MessageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
            }
        }

        protected void app_Presetting(object sender, System.EventArgs e)
        {
            m_IsDirty.Value = true;
        }
    }
}
