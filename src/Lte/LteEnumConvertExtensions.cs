/*
 * Maps enum values from the VSA-facing types to the integer or float codes that the Bebop side
 * expects. Most overloads simply cast the enum to Int32, so the result is whatever number the
 * member is declared with. The rest switch on named members and return explicit codes that start
 * at 1 (or at 0 for LteOsIndexType). In every switch, an unlisted value falls back to the same
 * code as the first listed member. The methods are pure and share no state, so they can be called
 * in any order.
 */
using System;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Define extension methods to convert certain VSA enums to their
    /// corresponding Bebop enum values.
    /// </summary>
    public static class LteEnumConvertExtensions
    {
        public static Int32 BebopCast(this NBIoTRUTonesType input)
        {
            // A cast of an enum to Int32 never throws. A value outside the declared members passes
            // through unchanged, so renumbering NBIoTRUTonesType's members changes the code
            // produced; the same holds for every other direct-cast overload here.
            return (Int32)input;
        }
        public static Int32 BebopCast(this LteNumTxAntenna input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this ModeOfOperationsType input)
        {
            return (Int32) input;
        }
        public static Int32 BebopCast(this NBIoTSubCarrierSpacingMode input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTDLChannelType input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTPuschModType input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTPuschRUCount input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTUlRepetition input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTNumTxAntenna input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTAntennaPort input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTSyncSigAntennaPort input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTControlRegionSize input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTPrachSubCarrierOffset input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTPrachNumSubcarriers input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTPrachPreambleFormat input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this NBIoTSyncType input)
        {
            return (Int32)input;
        }

        /// <summary>
        /// Returns float even though all the codes are whole numbers. QPSK, QAM16 and QAM64 map to
        /// 1, 2 and 3, but QAM256 maps to 20 rather than 4, so the codes are not contiguous.
        /// </summary>
        public static float BebopCast(this LteModFmt input)
        {
            switch (input)
            {
                case LteModFmt.QPSK:
                    return 1f;

                case LteModFmt.QAM16:
                    return 2f;

                case LteModFmt.QAM64:
                    return 3f;

                case LteModFmt.QAM256:
                    return 20f;

                // Any other value, including an integer cast to LteModFmt with no named member,
                // falls back to 1f, the same code as QPSK.
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// The eleven listed members map to 1 through 11 in the order of the case labels, not by
        /// grouping: the Short variants come after Type2b. For example, Type1aShort gives 8f and
        /// Type3Short gives 11f.
        /// </summary>
        public static float BebopCast(this LteAFormatType input)
        {
            switch (input)
            {
                case LteAFormatType.Type1:
                    return 1f;

                case LteAFormatType.Type1a:
                    return 2f;

                case LteAFormatType.Type1b:
                    return 3f;

                case LteAFormatType.Type2:
                    return 4f;

                case LteAFormatType.Type2a:
                    return 5f;

                case LteAFormatType.Type2b:
                    return 6f;

                case LteAFormatType.Type1Short:
                    return 7f;

                case LteAFormatType.Type1aShort:
                    return 8f;

                case LteAFormatType.Type1bShort:
                    return 9f;

                case LteAFormatType.Type3:
                    return 10f;

                case LteAFormatType.Type3Short:
                    return 11f;

                // An unlisted value gives 1f, so it cannot be told apart from Type1 by the result.
                default:
                    return 1f;
            }
        }

        public static float BebopCast(this LteOsIndexType input)
        {
            // Unlike the other switches, this one is zero-based: Index0, Index1 and Index2 give
            // 0f, 1f and 2f.
            switch (input)
            {
                case LteOsIndexType.Index0:
                    return 0f;

                case LteOsIndexType.Index1:
                    return 1f;

                case LteOsIndexType.Index2:
                    return 2f;

                // Unknown values collapse to 0f, the same code as Index0.
                default:
                    return 0f;
            }
        }

        /// <summary>
        /// These three are direct casts, so each result follows the member numbering of its enum.
        /// </summary>
        public static Int32 BebopCast(this LteUlDlAllocationType input)
        {
            return (Int32)input;
        }

        public static Int32 BebopCast(this LteDwGPUpConfigType input)
        {
            return (Int32)input;
        }

        public static Int32 BebopCast(this LtePhichMiDef input)
        {
            return (Int32)input;
        }

        /// <summary>
        /// For the Criteria parameter sent to MeasTimePUSCHDecodeRouter.
        /// <seealso cref="IMeasTimePUSCHDecodeRouter.Criteria"/>
        /// </summary>
        public static Int32 BebopCast(this LtePUSCHDecodeType input)
        {
            // The decode stages map in order, None through DecodedTB, to 1 through 5. For example,
            // Deratematched gives 3.
            switch (input)
            {
                case LtePUSCHDecodeType.None:
                    return 1;

                case LtePUSCHDecodeType.Descrambled:
                    return 2;

                case LtePUSCHDecodeType.Deratematched:
                    return 3;

                case LtePUSCHDecodeType.DecodedCB:
                    return 4;

                case LtePUSCHDecodeType.DecodedTB:
                    return 5;
 
                // Any unlisted stage is reported as 1, the same as None.
                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LteDciDetectInclude input)
        {
            // The five detect options map to 1 through 5 in case order. An unknown value gives 1,
            // the same as Fmt1And1B.
            switch (input)
            {
                case LteDciDetectInclude.Fmt1And1B:
                    return 1;

                case LteDciDetectInclude.Fmt1And1D:
                    return 2;

                case LteDciDetectInclude.Fmt1Only:
                    return 3;

                case LteDciDetectInclude.Fmt1BOnly:
                    return 4;

                case LteDciDetectInclude.Fmt1DOnly:
                    return 5;
 
                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LteCsiRsAntennaPortNumber input)
        {
            return (Int32)input;
        }
       
        public static Int32 BebopCast(this LtePBCHDecodeType input)
        {
            // PBCH stages map None=1, Descrambled=2, Deratematched=3, Decoded=4. A stage with the
            // same name can carry a different code for a different channel enum.
            switch (input)
            {
                case LtePBCHDecodeType.None:
                    return 1;
                    
                case LtePBCHDecodeType.Descrambled:
                    return 2;
                    
                case LtePBCHDecodeType.Deratematched:
                    return 3;
                    
                case LtePBCHDecodeType.Decoded:
                    return 4;
                    
                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LtePCFICHDecodeType input)
        {
            // Has only three stages, so Decoded is 3 here, whereas it is 4 for PBCH and 6 for
            // PDCCH. The codes depend on the enum type, not on the stage name.
            switch (input)
            {
                case LtePCFICHDecodeType.None:
                    return 1;
                    
                case LtePCFICHDecodeType.Descrambled:
                    return 2;
                    
                case LtePCFICHDecodeType.Decoded:
                    return 3;
                    
                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LtePDCCHDecodeType input)
        {
            // Six stages map from None=1 to Decoded=6 in case order. Demapped and Deinterleaved
            // appear only in this channel's enum.
            switch (input)
            {
                case LtePDCCHDecodeType.None:
                    return 1;
                    
                case LtePDCCHDecodeType.Demapped:
                    return 2;
                    
                case LtePDCCHDecodeType.Deinterleaved:
                    return 3;
                    
                case LtePDCCHDecodeType.Descrambled:
                    return 4;
                    
                case LtePDCCHDecodeType.Deratematched:
                    return 5;
                    
                case LtePDCCHDecodeType.Decoded:
                    return 6;
                    
                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LtePDSCHDecodeType input)
        {
            // Uses the same numbering as the PUSCH overload: None=1 through DecodedTB=5.
            switch (input)
            {
                case LtePDSCHDecodeType.None:
                    return 1;
                    
                case LtePDSCHDecodeType.Descrambled:
                    return 2;
                    
                case LtePDSCHDecodeType.Deratematched:
                    return 3;
                    
                case LtePDSCHDecodeType.DecodedCB:
                    return 4;
                    
                case LtePDSCHDecodeType.DecodedTB:
                    return 5;
                    
                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LteTddAckNackFeedbackModeType input)
        {
            // Bundling is 1 and Multiplexing is 2. Any other value also gives 1, the same as
            // Bundling.
            switch (input)
            {
                case LteTddAckNackFeedbackModeType.Bundling:
                    return 1;

                case LteTddAckNackFeedbackModeType.Multiplexing:
                    return 2;

                default:
                    return 1;
            }
        }

        public static Int32 BebopCast(this LtePUCCHDecodeType input)
        {
            // None=1, Descrambled=2, Decoded=3. An unknown value gives 1.
            switch (input)
            {
                case LtePUCCHDecodeType.None:
                    return 1;

                case LtePUCCHDecodeType.Descrambled:
                    return 2;

                case LtePUCCHDecodeType.Decoded:
                    return 3;

                default:
                    return 1;
            }
        }

        /// <summary>
        /// The remaining overloads are direct casts, each tied to the numbering of its own enum.
        /// </summary>
        public static Int32 BebopCast(this LteUersWeightsDisplayModeType input)
        {
            return (Int32)input;
        }

        public static Int32 BebopCast(this LteDciFmt1Fmt1ADetect input)
        {
            return (Int32) input;
        }
        public static Int32 BebopCast(this LteOcc input)
        {
            return (Int32)input;
        }

        public static Int32 BebopCast(this PdschIQReferenceGenerationMode input)
        {
            return (Int32)input;
        }
        public static Int32 BebopCast(this LteCellIdMode input)
        {
            return (Int32)input;
        }

    }
}
