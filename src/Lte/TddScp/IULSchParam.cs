/*
 * Declares UL-SCH settings: coding, data, RNTI, RV index configuration and sequence, scrambling,
 * 64QAM support, DMRS values and PUSCH hopping.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IULSchParam : IParam
    {
        bool CodingState { get; set; }
        string Data { get; set; }
        int RNTI { get; set; }

        UlschRVIndexConfiguration RVIndexConfig { get; set; }
        string RVIndexSequence { get; set; }

        bool Scrambling { get; set; }

        bool Supporting64QAM { get; set; }

        int DmrsDeltaSs { get; set; }
        int DmrsN1 { get; set; }
        /// <summary>
        /// FrequencyHoppingMode has Off at 0 and InterSubframe at 1, while FddScp
        /// PuschFrequencyHoppingMode puts InterSubframe at 0, so the same raw integer means
        /// different modes.
        /// </summary>
        FrequencyHoppingMode PuschHoppingMode { get; set; }
        int PuschHoppingOffset { get; set; }
        int PuschHoppingSubbands { get; set; }
        FrequencyHoppingType PuschHoppingType { get; set; }

        HoppingType Hopping { get; set; }
    }
}
