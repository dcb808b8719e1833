/*
 * Copies one of three precomputed result sets into the shared display fields that end in "_disp",
 * and one of three trace sets into the display traces. The scalar methods pick the preamble, all1
 * or all2 set. The trace methods pick the pilot, MAC or data set. Every method in a group writes
 * the same display fields, so whichever one ran last decides what those fields hold. Fields that a
 * set does not copy are written with Double.NegativeInfinity or Int32.MinValue instead. The
 * time-offset fields also depend on whether the trigger source is Free.
 */
using System;

using Agilent.Physics;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Licensing;
using BriroDor.Types;
using BriroDor.MacUtilities;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
	public partial class RhoCdma1xevResultsGenerator
	{
        /// <summary>
        /// Fills the averaged, peak-hold and per-slot display scalars from the preamble results.
        /// This is the only one of the three scalar methods that copies the peak code domain error,
        /// its code index, level and axis, and the active channel count from its source. The all1
        /// and all2 methods write fixed values into those fields instead.
        /// </summary>
        private void SetDispSres_preamble()
        {
            m_sresAvgEvmRms_disp.Value = m_sresAvgEvmRms_preamble.Value;
            m_sresAvgEvmPeak_disp.Value = m_sresAvgEvmPeak_preamble.Value;
            m_sresAvgMagError_disp.Value = m_sresAvgMagError_preamble.Value;
            m_sresAvgPhaseError_disp.Value = m_sresAvgPhaseError_preamble.Value;
            m_sresAvgIqOffset_disp.Value = m_sresAvgIqOffset_preamble.Value;
            m_sresAvgFrequencyError_disp.Value = m_sresAvgFrequencyError_preamble.Value;
            m_sresAvgRho_disp.Value = m_sresAvgRho_preamble.Value;
            m_sresAvgPkCDE_disp.Value = m_sresAvgPkCDE_preamble.Value;
            m_sresAvgPkCDECodeIndex_disp.Value = m_sresAvgPkCDECodeIndex_preamble.Value;
            m_sresAvgPkCDECodeLevel_disp.Value = m_sresAvgPkCDECodeLevel_preamble.Value;
            m_sresAvgPkCDECodeAxis_disp.Value = m_sresAvgPkCDECodeAxis_preamble.Value;
            // In all three scalar methods, the max channel timing and phase offsets are set to
            // Double.NegativeInfinity for the averaged, peak-hold and slot groups. They are never
            // copied from a source field.
            m_sresAvgMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;

            m_sresPkHoldEvmRms_disp.Value = m_sresPkHoldEvmRms_preamble.Value;
            m_sresPkHoldEvmPeak_disp.Value = m_sresPkHoldEvmPeak_preamble.Value;
            m_sresPkHoldMagError_disp.Value = m_sresPkHoldMagError_preamble.Value;
            m_sresPkHoldPhaseError_disp.Value = m_sresPkHoldPhaseError_preamble.Value;
            m_sresPkHoldIqOffset_disp.Value = m_sresPkHoldIqOffset_preamble.Value;
            m_sresPkHoldFrequencyError_disp.Value = m_sresPkHoldFrequencyError_preamble.Value;
            m_sresPkHoldRho_disp.Value = m_sresPkHoldRho_preamble.Value;
            m_sresPkHoldPkCDE_disp.Value = m_sresPkHoldPkCDE_preamble.Value;
            m_sresPkHoldPkCDECodeIndex_disp.Value = m_sresPkHoldPkCDECodeIndex_preamble.Value;
            m_sresPkHoldPkCDECodeLevel_disp.Value = m_sresPkHoldPkCDECodeLevel_preamble.Value;
            m_sresPkHoldPkCDECodeAxis_disp.Value = m_sresPkHoldPkCDECodeAxis_preamble.Value;
            m_sresPkHoldMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;

            // The slot total power field has no "_disp" suffix and is assigned from a plain field
            // rather than a ".Value". The preamble uses m_slotTotalPower_Preamble, while all1 and
            // all2 both use m_slotTotalPower_Overall.
            m_sresSlotTotalPower.Value = m_slotTotalPower_Preamble;
            m_sresSlotEvmRms_disp.Value = m_sresSlotEvmRms_preamble.Value;
            m_sresSlotEvmPeak_disp.Value = m_sresSlotEvmPeak_preamble.Value;
            m_sresSlotMagError_disp.Value = m_sresSlotMagError_preamble.Value;
            m_sresSlotPhaseError_disp.Value = m_sresSlotPhaseError_preamble.Value;
            m_sresSlotIqOffset_disp.Value = m_sresSlotIqOffset_preamble.Value;
            m_sresSlotFrequencyError_disp.Value = m_sresSlotFrequencyError_preamble.Value;
            m_sresSlotRho_disp.Value = m_sresSlotRho_preamble.Value;
            m_sresSlotPkCDE_disp.Value = m_sresSlotPkCDE_preamble.Value;
            m_sresSlotPkCDECodeIndex_disp.Value = m_sresSlotPkCDECodeIndex_preamble.Value;
            m_sresSlotPkCDECodeLevel_disp.Value = m_sresSlotPkCDECodeLevel_preamble.Value;
            m_sresSlotPkCDECodeAxis_disp.Value = m_sresSlotPkCDECodeAxis_preamble.Value;
            m_sresSlotMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresSlotMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;
            // The active channel count comes from m_sresSlotNumActiveCh_preamble here. Both all1
            // and all2 write Int32.MinValue to the same field.
            m_sresSlotActChNum_disp.Value = m_sresSlotNumActiveCh_preamble.Value;

            // The raw m_TriggerSource.Value is cast to TriggerSource before the comparison. Any
            // source other than Free copies the slot, averaged and peak-hold time offsets. Free
            // sets all three to Double.NegativeInfinity. The same check is repeated in all1 and
            // all2, so a change here must be made in three places.
            if ((TriggerSource)(m_TriggerSource.Value) != TriggerSource.Free)
            {
                m_sresSlotTimeOffset_disp.Value = m_sresSlotTimeOffset_preamble.Value;
                m_sresAvgTimeOffset_disp.Value = m_sresAvgTimeOffset_preamble.Value;
                m_sresPkHoldTimeOffset_disp.Value = m_sresPkHoldTimeOffset_preamble.Value;
            }
            else
            {
                m_sresSlotTimeOffset_disp.Value = Double.NegativeInfinity;
                m_sresAvgTimeOffset_disp.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_disp.Value = Double.NegativeInfinity;
            }
        }


        /// <summary>
        /// Fills the display scalars from the all1 results. It follows the preamble layout, but the
        /// code-domain peak fields and the active channel count are not copied. For example, after
        /// this runs, m_sresAvgPkCDE_disp holds Double.NegativeInfinity and
        /// m_sresAvgPkCDECodeIndex_disp holds Int32.MinValue, whatever the preamble method wrote
        /// before.
        /// </summary>
        private void SetDispSres_all1()
        {
            m_sresAvgEvmRms_disp.Value = m_sresAvgEvmRms_all1.Value;
            m_sresAvgEvmPeak_disp.Value = m_sresAvgEvmPeak_all1.Value;
            m_sresAvgMagError_disp.Value = m_sresAvgMagError_all1.Value;
            m_sresAvgPhaseError_disp.Value = m_sresAvgPhaseError_all1.Value;
            m_sresAvgIqOffset_disp.Value = m_sresAvgIqOffset_all1.Value;
            m_sresAvgFrequencyError_disp.Value = m_sresAvgFrequencyError_all1.Value;
            m_sresAvgRho_disp.Value = m_sresAvgRho_all1.Value;
            // The peak CDE value gets Double.NegativeInfinity, while the code index, level and
            // axis that follow get Int32.MinValue. The same split is applied to the peak-hold and
            // slot groups below.
            m_sresAvgPkCDE_disp.Value = Double.NegativeInfinity;
            m_sresAvgPkCDECodeIndex_disp.Value = Int32.MinValue;
            m_sresAvgPkCDECodeLevel_disp.Value = Int32.MinValue;
            m_sresAvgPkCDECodeAxis_disp.Value = Int32.MinValue;
            m_sresAvgMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;

            m_sresPkHoldEvmRms_disp.Value = m_sresPkHoldEvmRms_all1.Value;
            m_sresPkHoldEvmPeak_disp.Value = m_sresPkHoldEvmPeak_all1.Value;
            m_sresPkHoldMagError_disp.Value = m_sresPkHoldMagError_all1.Value;
            m_sresPkHoldPhaseError_disp.Value = m_sresPkHoldPhaseError_all1.Value;
            m_sresPkHoldIqOffset_disp.Value = m_sresPkHoldIqOffset_all1.Value;
            m_sresPkHoldFrequencyError_disp.Value = m_sresPkHoldFrequencyError_all1.Value;
            m_sresPkHoldRho_disp.Value = m_sresPkHoldRho_all1.Value;
            m_sresPkHoldPkCDE_disp.Value = Double.NegativeInfinity;
            m_sresPkHoldPkCDECodeIndex_disp.Value = Int32.MinValue;
            m_sresPkHoldPkCDECodeLevel_disp.Value = Int32.MinValue;
            m_sresPkHoldPkCDECodeAxis_disp.Value = Int32.MinValue;
            m_sresPkHoldMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;

            // The slot total power uses the overall value. Because all2 uses the same field,
            // switching between all1 and all2 leaves the displayed slot total power unchanged.
            m_sresSlotTotalPower.Value = m_slotTotalPower_Overall;
            m_sresSlotEvmRms_disp.Value = m_sresSlotEvmRms_all1.Value;
            m_sresSlotEvmPeak_disp.Value = m_sresSlotEvmPeak_all1.Value;
            m_sresSlotMagError_disp.Value = m_sresSlotMagError_all1.Value;
            m_sresSlotPhaseError_disp.Value = m_sresSlotPhaseError_all1.Value;
            m_sresSlotIqOffset_disp.Value = m_sresSlotIqOffset_all1.Value;
            m_sresSlotFrequencyError_disp.Value = m_sresSlotFrequencyError_all1.Value;
            m_sresSlotRho_disp.Value = m_sresSlotRho_all1.Value;
            m_sresSlotPkCDE_disp.Value = Double.NegativeInfinity;
            m_sresSlotPkCDECodeIndex_disp.Value = Int32.MinValue;
            m_sresSlotPkCDECodeLevel_disp.Value = Int32.MinValue;
            m_sresSlotPkCDECodeAxis_disp.Value = Int32.MinValue;
            m_sresSlotMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresSlotMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;
            // The active channel count is Int32.MinValue for this set, unlike the preamble set,
            // which copies a measured count.
            m_sresSlotActChNum_disp.Value = Int32.MinValue;

            // Same trigger rule as in the preamble method: Free blanks all three time offsets with
            // Double.NegativeInfinity, and any other source copies the all1 time offsets.
            if ((TriggerSource)(m_TriggerSource.Value) != TriggerSource.Free)
            {
                m_sresSlotTimeOffset_disp.Value = m_sresSlotTimeOffset_all1.Value;
                m_sresAvgTimeOffset_disp.Value = m_sresAvgTimeOffset_all1.Value;
                m_sresPkHoldTimeOffset_disp.Value = m_sresPkHoldTimeOffset_all1.Value;
            }
            else
            {
                m_sresSlotTimeOffset_disp.Value = Double.NegativeInfinity;
                m_sresAvgTimeOffset_disp.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_disp.Value = Double.NegativeInfinity;
            }
        }


        /// <summary>
        /// Fills the display scalars from the all2 results. It matches SetDispSres_all1 field for
        /// field, and only the "_all2" source fields differ. It shares the same fixed values for
        /// code-domain peaks, max channel offsets and active channel count, and the same overall
        /// slot total power.
        /// </summary>
        private void SetDispSres_all2()
        {
            m_sresAvgEvmRms_disp.Value = m_sresAvgEvmRms_all2.Value;
            m_sresAvgEvmPeak_disp.Value = m_sresAvgEvmPeak_all2.Value;
            m_sresAvgMagError_disp.Value = m_sresAvgMagError_all2.Value;
            m_sresAvgPhaseError_disp.Value = m_sresAvgPhaseError_all2.Value;
            m_sresAvgIqOffset_disp.Value = m_sresAvgIqOffset_all2.Value;
            m_sresAvgFrequencyError_disp.Value = m_sresAvgFrequencyError_all2.Value;
            m_sresAvgRho_disp.Value = m_sresAvgRho_all2.Value;
            m_sresAvgPkCDE_disp.Value = Double.NegativeInfinity;
            m_sresAvgPkCDECodeIndex_disp.Value = Int32.MinValue;
            m_sresAvgPkCDECodeLevel_disp.Value = Int32.MinValue;
            m_sresAvgPkCDECodeAxis_disp.Value = Int32.MinValue;
            m_sresAvgMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;

            m_sresPkHoldEvmRms_disp.Value = m_sresPkHoldEvmRms_all2.Value;
            m_sresPkHoldEvmPeak_disp.Value = m_sresPkHoldEvmPeak_all2.Value;
            m_sresPkHoldMagError_disp.Value = m_sresPkHoldMagError_all2.Value;
            m_sresPkHoldPhaseError_disp.Value = m_sresPkHoldPhaseError_all2.Value;
            m_sresPkHoldIqOffset_disp.Value = m_sresPkHoldIqOffset_all2.Value;
            m_sresPkHoldFrequencyError_disp.Value = m_sresPkHoldFrequencyError_all2.Value;
            m_sresPkHoldRho_disp.Value = m_sresPkHoldRho_all2.Value;
            m_sresPkHoldPkCDE_disp.Value = Double.NegativeInfinity;
            m_sresPkHoldPkCDECodeIndex_disp.Value = Int32.MinValue;
            m_sresPkHoldPkCDECodeLevel_disp.Value = Int32.MinValue;
            m_sresPkHoldPkCDECodeAxis_disp.Value = Int32.MinValue;
            m_sresPkHoldMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;

            m_sresSlotTotalPower.Value = m_slotTotalPower_Overall;
            m_sresSlotEvmRms_disp.Value = m_sresSlotEvmRms_all2.Value;
            m_sresSlotEvmPeak_disp.Value = m_sresSlotEvmPeak_all2.Value;
            m_sresSlotMagError_disp.Value = m_sresSlotMagError_all2.Value;
            m_sresSlotPhaseError_disp.Value = m_sresSlotPhaseError_all2.Value;
            m_sresSlotIqOffset_disp.Value = m_sresSlotIqOffset_all2.Value;
            m_sresSlotFrequencyError_disp.Value = m_sresSlotFrequencyError_all2.Value; 
            m_sresSlotRho_disp.Value = m_sresSlotRho_all2.Value;
            m_sresSlotPkCDE_disp.Value = Double.NegativeInfinity;
            m_sresSlotPkCDECodeIndex_disp.Value = Int32.MinValue;
            m_sresSlotPkCDECodeLevel_disp.Value = Int32.MinValue;
            m_sresSlotPkCDECodeAxis_disp.Value = Int32.MinValue;
            m_sresSlotMaxChTimingOffset_disp.Value = Double.NegativeInfinity;
            m_sresSlotMaxChPhaseOffset_disp.Value = Double.NegativeInfinity;
            m_sresSlotActChNum_disp.Value = Int32.MinValue;

            // Any trigger source other than Free copies the all2 time offsets. Free sets them to
            // Double.NegativeInfinity, exactly as the other two scalar methods do.
            if ((TriggerSource)(m_TriggerSource.Value) != TriggerSource.Free)
            {
                m_sresSlotTimeOffset_disp.Value = m_sresSlotTimeOffset_all2.Value;
                m_sresAvgTimeOffset_disp.Value = m_sresAvgTimeOffset_all2.Value;
                m_sresPkHoldTimeOffset_disp.Value = m_sresPkHoldTimeOffset_all2.Value;
            }
            else
            {
                m_sresSlotTimeOffset_disp.Value = Double.NegativeInfinity;
                m_sresAvgTimeOffset_disp.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_disp.Value = Double.NegativeInfinity;
            }
        }


        /// <summary>
        /// Loads the pilot traces into the display buffers. Each of the three buffers is first
        /// resized to its source's length and then filled element by element. For example, a source
        /// of length 16 makes the display buffer length 16, and the loop copies indexes 0 through
        /// 15. Resizing first keeps every index written by the loop within the display buffer.
        /// </summary>
        private void SetDispTrace_pilot()
        {
            m_CdpVDisp.Resize(m_PreparedcdpVPilot.Length);
            for (int i = 0; i < m_PreparedcdpVPilot.Length; i++)
            {
                m_CdpVDisp[i] = m_PreparedcdpVPilot[i];
            }

            // The active-code buffer is sized from its own source, not from the code domain power
            // source, so the two buffers may have different lengths.
            m_CdpActiveDisp.Resize(m_PreparedcdpActivePilot.Length);
            for (int i = 0; i < m_PreparedcdpActivePilot.Length; i++)
            {
                m_CdpActiveDisp[i] = m_PreparedcdpActivePilot[i];
            }

            // The active channel list is copied the same way, and its length is again taken only
            // from m_ActChPilot.
            m_ActChDisp.Resize(m_ActChPilot.Length);
            for (int i = 0; i < (m_ActChPilot.Length); i++)
            {
                m_ActChDisp[i] = m_ActChPilot[i];
            }

            // The EVM, magnitude error and phase error traces are not copied element by element.
            // Each is replaced with a new list value built by ListValueUtil.GetSAListValue from
            // the pilot arrays.
            m_vresEvm_disp.Value = ListValueUtil.GetSAListValue(m_EvmPilot);
            m_vresMagErr_disp.Value = ListValueUtil.GetSAListValue(m_MagErrPilot);
            m_vresPhaseErr_disp.Value = ListValueUtil.GetSAListValue(m_PhaseErrPilot);

            // Only the Off value of chip descrambling selects m_MeasDscrmblIqPilot. Any other
            // value takes the else branch and uses m_MeasIqPilot.
            if (m_ChipDescrambling.Value == OnOffValue.Off)
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasDscrmblIqPilot);
            else
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasIqPilot);
        }


        /// <summary>
        /// Loads the MAC traces into the same display buffers that the pilot and data methods use.
        /// It follows the same resize-then-copy order for the code domain power, active code and
        /// active channel buffers.
        /// </summary>
        private void SetDispTrace_MAC()
        {

            m_CdpVDisp.Resize(m_PreparedcdpVMac.Length);
            for (int i = 0; i < m_PreparedcdpVMac.Length; i++)
            {
                m_CdpVDisp[i] = m_PreparedcdpVMac[i];
            }

            m_CdpActiveDisp.Resize(m_PreparedcdpActiveMac.Length);
            for (int i = 0; i < m_PreparedcdpActiveMac.Length; i++)
            {
                m_CdpActiveDisp[i] = m_PreparedcdpActiveMac[i];
            }

            m_ActChDisp.Resize(m_ActChMac.Length);
            for (int i = 0; i < (m_ActChMac.Length); i++)
            {
                m_ActChDisp[i] = m_ActChMac[i];
            }

            // The vector traces for the MAC set replace the display values wholesale through
            // ListValueUtil.GetSAListValue, as in the pilot method.
            m_vresEvm_disp.Value = ListValueUtil.GetSAListValue(m_EvmMac);
            m_vresMagErr_disp.Value = ListValueUtil.GetSAListValue(m_MagErrMac);
            m_vresPhaseErr_disp.Value = ListValueUtil.GetSAListValue(m_PhaseErrMac);

            // The IQ trace choice follows the same rule: Off selects the m_MeasDscrmblIqMac array,
            // and anything else selects m_MeasIqMac.
            if (m_ChipDescrambling.Value == OnOffValue.Off)
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasDscrmblIqMac);
            else
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasIqMac);
        }


        /// <summary>
        /// Loads the data-channel traces into the shared display buffers. After this call, the
        /// display traces reflect the data set until another trace method overwrites them.
        /// </summary>
        private void SetDispTrace_data()
        {
            m_CdpVDisp.Resize(m_PreparedcdpVData.Length);
            for (int i = 0; i < m_PreparedcdpVData.Length; i++)
            {
                m_CdpVDisp[i] = m_PreparedcdpVData[i];
            }

            m_CdpActiveDisp.Resize(m_PreparedcdpActiveData.Length);
            for (int i = 0; i < m_PreparedcdpActiveData.Length; i++)
            {
                m_CdpActiveDisp[i] = m_PreparedcdpActiveData[i];
            }

            // The active channel buffer takes its length from m_ActChData, independent of the two
            // code domain buffers above.
            m_ActChDisp.Resize(m_ActChData.Length);
            for (int i = 0; i < (m_ActChData.Length); i++)
            {
                m_ActChDisp[i] = m_ActChData[i];
            }

            // The EVM, magnitude error and phase error display values are rebuilt from the data
            // arrays rather than copied element by element.
            m_vresEvm_disp.Value = ListValueUtil.GetSAListValue(m_EvmData);
            m_vresMagErr_disp.Value = ListValueUtil.GetSAListValue(m_MagErrData);
            m_vresPhaseErr_disp.Value = ListValueUtil.GetSAListValue(m_PhaseErrData);

            // Only chip descrambling Off selects m_MeasDscrmblIqData for the IQ display. Every
            // other value selects m_MeasIqData.
            if (m_ChipDescrambling.Value == OnOffValue.Off)
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasDscrmblIqData);
            else
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasIqData);
        }
	}
}
