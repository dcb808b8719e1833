/*
 * Builds a string-keyed table that pairs each trace name with a TraceOperation holding its setup
 * and update callbacks and, for most entries, a default Y-axis format. Every callback is a method
 * group on _traceDataHelper, so the pool routes names to helper methods and holds no trace data
 * itself. Entries fall into three groups by which delegate pair they fill: Setup/Update,
 * SetupNonBebop/UpdateNonBebop with IsNonBebopParameterNeeded set, and SetupCrossCC/UpdateCrossCC.
 * Several "Demod" names are stored as the very same object as their "Layer" counterpart, so either
 * name resolves to one shared operation.
 */
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using System.Collections;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement,
												   ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter,
												   ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        #region TraceOperation pool construction
		/// <summary>
		/// Replaces the whole pool on each call rather than adding to it. Each method group becomes
		/// a delegate bound to the current _traceDataHelper instance. That field must therefore be
		/// set before this runs, because a null receiver makes delegate creation throw
		/// NullReferenceException. If the helper is replaced later, the pool keeps calling the old
		/// one until this method runs again.
		/// </summary>
		protected override void ConstructTraceOperationPool()
		{
		    // Hashtable indexer assignment adds or overwrites, so a repeated key below would
		    // silently replace the earlier entry instead of throwing. With the default comparer,
		    // lookups are case-sensitive exact string matches. A name not registered here reads
		    // back as null.
		    TraceOperationPool = new Hashtable();

		    // This placeholder entry has only the plain Setup/Update pair and no
		    // DefaultYCoordinate, so its axis format is whatever TraceOperation leaves as its
		    // default.
		    TraceOperationPool["No Data"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupNoDataTrace,
		        Update = _traceDataHelper.UpdateNoDataTrace
		    };

		    // Error summary uses the Const format, while the frame summary below uses LogMag. Each
		    // key's text, including the trailing "1", must match the looked-up name exactly.
		    TraceOperationPool["Demod Error Summary1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupErrorSummaryTrace,
		        Update = _traceDataHelper.UpdateErrorSummaryTrace,
		        DefaultYCoordinate = YCoordinateType.Const
		    };
		    TraceOperationPool["Demod Frame Summary1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupFrameSummaryTrace,
		        Update = _traceDataHelper.UpdateFrameSummaryTrace,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

            // The Layer and Demod measured IQ traces share one Setup method with the reference,
            // frequency and derotated IQ variants further down. Only the Update delegate tells
            // them apart.
            TraceOperationPool["Layer IQ Meas1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupIqMeasTrace,
                Update = _traceDataHelper.UpdateIqMeasTrace,
                DefaultYCoordinate = YCoordinateType.Const
            };
            // Aliases the Demod name to the same TraceOperation instance rather than a copy, so a
            // later change to a property made through either key is seen under both names. The
            // same pattern repeats for the other Layer/Demod pairs below.
            TraceOperationPool["Demod IQ Meas1"] = TraceOperationPool["Layer IQ Meas1"];

		    // Derotated variants get their own object because they reuse SetupIqMeasTrace but need
		    // a different Update, so they cannot alias a Layer entry.
		    TraceOperationPool["Demod Derotated IQ Meas1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupIqMeasTrace,
		        Update = _traceDataHelper.UpdateDerotatedIqMeasTrace,
		        DefaultYCoordinate = YCoordinateType.Const
		    };

            // Allocation traces use the Real format, unlike the Const format of the neighbouring
            // IQ entries.
            TraceOperationPool["Layer Detected Allocations Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupAllocationTrace,
                Update = _traceDataHelper.UpdateAllocationTrace,
                DefaultYCoordinate = YCoordinateType.Real
            };
		    TraceOperationPool["Demod Detected Allocations Time1"] = TraceOperationPool["Layer Detected Allocations Time1"];

            TraceOperationPool["Layer IQ Ref1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupIqMeasTrace,
                Update = _traceDataHelper.UpdateIqRefTrace,
                DefaultYCoordinate = YCoordinateType.Const
            };
            TraceOperationPool["Demod IQ Ref1"] = TraceOperationPool["Layer IQ Ref1"];

		    TraceOperationPool["Demod Derotated IQ Ref1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupIqMeasTrace,
		        Update = _traceDataHelper.UpdateDerotatedIqRefTrace,
		        DefaultYCoordinate = YCoordinateType.Const
		    };

            // The error vector spectrum and time traces, plain and RMS, all use LinMag. Each Demod
            // name among them is an alias of the matching Layer object.
            TraceOperationPool["Layer Error Vector Spectrum1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupErrorVectorSpectrumTrace,
                Update = _traceDataHelper.UpdateErrorVectorSpectrumTrace,
                DefaultYCoordinate = YCoordinateType.LinMag
            };
            TraceOperationPool["Demod Error Vector Spectrum1"] = TraceOperationPool["Layer Error Vector Spectrum1"];
      
            TraceOperationPool["Layer RMS Error Vector Spectrum1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupErrorVectorSpectrumRmsTrace,
                Update = _traceDataHelper.UpdateErrorVectorSpectrumRmsTrace,
                DefaultYCoordinate = YCoordinateType.LinMag
            };
            TraceOperationPool["Demod RMS Error Vector Spectrum1"] = TraceOperationPool["Layer RMS Error Vector Spectrum1"];

            TraceOperationPool["Layer Error Vector Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupErrorVectorTimeTrace,
                Update = _traceDataHelper.UpdateErrorVectorTimeTrace,
                DefaultYCoordinate = YCoordinateType.LinMag
            };
            TraceOperationPool["Demod Error Vector Time1"] = TraceOperationPool["Layer Error Vector Time1"];

            TraceOperationPool["Layer RMS Error Vector Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupErrorVectorTimeRmsTrace,
                Update = _traceDataHelper.UpdateErrorVectorTimeRmsTrace,
                DefaultYCoordinate = YCoordinateType.LinMag
            };
            TraceOperationPool["Demod RMS Error Vector Time1"] = TraceOperationPool["Layer RMS Error Vector Time1"];

            // The IQ time traces (measured, reference and derotated) share SetupIqMeasTimeTrace
            // and LogMag, differing only in the Update delegate.
            TraceOperationPool["Layer IQ Meas Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupIqMeasTimeTrace,
                Update = _traceDataHelper.UpdateIqMeasTimeTrace,
                DefaultYCoordinate = YCoordinateType.LogMag
            };
		    TraceOperationPool["Demod IQ Meas Time1"] = TraceOperationPool["Layer IQ Meas Time1"];

		    TraceOperationPool["Demod Derotated IQ Meas Time1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupIqMeasTimeTrace,
		        Update = _traceDataHelper.UpdateDerotatedIqMeasTimeTrace,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

            TraceOperationPool["Layer IQ Ref Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupIqMeasTimeTrace,
                Update = _traceDataHelper.UpdateIqRefTimeTrace,
                DefaultYCoordinate = YCoordinateType.LogMag
            };
            TraceOperationPool["Demod IQ Ref Time1"] = TraceOperationPool["Layer IQ Ref Time1"];

		    TraceOperationPool["Demod Derotated IQ Ref Time1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupIqMeasTimeTrace,
		        Update = _traceDataHelper.UpdateDerotatedIqRefTimeTrace,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };      

            // The frequency IQ traces go back to SetupIqMeasTrace and the Const format, so they
            // set up like the non-time IQ traces above while updating from their own methods.
            TraceOperationPool["Layer IQ Freq Meas1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupIqMeasTrace,
                Update = _traceDataHelper.UpdateIqFreqMeasTrace,
                DefaultYCoordinate = YCoordinateType.Const
            };
            TraceOperationPool["Demod IQ Freq Meas1"] = TraceOperationPool["Layer IQ Freq Meas1"];

            TraceOperationPool["Layer IQ Freq Ref1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupIqMeasTrace,
                Update = _traceDataHelper.UpdateIqFreqRefTrace,
                DefaultYCoordinate = YCoordinateType.Const
            };
            TraceOperationPool["Demod IQ Freq Ref1"] = TraceOperationPool["Layer IQ Freq Ref1"];

		    // Table-style entries such as this one leave DefaultYCoordinate unset and fill only
		    // the plain Setup/Update pair.
		    TraceOperationPool["MIMO Info Table1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupMimoInfoTable,
		        Update = _traceDataHelper.UpdateMimoInfoTable
		    };

		    TraceOperationPool["MIMO Eq Chan Freq Resp1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupMimoEqChFreqResp,
		        Update = _traceDataHelper.UpdateMimoEqChFreqResp,
                DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["MIMO Eq Chan Freq Resp Diff1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupMimoEqChFreqRespDiff,
		        Update = _traceDataHelper.UpdateMimoEqChFreqRespDiff,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["MIMO Eq Impulse Response1"] = new TraceOperation
		    {
                Setup = _traceDataHelper.SetupMimoEqImplsResp,
		        Update = _traceDataHelper.UpdateMimoEqImplsResp,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    // The MIMO common tracking error entry uses WrapPhase, whereas "Demod Common Tracking
		    // Error1" further down uses LogMag, so the two names default to different axis
		    // formats.
		    TraceOperationPool["MIMO Common Tracking Error1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupMimoCTE,
		        Update = _traceDataHelper.UpdateMimoCTE,
		        DefaultYCoordinate = YCoordinateType.WrapPhase
		    };

		    // Each Demod equalizer variant here (plain, Inst, Diff, Inst Diff, impulse response
		    // and per-slot) is its own object with its own helper pair, and none of them aliases
		    // another key.
		    TraceOperationPool["Demod Eq Chan Freq Resp1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupEqChanFreqResp,
		        Update = _traceDataHelper.UpdateEqChanFreqResp,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod Inst Eq Chan Freq Resp1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupInstEqChanFreqResp,
		        Update = _traceDataHelper.UpdateInstEqChanFreqResp,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod Eq Chan Freq Resp Diff1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupEqChanFreqRespDiff,
		        Update = _traceDataHelper.UpdateEqChanFreqRespDiff,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod Inst Eq Chan Freq Resp Diff1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupInstEqChanFreqRespDiff,
		        Update = _traceDataHelper.UpdateInstEqChanFreqRespDiff,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod Eq Impulse Response1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupEqImpulseResponse,
		        Update = _traceDataHelper.UpdateEqImpulseResponse,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod Per Slot Eq Chan Freq Resp1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupPerSlotEqChanFreqResp,
		        Update = _traceDataHelper.UpdatePerSlotEqChanFreqResp,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod Common Tracking Error1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupCTE,
		        Update = _traceDataHelper.UpdateCTE,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    // Frequency error per slot defaults to Real, while the IQ offset per slot entry after
		    // it defaults to LogMag.
		    TraceOperationPool["Demod Freq Err Per Slot1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupFreqErrorPerSlot,
		        Update = _traceDataHelper.UpdateFreqErrorPerSlot,
		        DefaultYCoordinate = YCoordinateType.Real
		    };

		    TraceOperationPool["Demod IQ Offset Per Slot1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupIqOffsetPerSlot,
		        Update = _traceDataHelper.UpdateIqOffsetPerSlot,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

		    TraceOperationPool["Demod In-band Emissions1"] = new TraceOperation
		    {
		        Setup = _traceDataHelper.SetupInBandEmissions,
		        Update = _traceDataHelper.UpdateInBandEmissions,
		        DefaultYCoordinate = YCoordinateType.LogMag
		    };

            // Unlike the earlier Layer/Demod pairs, the RB entries are separate objects. The Layer
            // name is wired to the DL-prefixed helper methods and the Demod name to the
            // UL-prefixed ones, so the two names can show different data, and changing one does
            // not affect the other.
            TraceOperationPool["Layer RB Error Mag Spectrum1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDLRbErrorMagSpectrum1,
                Update = _traceDataHelper.UpdateDLRbErrorMagSpectrum1,
                DefaultYCoordinate = YCoordinateType.LinMag
            };
            TraceOperationPool["Demod RB Error Mag Spectrum1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupULRbErrorMagSpectrum1,
                Update = _traceDataHelper.UpdateULRbErrorMagSpectrum1,
                DefaultYCoordinate = YCoordinateType.LinMag
            };

            TraceOperationPool["Layer RB Error Mag Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDLRbErrorMagTime1,
                Update = _traceDataHelper.UpdateDLRbErrorMagTime1,
                DefaultYCoordinate = YCoordinateType.LinMag
            };
            TraceOperationPool["Demod RB Error Mag Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupULRbErrorMagTime1,
                Update = _traceDataHelper.UpdateULRbErrorMagTime1,
                DefaultYCoordinate = YCoordinateType.LinMag
            };

            TraceOperationPool["Layer RB Power Spectrum1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDLRbPowerSpectrum1,
                Update = _traceDataHelper.UpdateDLRbPowerSpectrum1,
                DefaultYCoordinate = YCoordinateType.LogMag
            };
            TraceOperationPool["Demod RB Power Spectrum1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupULRbPowerSpectrum1,
                Update = _traceDataHelper.UpdateULRbPowerSpectrum1,
                DefaultYCoordinate = YCoordinateType.LogMag
            };

            TraceOperationPool["Layer RB Power Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDLRbPowerTime1,
                Update = _traceDataHelper.UpdateDLRbPowerTime1,
                DefaultYCoordinate = YCoordinateType.LogMag
            };
            TraceOperationPool["Demod RB Power Time1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupULRbPowerTime1,
                Update = _traceDataHelper.UpdateULRbPowerTime1,
                DefaultYCoordinate = YCoordinateType.LogMag
            };

            // Decode info is split into DL and UL names, each a separate object with no
            // DefaultYCoordinate.
            TraceOperationPool["Demod DL Decode Info1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDownlinkDecodeInfo,
                Update = _traceDataHelper.UpdateDownlinkDecodeInfo
            };

            TraceOperationPool["Demod UL Decode Info1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupUplinkDecodeInfo,
                Update = _traceDataHelper.UpdateUplinkDecodeInfo
            };

            TraceOperationPool["Layer UE-specific RS Weights1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupUERSWeights,
                Update = _traceDataHelper.UpdateUERSWeights
            };

            // The decoded symbol table and its CW0 variant use identical Setup/Update methods but
            // are two distinct objects, so settings on one do not carry over to the other. The
            // same holds for the Layer and Demod symbol tables below.
            TraceOperationPool["Demod Decoded Symbol Table1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDecodedSyms,
                Update = _traceDataHelper.UpdateDecodedSyms
            };

            TraceOperationPool["Demod CW0 Decoded Symbol Table1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupDecodedSyms,
                Update = _traceDataHelper.UpdateDecodedSyms
            };

            TraceOperationPool["Layer Symbol Table1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupSyms,
                Update = _traceDataHelper.UpdateSyms
            };
            TraceOperationPool["Demod Symbol Table1"] = new TraceOperation
            {
                Setup = _traceDataHelper.SetupSyms,
                Update = _traceDataHelper.UpdateSyms
            };

            // These entries fill only SetupNonBebop and UpdateNonBebop, leaving the plain Setup
            // and Update unassigned, and set IsNonBebopParameterNeeded to true. The flag is what
            // marks an entry as carrying the NonBebop pair instead of the plain one. Code that
            // picks the delegate pair by that flag needs it to stay in step with which slots are
            // filled.
            TraceOperationPool["Spectrum1"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupPreDemodSpectrum,
                UpdateNonBebop = _traceDataHelper.UpdatePreDemodSpectrum,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };
            TraceOperationPool["Inst Spectrum1"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupPreDemodSpectrumInst,
                UpdateNonBebop = _traceDataHelper.UpdatePreDemodSpectrumInst,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };
            TraceOperationPool["Search Time1"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupPreDemodSearchTime,
                UpdateNonBebop = _traceDataHelper.UpdatePreDemodSearchTime,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };
            TraceOperationPool["Time1"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupPreDemodTime,
                UpdateNonBebop = _traceDataHelper.UpdatePreDemodTime,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };
            TraceOperationPool["Raw Main Time1"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupPreDemodRawMainTime,
                UpdateNonBebop = _traceDataHelper.UpdatePreDemodRawMainTime,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };


            // The ACP and OBW keys end in "Summary Trc" instead of the trailing "1" used
            // elsewhere, so their exact spelling matters for lookup. Their setup methods are
            // summary-specific, but their update methods are the general ACP and OBW ones.
            TraceOperationPool["Acp Summary Trc"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupAcpSummaryTrace,
                UpdateNonBebop = _traceDataHelper.UpdateAcpTrace,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };
            TraceOperationPool["Obw Summary Trc"] = new TraceOperation
            {
                SetupNonBebop = _traceDataHelper.SetupObwSummaryTrace,
                UpdateNonBebop = _traceDataHelper.UpdateObwTrace,
                DefaultYCoordinate = YCoordinateType.LogMag,
                IsNonBebopParameterNeeded = true
            };

            // Cross-CC entries use a third delegate pair, SetupCrossCC/UpdateCrossCC, and do not
            // set IsNonBebopParameterNeeded, so only the CrossCC slots carry callbacks.
            TraceOperationPool["Cross-CC Summary1"] = new TraceOperation
            {
                SetupCrossCC = _traceDataHelper.SetupCrossCCSummary,
                UpdateCrossCC = _traceDataHelper.UpdateCrossCCSummary,
                DefaultYCoordinate = YCoordinateType.LogMag
            };
            // This entry is separate from "Demod In-band Emissions1" above and has its own
            // cross-CC helper pair. Both use LogMag.
            TraceOperationPool["Cross-CC In-band Emissions1"] = new TraceOperation
            {
                SetupCrossCC = _traceDataHelper.SetupCrossCCInbandEmissions,
                UpdateCrossCC = _traceDataHelper.UpdateCrossCCInbandEmissions,
                DefaultYCoordinate = YCoordinateType.LogMag
            };
		}
        #endregion
    }
}
