/*
 * Aborts and restarts the measurement whenever averaging, ranging, link type, bandwidth, frequency
 * offset, result selection or related settings change. The static superiors list names every
 * dependency that can trigger it. Before each restart, Adjust sets the dictionary's "DirtyMarker"
 * flag, and FirstChange calls Adjust, so the first change also restarts the measurement.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using Common.DR;
using System;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class CevmAbortRestartDepInfo : DependencyInfo
    {
        private IMeasurement m_theMeas;
        private IDataDictionary m_data;

        /// <summary>
        /// Shared by all instances; adding a type here makes a change in that dependency restart
        /// the measurement too.
        /// </summary>
        private static Type[] superiors = 
        { typeof(AverageNumberDepInfo),
          typeof(AverageStateDepInfo),
          typeof(AverageTypeDepInfo),
          typeof(AutoRangeForCCDepInfo),
          typeof(MirrorSpectrumArrayDepInfo),
          typeof(LinkTypeDepInfo),
          typeof(ModeDemodLteBwArrayDepInfo),
          typeof(ComponentCarrierFreqOffsetArrayDepInfo),
          typeof(DlResultSelectionArrayDepInfo),
          typeof(UlResultSelectionArrayDepInfo),
          typeof(SammGeneralCategoryEnableDepInfo),
          typeof(SammGeneralMeasEnableDepInfo),
          typeof(CarrierRefFrequencyDepInfo)
            };    

        public CevmAbortRestartDepInfo(IMeasurement meas, IDataDictionary dd) :
            base(superiors)
        {
            m_theMeas = meas;
            m_data = dd;
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Other things which don't fit into DepInfo
            Adjust();
        }

        public override void Adjust()
        {
            base.Adjust();
           
            //Abort and restart.
            IBooleanParameter dirtyParameter = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The marker is set before AbortAndRestart, so it is already true when the restart
            // begins.
            dirtyParameter.Value = true;
            m_theMeas.AbortAndRestart();
        }
    }
}
