/*
 * Converts the measurement's own setting values (an integer FFT size and the Vsa*, SingleBurst*
 * enums) into the matching WiMaxVsa* enum values, with one private switch-based method per target
 * type. The methods keep no state and call nothing else in this class, so they can be used in any
 * order and any number of times. They differ in how they treat an input no case matches. The FFT
 * size, AMC type, wrap type, both burst-allocation overloads, downlink zone type and downlink
 * burst type throw ArgumentException. All the others quietly return a fixed fallback value, so a
 * caller cannot tell a fallback apart from a real match.
 */
using System;
using ag = BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement;

using BriroDor.Dsp;
using BriroDor.Vsa.Assets;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
{
    /// <summary>
    /// Matches only the four exact integers 128, 512, 1024 and 2048; nothing is rounded. For
    /// example, 1000 does not become 1024, and 0, 256 and negative sizes do not match either. Each
    /// of these throws ArgumentException with the parameter name "fftSize".
    /// </summary>
    private WiMaxVsaOFDMAFftSize PutFftSize(int fftSize)
    {
        if (fftSize == 128)
            return WiMaxVsaOFDMAFftSize.WiMaxVsaOFDMAFftSize128;
        if (fftSize == 512)
            return WiMaxVsaOFDMAFftSize.WiMaxVsaOFDMAFftSize512;
        if (fftSize == 1024)
            return WiMaxVsaOFDMAFftSize.WiMaxVsaOFDMAFftSize1024;
        if (fftSize == 2048)
            return WiMaxVsaOFDMAFftSize.WiMaxVsaOFDMAFftSize2048;
        throw new ArgumentException("FFT Size should be restricted in 128, 512, 1024 or 2048.", "fftSize");
    }

    /// <summary>
    /// Maps the three AMC shapes one to one. Any other value, such as an integer cast to the enum
    /// outside its named members, throws ArgumentException naming "src" instead of falling back to
    /// a default.
    /// </summary>
    private WiMaxVsaOFDMAAmcType PutAmcType(VsaOFDMAZoneAMCType src)
    {
        switch (src)
        {
        case VsaOFDMAZoneAMCType.Type1_6: return WiMaxVsaOFDMAAmcType.WiMaxVsaOFDMAAmc1_6Type;
        case VsaOFDMAZoneAMCType.Type2_3: return WiMaxVsaOFDMAAmcType.WiMaxVsaOFDMAAmc2_3Type;
        case VsaOFDMAZoneAMCType.Type4_2: return WiMaxVsaOFDMAAmcType.WiMaxVsaOFDMAAmc4_2Type;
        default:
            {
                throw new ArgumentException("Invalid zone AMC Type", "src");
            }
        }
    }
    /// <summary>
    /// Maps the two wrap directions, subchannel and symbol, one to one. Any other value throws
    /// ArgumentException rather than choosing a direction.
    /// </summary>
    private WiMaxVsaOFDMAWrapType PutWrapType(VsaOFDMAWrapType src)
    {
        switch (src)
        {
        case VsaOFDMAWrapType.Subch: return WiMaxVsaOFDMAWrapType.WiMaxVsaOFDMAWrapSubch;
        case VsaOFDMAWrapType.Sym: return WiMaxVsaOFDMAWrapType.WiMaxVsaOFDMAWrapSym;
        default:
            {
                throw new ArgumentException("Invalid Wrap Type", "src");
            }
        }
    }
    /// <summary>
    /// Rect becomes Rectangle and Wrap becomes Wrap; any other value throws. The SingleBurstShape
    /// overload below produces the same target type, so both kinds of input end up on one shared
    /// pair of values.
    /// </summary>
    private WiMaxVsaOFDMABurstAllocType PutBurstAllocType(VsaOFDMABurstAllocType src)
    {
        switch (src)
        {
        case VsaOFDMABurstAllocType.Rect: return WiMaxVsaOFDMABurstAllocType.WiMaxVsaOFDMABurstAllocTypeRectangle;
        case VsaOFDMABurstAllocType.Wrap: return WiMaxVsaOFDMABurstAllocType.WiMaxVsaOFDMABurstAllocTypeWrap;
        default:
            {
                throw new ArgumentException("Invalid Burst Alloc Type", "src");
            }
        }
    }
    /// <summary>
    /// Overload for SingleBurstShape: Rectangle and Wrapped give the same two results as Rect and
    /// Wrap in the overload above. Any other value throws ArgumentException with the same message
    /// as that overload, so the message alone does not show which overload failed.
    /// </summary>
    private WiMaxVsaOFDMABurstAllocType PutBurstAllocType(SingleBurstShape src)
    {
        switch (src)
        {
        case SingleBurstShape.Rectangle: return WiMaxVsaOFDMABurstAllocType.WiMaxVsaOFDMABurstAllocTypeRectangle;
        case SingleBurstShape.Wrapped: return WiMaxVsaOFDMABurstAllocType.WiMaxVsaOFDMABurstAllocTypeWrap;
        default:
            {
                throw new ArgumentException("Invalid Burst Alloc Type", "src");
            }
        }
    }
    /// <summary>
    /// Maps the four downlink zone permutations (AMC, FUSC, OFUSC, PUSC) one to one, and throws on
    /// anything else. The uplink zone conversion further down falls back to PUSC instead, so an
    /// unknown value fails here but not there.
    /// </summary>
    private WiMaxVsaOFDMADownlinkZoneType PutDownlinkZoneType(VsaOFDMADownlinkZoneType src)
    {
        switch (src)
        {
        case VsaOFDMADownlinkZoneType.AMC: return WiMaxVsaOFDMADownlinkZoneType.WiMaxVsaOFDMADownlinkZoneTypeAMC;
        case VsaOFDMADownlinkZoneType.FUSC: return WiMaxVsaOFDMADownlinkZoneType.WiMaxVsaOFDMADownlinkZoneTypeFUSC;
        case VsaOFDMADownlinkZoneType.OFUSC: return WiMaxVsaOFDMADownlinkZoneType.WiMaxVsaOFDMADownlinkZoneTypeOFUSC;
        case VsaOFDMADownlinkZoneType.PUSC: return WiMaxVsaOFDMADownlinkZoneType.WiMaxVsaOFDMADownlinkZoneTypePUSC;
        default:
            {
                throw new ArgumentException("Invalid Downlink Zone Type", "src");
            }
        }
    }
    /// <summary>
    /// Five STC settings map one to one, with FHDC2 going to the target member named without
    /// "Type". An unmatched value does not throw: it returns None, the same result as an explicit
    /// None.
    /// </summary>
    private WiMaxVsaOFDMADownlinkStcType PutDownlinkStcType(VsaOFDMADownlinkZoneStcType src)
    {
        switch (src)
        {
        case VsaOFDMADownlinkZoneStcType.None: return WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkZoneStcTypeNone;
        case VsaOFDMADownlinkZoneStcType.Stc2: return WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkZoneStcTypeStc2;
        case VsaOFDMADownlinkZoneStcType.Stc3: return WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkZoneStcTypeStc3;
        case VsaOFDMADownlinkZoneStcType.Stc4: return WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkZoneStcTypeStc4;
        case VsaOFDMADownlinkZoneStcType.FHDC2: return WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkZoneStcFHDC2;
        default:
            {
                return WiMaxVsaOFDMADownlinkStcType.WiMaxVsaOFDMADownlinkZoneStcTypeNone;
            }
        }
    }
    /// <summary>
    /// Matrices A, B and C map one to one. An unmatched value falls back to MatrixA, so an output
    /// of MatrixA does not prove the input was MatrixA.
    /// </summary>
    private WiMaxVsaOFDMADownlinkStcMatrix PutDownlinkStcMatrix(VsaOFDMADownlinkZoneStcMatrix src)
    {
        switch (src)
        {
        case VsaOFDMADownlinkZoneStcMatrix.MatrixA: return WiMaxVsaOFDMADownlinkStcMatrix.WiMaxVsaOFDMADownlinkStcMatrixA;
        case VsaOFDMADownlinkZoneStcMatrix.MatrixB: return WiMaxVsaOFDMADownlinkStcMatrix.WiMaxVsaOFDMADownlinkStcMatrixB;
        case VsaOFDMADownlinkZoneStcMatrix.MatrixC: return WiMaxVsaOFDMADownlinkStcMatrix.WiMaxVsaOFDMADownlinkStcMatrixC;
        default:
            {
                return WiMaxVsaOFDMADownlinkStcMatrix.WiMaxVsaOFDMADownlinkStcMatrixA;
            }
        }
    }
    /// <summary>
    /// FCH, DLMAP and Normal map one to one. Any other value throws ArgumentException rather than
    /// being treated as Normal, unlike the uplink burst conversion, which falls back to Normal.
    /// </summary>
    private WiMaxVsaOFDMADownlinkBurstType PutDownlinkBurstType(VsaOFDMADownlinkBurstType src)
    {
        switch (src)
        {
        case VsaOFDMADownlinkBurstType.FCH: return WiMaxVsaOFDMADownlinkBurstType.WiMaxVsaOFDMADownlinkBurstTypeFCH;
        case VsaOFDMADownlinkBurstType.DLMAP: return WiMaxVsaOFDMADownlinkBurstType.WiMaxVsaOFDMADownlinkBurstTypeDLMAP;
        case VsaOFDMADownlinkBurstType.Normal: return WiMaxVsaOFDMADownlinkBurstType.WiMaxVsaOFDMADownlinkBurstTypeNormal;
        default:
            {
                throw new ArgumentException("Invalid Downlink Burst Type", "src");
            }
        }
    }
    /// <summary>
    /// QPSK, QAM16 and QAM64 map one to one. Anything else returns the target's Unknown member
    /// instead of throwing.
    /// </summary>
    private WiMaxVsaOFDMADataToneModFmt PutDataModFmt(VsaOFDMADataToneModFmt src)
    {
        switch (src)
        {
        case VsaOFDMADataToneModFmt.QPSK: return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQPSK;
        case VsaOFDMADataToneModFmt.QAM16: return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQam16;
        case VsaOFDMADataToneModFmt.QAM64: return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQam64;
        default:
            {
                return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtUnknown;
            }
        }
    }
    /// <summary>
    /// Drops the coding rate and keeps only the modulation. For example, QAM64_2_3 becomes Qam64,
    /// and QPSK_Unknown becomes QPSK, not Unknown, because every rate of a modulation, including
    /// its unknown-rate member, shares one case group. Only a value outside all three groups
    /// returns the general Unknown member.
    /// </summary>
    private WiMaxVsaOFDMADataToneModFmt PutDataModFmt(VsaOFDMADataToneModFmtWithCR src)
    {
        switch (src)
        {
        case VsaOFDMADataToneModFmtWithCR.QPSK_1_2:
        case VsaOFDMADataToneModFmtWithCR.QPSK_3_4:
        case VsaOFDMADataToneModFmtWithCR.QPSK_Unknown:
            return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQPSK;
        case VsaOFDMADataToneModFmtWithCR.QAM16_1_2:
        case VsaOFDMADataToneModFmtWithCR.QAM16_3_4:
        case VsaOFDMADataToneModFmtWithCR.QAM16_Unknown:
            return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQam16;
        case VsaOFDMADataToneModFmtWithCR.QAM64_1_2:
        case VsaOFDMADataToneModFmtWithCR.QAM64_2_3:
        case VsaOFDMADataToneModFmtWithCR.QAM64_3_4:
        case VsaOFDMADataToneModFmtWithCR.QAM64_Unknown:
            return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQam64;
        default:
            {
                return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtUnknown;
            }
        }
    }
    /// <summary>
    /// Same reduction to modulation only, for SingleBurstModType. Qpsk_1by2 and Qpsk_3by4 give
    /// QPSK, the two QAM16 rates give Qam16, and Qam64_1by2, Qam64_2by3 and Qam64_3by4 give Qam64.
    /// Any other value returns Unknown.
    /// </summary>
    private WiMaxVsaOFDMADataToneModFmt PutDataModFmt(SingleBurstModType src)
    {
        switch (src)
        {
        case SingleBurstModType.Qpsk_1by2:
        case SingleBurstModType.Qpsk_3by4:
            return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQPSK;
        case SingleBurstModType.Qam16_1by2:
        case SingleBurstModType.Qam16_3by4:
            return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQam16;
        case SingleBurstModType.Qam64_1by2:
        case SingleBurstModType.Qam64_2by3:
        case SingleBurstModType.Qam64_3by4:
            return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtQam64;
        default:
            {
                return WiMaxVsaOFDMADataToneModFmt.WiMaxVsaOFDMADataToneModFmtUnknown;
            }
        }
    }
    /// <summary>
    /// Keeps both modulation and coding rate, mapping all ten listed members one to one. This
    /// includes the per-modulation unknown-rate members, so QAM16_Unknown stays Qam16_Unknown. Only
    /// an unlisted value returns the general Unknown member.
    /// </summary>
    private WiMaxVsaOFDMADataToneModFmtWithCR PutDataModFmtWithCR(VsaOFDMADataToneModFmtWithCR src)
    {
        switch (src)
        {
        case VsaOFDMADataToneModFmtWithCR.QPSK_1_2: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQpsk1_2;
        case VsaOFDMADataToneModFmtWithCR.QPSK_3_4: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQpsk3_4;
        case VsaOFDMADataToneModFmtWithCR.QPSK_Unknown: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQpskUnknown;
        case VsaOFDMADataToneModFmtWithCR.QAM16_1_2: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam16_1_2;
        case VsaOFDMADataToneModFmtWithCR.QAM16_3_4: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam16_3_4;
        case VsaOFDMADataToneModFmtWithCR.QAM16_Unknown: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam16_Unknown;
        case VsaOFDMADataToneModFmtWithCR.QAM64_1_2: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_1_2;
        case VsaOFDMADataToneModFmtWithCR.QAM64_2_3: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_2_3;
        case VsaOFDMADataToneModFmtWithCR.QAM64_3_4: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_3_4;
        case VsaOFDMADataToneModFmtWithCR.QAM64_Unknown: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_Unknown;
        default:
            {
                return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtUnknown;
            }
        }
    }
    /// <summary>
    /// Keeps modulation and coding rate for the seven SingleBurstModType members. An unlisted value
    /// falls back to Qpsk1_2, not Unknown, so for the same unlisted input this method gives Qpsk1_2
    /// while PutDataModFmt(SingleBurstModType) gives Unknown.
    /// </summary>
    private WiMaxVsaOFDMADataToneModFmtWithCR PutDataModFmtWithCR(SingleBurstModType src)
    {
        switch (src)
        {
        case SingleBurstModType.Qpsk_1by2: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQpsk1_2;
        case SingleBurstModType.Qpsk_3by4: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQpsk3_4;
        case SingleBurstModType.Qam16_1by2: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam16_1_2;
        case SingleBurstModType.Qam16_3by4: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam16_3_4;
        case SingleBurstModType.Qam64_1by2: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_1_2;
        case SingleBurstModType.Qam64_2by3: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_2_3;
        case SingleBurstModType.Qam64_3by4: return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQam64_3_4;
        default:
            {
                return WiMaxVsaOFDMADataToneModFmtWithCR.WiMaxVsaOFDMADataToneModFmtQpsk1_2;
            }
        }
    }
    /// <summary>
    /// AMC and OPUSC map directly. PUSC shares the default body, so PUSC and any unlisted value
    /// both return PUSC and the method never throws.
    /// </summary>
    private WiMaxVsaOFDMAUplinkZoneType PutUplinkZoneType(VsaOFDMAUplinkZoneType src)
    {
        switch (src)
        {
        case VsaOFDMAUplinkZoneType.AMC: return WiMaxVsaOFDMAUplinkZoneType.WiMaxVsaOFDMAUplinkZoneTypeAMC;
        case VsaOFDMAUplinkZoneType.OPUSC: return WiMaxVsaOFDMAUplinkZoneType.WiMaxVsaOFDMAUplinkZoneTypeOPUSC;
        case VsaOFDMAUplinkZoneType.PUSC:
        default:
            {
                return WiMaxVsaOFDMAUplinkZoneType.WiMaxVsaOFDMAUplinkZoneTypePUSC;
            }
        }
    }
    /// <summary>
    /// CDMA, PAPR and FFB map directly. Normal shares the default body, so an explicit Normal and
    /// any unlisted value both return Normal.
    /// </summary>
    private WiMaxVsaOFDMAUplinkBurstType PutUplinkBurstType(VsaOFDMAUplinkBurstType src)
    {
        switch (src)
        {
        case VsaOFDMAUplinkBurstType.CDMA: return WiMaxVsaOFDMAUplinkBurstType.WiMaxVsaOFDMAUplinkBurstTypeCDMA;
        case VsaOFDMAUplinkBurstType.PAPR: return WiMaxVsaOFDMAUplinkBurstType.WiMaxVsaOFDMAUplinkBurstTypePAPR;
        case VsaOFDMAUplinkBurstType.FFB: return WiMaxVsaOFDMAUplinkBurstType.WiMaxVsaOFDMAUplinkBurstTypeFFB;
        case VsaOFDMAUplinkBurstType.Normal:
        default:
            {
                return WiMaxVsaOFDMAUplinkBurstType.WiMaxVsaOFDMAUplinkBurstTypeNormal;
            }
        }
    }
    /// <summary>
    /// None, SM and STTD map one to one. An unlisted value falls back to None, the same result as
    /// an explicit None, and never throws.
    /// </summary>
    private WiMaxVsaOFDMAUplinkBurstStcMode PutUplinkStcMode(VsaOFDMAUplinkBurstStcMode src)
    {
        switch (src)
        {
        case VsaOFDMAUplinkBurstStcMode.None: return WiMaxVsaOFDMAUplinkBurstStcMode.WiMaxVsaOFDMAUplinkBurstStcModeNone;
        case VsaOFDMAUplinkBurstStcMode.SM: return WiMaxVsaOFDMAUplinkBurstStcMode.WiMaxVsaOFDMAUplinkBurstStcModeSM;
        case VsaOFDMAUplinkBurstStcMode.STTD: return WiMaxVsaOFDMAUplinkBurstStcMode.WiMaxVsaOFDMAUplinkBurstStcModeSTTD;
        default:
            {
                return WiMaxVsaOFDMAUplinkBurstStcMode.WiMaxVsaOFDMAUplinkBurstStcModeNone;
            }
        }
    }
    /// <summary>
    /// Pattern A and Pattern B map one to one. An unlisted value falls back to PatternA, so
    /// PatternA on output can come from either an explicit A or an unmatched input.
    /// </summary>
    private WiMAXVSAOFDMAUplinkPilotPattern PutUplinkPilotPattern(VsaOFDMAUplinkBurstPilotPattern src)
    {
        switch (src)
        {
        case VsaOFDMAUplinkBurstPilotPattern.PatternA: return WiMAXVSAOFDMAUplinkPilotPattern.WiMAXVSAOFDMAUplinkPilotPatternA;
        case VsaOFDMAUplinkBurstPilotPattern.PatternB: return WiMAXVSAOFDMAUplinkPilotPattern.WiMAXVSAOFDMAUplinkPilotPatternB;
        default:
            {
                return WiMAXVSAOFDMAUplinkPilotPattern.WiMAXVSAOFDMAUplinkPilotPatternA;
            }
        }
    }
}   // end of class
}   // end of namespace
