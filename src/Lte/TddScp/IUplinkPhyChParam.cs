/*
 * Combines a physical channel with PUCCH format and hopping, a HArqAck string, PUCCH resource
 * numbers, PUSCH DMRS values, DMRS power and per-slot RB offsets.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IUplinkPhyChParam : IPhyChParam, IParam
    {
        /// <summary>
        /// TddScp PucchFormat starts Format_1 at 0, while the FddScp enum starts it at 1, so each
        /// raw value here is one lower.
        /// </summary>
        PucchFormat Format { get; set; }
        HoppingType Hopping { get; set; }

        string HArqAck { get; set; }

        int N1forPucch { get; set; }
        int N2forPucch { get; set; } 

        int PucchN_RB { get; set; }
        int PucchN_CS { get; set; }
        int DeltaShiftForPucch { get; set; }

        int DmrsDeltaSsForPusch { get; set; }
        int DmrsN1forPusch { get; set; }
        int DmrsN2forPusch { get; set; }

        decimal DmrsPower { get; set; }

        int RbOffsetForPuschSlot0 { get; set; }
        int RbOffsetForPuschSlot1 { get; set; }
    }
}
