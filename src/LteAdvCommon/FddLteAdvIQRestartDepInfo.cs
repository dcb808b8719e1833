/*
 * Restarts the measurement whenever any of the listed link, carrier, bandwidth, allocation or TDD
 * configuration dependency nodes changes. Before restarting, it marks the measurement's data
 * dirty.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using LteMeasureCommon;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class FddLteAdvIQRestartDepInfo : DependencyInfo
    {
        IMeasurement _meas;
        IDataDictionary _data;

        public FddLteAdvIQRestartDepInfo(IMeasurement meas, IDataDictionary data) : base(superiors)
        {
            _meas = meas;
            _data = data;
        }

        public override void Adjust()
        {
            base.Adjust();
            // The dirty marker comes from the measurement's own dictionary, not the stored _data,
            // and is set before the restart.
            IBooleanParameter dirtyMarker = _meas.DataDictionary.SafeGet<IBooleanParameter>(Definitions.DirtyMarker);
            dirtyMarker.Value = true;
            _meas.AbortAndRestart();
        }

        /// <summary>
        /// Static, so it is initialized before the constructor hands it to the base.
        /// </summary>
        private static Type[] superiors = new Type[] { typeof(LinkTypeDepInfo), typeof(NumberOfComponentCarriersDepInfo), typeof(EMTCAnalysisDepInfo),
            typeof(SelectedComponentCarrierDepInfo), typeof(CarrierRefFrequencyDepInfo),typeof(ComponentCarrierFreqOffsetDepInfo),typeof(CarrierAllocationDepInfo),
            typeof(AllocationBreakPointDepInfo), typeof(DemodLteBWDepInfo), typeof(MultiCarrierArrayDepInfo), typeof(TddConfigRelativeToComponentCarrierDepInfo),
            typeof(InfoBwDepInfo)};
    }
}
