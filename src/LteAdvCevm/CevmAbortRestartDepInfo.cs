/*
 * Two dependency classes that react to changes in their superior dependencies by setting the
 * DirtyMarker boolean parameter to true and then calling AbortAndRestart on the measurement. The
 * first class lists general settings as superiors: averaging, link type, carrier count and
 * selection, bandwidths, frequency offsets and result selections. The second lists only
 * ModeUlDlAllocArrayDepInfo and ModeDwGPUpLenConfigArrayDepInfo. In both, FirstChange runs the
 * base behaviour and then Adjust, so the first change marks data dirty and restarts the
 * measurement just as later changes do.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using Common;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCevm
{
    /// <summary>
    /// CevmAbortRestartDepInfo
    /// </summary>
    public class CevmAbortRestartDepInfo : DependencyInfo
    {
        //////////////////////////////////////////////////////////////////
        // Private Members
        //////////////////////////////////////////////////////////////////
        private readonly IMeasurement m_theMeas;
        private readonly IDataDictionary m_data;
        /// <summary>
        /// Any dependency added to this array causes its changes to mark data dirty and restart the
        /// measurement; removing one stops that restart.
        /// </summary>
        private static System.Type[] superiors = {
            typeof(AverageNumberDepInfo),
            typeof(AverageStateDepInfo),
            typeof(MirrorSpectrumArrayDepInfo),
            typeof(LinkTypeDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
            typeof(EMTCAnalysisDepInfo),
            typeof(SelectedComponentCarrierDepInfo),
            typeof(ModeDemodLteBwArrayDepInfo),
            typeof(ComponentCarrierFreqOffsetArrayDepInfo),
            typeof(RadioBWDepInfo),
            typeof (DlResultSelectionArrayDepInfo),
            typeof (UlResultSelectionArrayDepInfo),
			typeof (BerResultSelectionArrayDepInfo),
			typeof (SammGeneralCategoryEnableDepInfo),
			typeof(SammGeneralMeasEnableDepInfo)
		};

        //////////////////////////////////////////////////////////////////
        // Standard Interface
        //////////////////////////////////////////////////////////////////

        /// <summary>
        /// CevmAbortRestartDepInfo Constructor
        /// </summary>
        /// <param name="meas">The Measurement</param>
        /// <param name="dd">The DataDictionary object</param>
        public CevmAbortRestartDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            // Both references are kept for Adjust and are never replaced, since the fields are
            // readonly.
            m_theMeas = meas;
            m_data = dd;
        }

        /// <summary>
        /// FirstChange Method
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Without this call, the first change would reach the base class only and would
            // neither set DirtyMarker nor restart the measurement.
            Adjust();
        }

        /// <summary>
        /// Adjust Method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // DirtyMarker is looked up by name on every call rather than cached in a field, so
            // each call reads whatever the dictionary holds at that moment.
            IBooleanParameter boolparam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The flag is set before the restart, so it is already true when AbortAndRestart runs.
            boolparam.Value = true;
            m_theMeas.AbortAndRestart();
        }

    }
    /// <summary>
    /// CevmAbortRestartForTddDepInfo
    /// </summary>
    public class CevmAbortRestartForTddDepInfo : DependencyInfo
    {
        //////////////////////////////////////////////////////////////////
        // Private Members
        //////////////////////////////////////////////////////////////////
        private readonly IMeasurement m_theMeas;
        private readonly IDataDictionary m_data;
        /// <summary>
        /// This class reacts only to these two array dependencies; all other settings are covered
        /// by CevmAbortRestartDepInfo.
        /// </summary>
        private static System.Type[] superiors = {
            typeof(ModeUlDlAllocArrayDepInfo),
            typeof(ModeDwGPUpLenConfigArrayDepInfo)
        };

        //////////////////////////////////////////////////////////////////
        // Standard Interface
        //////////////////////////////////////////////////////////////////

        /// <summary>
        /// CevmAbortRestartForTddDepInfo Constructor
        /// </summary>
        /// <param name="meas">The Measurement</param>
        /// <param name="dd">The DataDictionary object</param>
        public CevmAbortRestartForTddDepInfo(IMeasurement meas, IDataDictionary dd)
            : base(superiors)
        {
            m_theMeas = meas;
            m_data = dd;
        }

        /// <summary>
        /// FirstChange Method
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Same as the other class: FirstChange falls through to Adjust so the first change
            // also restarts.
            Adjust();
        }

        /// <summary>
        /// Adjust Method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The steps are the same as CevmAbortRestartDepInfo.Adjust: mark DirtyMarker first,
            // then abort and restart.
            IBooleanParameter boolparam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            boolparam.Value = true;
            m_theMeas.AbortAndRestart();
        }

    }
}
