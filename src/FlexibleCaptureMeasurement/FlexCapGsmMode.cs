/*
 * Builds the GSM/EDGE set of flexible-capture measurements on a leased sequencer interface. It
 * then copies user settings from the data dictionary into that interface and into the two loopback
 * BER measurements. AddLeasedMeasurements wraps six sub-interfaces of the GsmEdgeInterface in
 * measurement objects and registers each with AddMeas. SetupSequenceSpecificParameters reads
 * settings by key and writes them into the PVT, ORFS, PFER and both loopback BER sequencers. It
 * fetches the BER measurements back with GetMeas to set their reference bit patterns, so setup
 * depends on AddLeasedMeasurements having run first.
 */
using System;
using System.Collections.Generic;

// platform includes
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.UtilsCommon;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    // This class is too small and trivial. We need to have a mode class so sequence can be properly initialized for each mode.
    // Since both FlexCapCommon and mode classes need to deal with mode, individual mode classes have to be seperate classes to avoid recursive problem
    internal class FlexCapGsmMode : FlexCapLeasedModeBase
    {
        /// <summary>
        /// Passes the mode name "GSM", the interface and the platform database to the base; the
        /// EDGE EVM and EDGE loopback BER measurements below are the ones that receive
        /// m_platformDB.
        /// </summary>
        public FlexCapGsmMode(GsmEdgeInterface gsmInterface, System.Collections.Hashtable platformDB)
            :base("GSM", gsmInterface, platformDB)
        {

        }
        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            // The caller must pass a GsmEdgeInterface; for any other type `as` gives null and the
            // first sub-interface access throws NullReferenceException.
            GsmEdgeInterface gsmEdgeSequencer = modeInterface as GsmEdgeInterface;

            AddMeas(new FlexCapEdgeEvmMeasurement(gsmEdgeSequencer.EdgeEvm, m_platformDB)); //This measurement has its own Trace waveform calculations
            // PVT, ORFS and PFER take only their sequencer sub-interface; their settings are
            // written into those sub-interfaces later, in SetupSequenceSpecificParameters.
            AddMeas(new FlexCapEdgePvTMeasurement(gsmEdgeSequencer.Pvt));
            AddMeas(new FlexCapEdgeOrfsMeasurement(gsmEdgeSequencer.Orfs));
            AddMeas(new FlexCapPferMeasurement(gsmEdgeSequencer.Pfer));
            //LBER Measurement
            AddMeas(new FlexCapGsmLBerMeasurement(gsmEdgeSequencer.LBER));
            // Setup looks the GSM and EDGE loopback BER measurements up as "LBER" and "ELBER" and
            // casts them to these two types, so those lookups depend on both being added here.
            AddMeas(new FlexCapEdgeLBerMeasurement(gsmEdgeSequencer.EdgeLBER, m_platformDB));
        }

        /// <summary>
        /// Each setting is read with DataDictionary.SafeGet and cast to IParameter&lt;T&gt; to
        /// reach its Value, then written to a sub-interface of m_MacInterface or to a measurement
        /// object.
        /// </summary>
        protected override void SetupSequenceSpecificParameters()
        {
            GsmEdgeInterface gsmEdgeSequencer = m_MacInterface as GsmEdgeInterface;
            GsmEdgePvtInterface gsmEdgePvtSequencer = gsmEdgeSequencer.Pvt;
            GsmEdgeOrfsInterface gsmEdgeOrfsSequencer = gsmEdgeSequencer.Orfs;
            GsmPferInterface gsmPferSequencer = gsmEdgeSequencer.Pfer;
            GsmLoopbackBerInterface gsmLbSequencer = gsmEdgeSequencer.LBER;
            // Local aliases for the sub-interfaces: the GSM loopback sequencer and the EDGE
            // loopback sequencer are configured separately below.
            EdgeLoopbackBerInterface edgeLbSequencer = gsmEdgeSequencer.EdgeLBER;

            //LBER 
            SAListParameterArray<bool> refBits = DataDictionary.SafeGet<SAListParameterArray<bool>>("Gsm LBER Pattern Bits");
            // Both pattern arrays are fetched here even though they are only indexed inside the
            // blocks whose per-pattern update flag is set.
            SAListParameterArray<bool> EdgeRefBits = DataDictionary.SafeGet<SAListParameterArray<bool>>("Edge LBER Pattern Bits");
            ITimeParameterArray gsmPvt = DataDictionary.SafeGet<ITimeParameterArray>("Gsm PVT Time Offsets");
            // SetParameterArrayToMac receives the dictionary array together with the sequencer's
            // current offsets, and its result replaces the sequencer's offsets.
            gsmEdgePvtSequencer.GsmPvtTimeOffsets = FlexCapCommonFunctions.SetParameterArrayToMac<double>(gsmPvt, gsmEdgePvtSequencer.GsmPvtTimeOffsets);
            gsmEdgePvtSequencer.GsmPvtDecimateState = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm PVT Decimate State")).Value;
            gsmEdgePvtSequencer.GsmPvtTOffsetsRefilter = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm PVT Time Offsets Refilter Non Decimated Samples")).Value;
            gsmEdgePvtSequencer.GsmPvtHighSampleRate = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm PVT High Sample Rate")).Value;

            gsmEdgeOrfsSequencer.GsmOrfsSwRMSAvg = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm ORFS Switching RMS Average")).Value;
            // The enum parameter's Value is reached through IDataObject and cast directly to
            // ModAverage, so the parameter's values and ModAverage must share the same numeric
            // values.
            gsmEdgeOrfsSequencer.GsmOrfsModAvgAmgBursts = (BriroDor.MAC.Orfs.ModAverage) ((IDataObject) DataDictionary.SafeGet<IEnumParameter>("Gsm ORFS Modulation Average Among Bursts")).Value;
            gsmEdgeOrfsSequencer.GsmOrfsFastAlgorithm = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm ORFS Fast Algorithm")).Value;

            gsmPferSequencer.GsmPferDecimateState = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm PFER Decimate State")).Value;

            // The "LBer Show Matched Pattern ID" key has no GSM or EDGE prefix; the same value is
            // also written to the EDGE loopback sequencer further down.
            gsmLbSequencer.ShowMatchedPatternID = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LBer Show Matched Pattern ID")).Value;
            gsmLbSequencer.ShowDiscardBits = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Show Discard Bits")).Value;
            gsmLbSequencer.DiscardThreshold = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("Gsm Lber Discard Threshold")).Value;

            // When the master update flag is off, all four GSM patterns are reset to the built-in
            // defaults. The per-pattern flags below are still checked afterwards, so any flag that
            // is set overrides its default slot.
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern Bits Flag")).Value == false)
            {
                FlexCapGsmLBerMeasurement Meas = GetMeas("LBER") as FlexCapGsmLBerMeasurement;
                Meas.BitPattern[0] = FlexCapConstants.DEFAULT_GSM_LBER_PATTERN_I;
                Meas.BitPattern[1] = FlexCapConstants.DEFAULT_GSM_LBER_PATTERN_II;
                Meas.BitPattern[2] = FlexCapConstants.DEFAULT_GSM_LBER_PATTERN_III;
                Meas.BitPattern[3] = FlexCapConstants.DEFAULT_GSM_LBER_PATTERN_IV;
            }
            
            // Each of the four GSM blocks copies one refBits entry into a 116-slot buffer and
            // keeps the first 114 values. For pattern I, entry 0 fills slots 0 to 115, and slots
            // 114 and 115 are dropped. Any slot the list does not fill keeps the default false.
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern I  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[114];
                // A fresh pair of arrays is made in every block, so each BitPattern slot gets its
                // own array rather than sharing one buffer.
                bool[] refBitsArray = new bool[116];
                ((ListValue)refBits[0].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 1
                FlexCapGsmLBerMeasurement Meas = GetMeas("LBER") as FlexCapGsmLBerMeasurement;
                // Only slot 0 is replaced; the other slots keep whatever the default block or an
                // earlier block assigned.
                Meas.BitPattern[0] = GsmBits;
            }
            // Same copy for pattern II: refBits[1] is trimmed from 116 to 114 values and stored in
            // BitPattern[1].
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern II  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[114];
                bool[] refBitsArray = new bool[116];
                ((ListValue)refBits[1].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 2
                FlexCapGsmLBerMeasurement Meas = GetMeas("LBER") as FlexCapGsmLBerMeasurement;
                Meas.BitPattern[1] = GsmBits;
            }
            // Same copy for pattern III: refBits[2] goes to BitPattern[2].
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern III  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[114];
                bool[] refBitsArray = new bool[116];
                ((ListValue)refBits[2].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 3
                FlexCapGsmLBerMeasurement Meas = GetMeas("LBER") as FlexCapGsmLBerMeasurement;
                Meas.BitPattern[2] = GsmBits;
            }
            // Same copy for pattern IV: refBits[3] goes to BitPattern[3].
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Gsm LBer Update Pattern IV  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[114];
                bool[] refBitsArray = new bool[116];
                ((ListValue)refBits[3].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 4
                FlexCapGsmLBerMeasurement Meas = GetMeas("LBER") as FlexCapGsmLBerMeasurement;
                Meas.BitPattern[3] = GsmBits;
            }


            // The EDGE loopback settings mirror the GSM ones; only the discard-bits and threshold
            // keys are EDGE-specific.
            edgeLbSequencer.ShowMatchedPatternID = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("LBer Show Matched Pattern ID")).Value;
            edgeLbSequencer.ShowDiscardBits = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Show Discard Bits")).Value;
            edgeLbSequencer.DiscardThreshold = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("Edge Lber Discard Threshold")).Value;

            // Same default-then-override order as the GSM patterns, using the EDGE default
            // constants and the "ELBER" measurement.
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern Bits Flag")).Value == false)
            {
                FlexCapEdgeLBerMeasurement Meas = GetMeas("ELBER") as FlexCapEdgeLBerMeasurement;
                Meas.BitPattern[0] = FlexCapConstants.DEFAULT_EDGE_LBER_PATTERN_I;
                Meas.BitPattern[1] = FlexCapConstants.DEFAULT_EDGE_LBER_PATTERN_II;
                Meas.BitPattern[2] = FlexCapConstants.DEFAULT_EDGE_LBER_PATTERN_III;
                Meas.BitPattern[3] = FlexCapConstants.DEFAULT_EDGE_LBER_PATTERN_IV;
            }

            // EDGE patterns are longer. EdgeRefBits[0] fills a 308-slot buffer, and its first 306
            // values become BitPattern[0], dropping slots 306 and 307.
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern I  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[306];
                bool[] refBitsArray = new bool[308];
                ((ListValue)EdgeRefBits[0].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 1
                FlexCapEdgeLBerMeasurement Meas = GetMeas("ELBER") as FlexCapEdgeLBerMeasurement;
                Meas.BitPattern[0] = GsmBits;
            }
            // Pattern II of EDGE: EdgeRefBits[1] is trimmed from 308 to 306 values into
            // BitPattern[1].
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern II  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[306];
                bool[] refBitsArray = new bool[308];
                ((ListValue)EdgeRefBits[1].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 2
                FlexCapEdgeLBerMeasurement Meas = GetMeas("ELBER") as FlexCapEdgeLBerMeasurement;
                Meas.BitPattern[1] = GsmBits;
            }
            // Pattern III of EDGE: EdgeRefBits[2] goes to BitPattern[2].
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern III  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[306];
                bool[] refBitsArray = new bool[308];
                ((ListValue)EdgeRefBits[2].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 3
                FlexCapEdgeLBerMeasurement Meas = GetMeas("ELBER") as FlexCapEdgeLBerMeasurement;
                Meas.BitPattern[2] = GsmBits;
            }
            // Pattern IV of EDGE: EdgeRefBits[3] goes to BitPattern[3].
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Edge LBer Update Pattern IV  Flag")).Value)
            {
                // Get Bits
                bool[] GsmBits = new bool[306];
                bool[] refBitsArray = new bool[308];
                ((ListValue)EdgeRefBits[3].Value).CopyTo(refBitsArray, 0);
                for (int i = 0; i < GsmBits.Length; i++)
                {
                    GsmBits[i] = refBitsArray[i];  // strip off padding
                }

                //Set pattern 4
                FlexCapEdgeLBerMeasurement Meas = GetMeas("ELBER") as FlexCapEdgeLBerMeasurement;
                Meas.BitPattern[3] = GsmBits;
            }
        }
    }
}
