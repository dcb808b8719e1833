#region Using Directives

using System;

using BriroDor.Application;

#endregion

namespace BriroDor.Measurements.RhoCdma1xev
{
    // 여기에 정의된 각 State Object는 FW의 Static State Object에 해당하며 
    // 이 State Object를 사용하여 Task / Function / Analysis를 정의한다.

    //////////////////////////////////////////////////////////////////////////////////////////
    // 다음은 결과 State Object Factory의 정의입니다.
    // 다음과 같은 데이터 타입의 결과 State를 생성할 수 있습니다.
    // Scalar, Spectrum, Constellation, Trace...
    public partial class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Scalar 결과들의 ID 목록입니다.
        /// </summary>
        public enum RhoScalarResultId
        {
#pragma warning disable 1591
            /// <summary>
            /// (실험중)이후 데이터이며 RMS EVM Current(%)의 Value
            /// </summary>
            SRES_EVM_RMS = 0,
            /// <summary>
            /// Every value after the explicit 0 is set by position alone. Inserting, deleting or
            /// reordering a member renumbers everything after it, so anything that stores or
            /// exchanges these IDs as integers depends on the order kept here.
            /// </summary>
            SRES_EVM_PEAK,
            SRES_MAG_ERR,
            SRES_PHASE_ERR,
            SRES_IQ_OFFSET,
            SRES_FREQ_ERR,
            SRES_RHO,
            SRES_ACTIVE_CHANNELS,
            SRES_TIME_OFFSET,
            /// <summary>
            /// The ALL_1 and ALL_2 groups hold seven entries each and leave out the active-channel
            /// count and time offset of the first group. So SRES_EVM_RMS_ALL_1 is 9 and
            /// SRES_EVM_RMS_ALL_2 is 16.
            /// </summary>
            SRES_EVM_RMS_ALL_1, //// 새로 추가됨
            SRES_EVM_PEAK_ALL_1,
            SRES_MAG_ERR_ALL_1,
            SRES_PHASE_ERR_ALL_1,
            SRES_IQ_OFFSET_ALL_1,
            SRES_FREQ_ERR_ALL_1,
            SRES_RHO_ALL_1,
            SRES_EVM_RMS_ALL_2, //// 새로 추가됨
            SRES_EVM_PEAK_ALL_2,
            SRES_MAG_ERR_ALL_2,
            SRES_PHASE_ERR_ALL_2,
            SRES_IQ_OFFSET_ALL_2,
            SRES_FREQ_ERR_ALL_2,
            SRES_RHO_ALL_2,
            SRES_ACTIVE_CHANNELS_PILOT, //// 새로 추가됨
            SRES_ACTIVE_CHANNELS_MAC,
            SRES_ACTIVE_CHANNELS_DATA,
            SRES_PREAMBLE_LENGTH,
            SRES_PREAMBLE_MAC_INDEX,

            // Max MAC Inaactive Channel Power : 전송 데이터에서 모니터된 가장 큰 비귀속 코드 전력
            SRES_MAX_MAC_INACTIVE_CHANNEL_POWER,

            // Max Data Active Channel Power  :전송 데이터에서 모니터된 가장 큰 귀속 코드 전력
            SRES_MAX_DATA_ACTIVE_CHANNEL_POWER,

            // Min Data Active Channel Power  :전송 데이터에서 모니터된 가장 작은 귀속 코드 전력
            SRES_MIN_DATA_ACTIVE_CHANNEL_POWER,

            // 20130227 V1의 결과 항목을 V2에 추가
            SRES_FIRST_SLOT_NUM,
            SRES_NUM_ACTIVES,
            SRES_ACTIVE_CHANNELS_PILOT_BURST,
            SRES_ACTIVE_CHANNELS_MAC_BURST,
            SRES_ACTIVE_CHANNELS_DATA_BURST,
            SRES_PREAMBLE_LENGTH_BURST,
            SRES_PREAMBLE_MAC_INDEX_BURST,
            SRES_PEAK_CDE,
            /// <summary>
            /// Here the index comes before the level, while the active-channel CDE entries just
            /// below list level before index.
            /// </summary>
            SRES_PEAK_CDE_CODE_INDEX,
            SRES_PEAK_CDE_CODE_LEVEL,
            SRES_PEAK_ACTIVE_CDE,
            SRES_PEAK_ACTIVE_CDE_CODE_LEVEL,
            SRES_PEAK_ACTIVE_CDE_CODE_INDEX,
            SRES_AVERAGE,
            SRES_TOTAL_POWER,

            // 20130227 V1의 결과 항목을 V2에 추가
            SRES_MAX_MAC_INACTIVE_CHANNEL_CODE_LEVEL, // Max MAC Inaactive Channel Code Level				전송 데이터에서 모니터된 가장 큰 비귀속 코드 전력
            SRES_MAX_MAC_INACTIVE_CHANNEL_CODE_INDEX, // Max MAC Inaactive Channel Code Index				전송 데이터에서 모니터된 가장 큰 비귀속 코드 번호
            SRES_MAX_MAC_INACTIVE_CHANNEL_CODE_AXIS, // Max MAC Inaactive Channel Code Axis				전송 데이터에서 모니터된 가장 큰 비귀속 코드의 I/Q 위치

            SRES_MAX_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Max Data Active Channel Code Level				전송 데이터에서 모니터된 가장 큰 귀속 코드 전력
            SRES_MAX_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Max Data Active Channel Code Index				전송 데이터에서 모니터된 가장 큰 귀속 코드 번호
            SRES_MAX_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Max Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 큰 귀속 코드의 I/Q 위치

            SRES_MIN_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Min Data Active Channel Code Level				전송 데이터에서 모니터된 가장 작은 귀속 코드 전력
            SRES_MIN_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Min Data Active Channel Code Index				전송 데이터에서 모니터된 가장 작은 귀속 코드 번호
            SRES_MIN_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Min Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 작은 귀속 코드의 I/Q 위치

            /// <summary>
            /// The AVG block runs from 55 to 134, which is 80 IDs, and the PK block that follows
            /// mirrors it. Its groups leave out the active-channel count that the SLOT groups
            /// carry, so AVG and SLOT members must be matched by name, not by position.
            /// </summary>
            SRES_AVG_EVM_RMS_PILOT,
            SRES_AVG_EVM_PEAK_PILOT,
            SRES_AVG_MAG_ERR_PILOT,
            SRES_AVG_PHASE_ERR_PILOT,
            SRES_AVG_IQ_OFFSET_PILOT,
            SRES_AVG_FREQ_ERR_PILOT,
            SRES_AVG_RHO_PILOT,
            SRES_AVG_TIME_OFFSET_PILOT,

            SRES_AVG_PEAK_CDE_PILOT,
            SRES_AVG_PEAK_CDE_CODE_INDEX_PILOT,
            SRES_AVG_PEAK_CDE_CODE_LEVEL_PILOT,
            SRES_AVG_PEAK_CDE_CODE_AXIS_PILOT,

            SRES_AVG_EVM_RMS_MAC,
            SRES_AVG_EVM_PEAK_MAC,
            SRES_AVG_MAG_ERR_MAC,
            SRES_AVG_PHASE_ERR_MAC,
            SRES_AVG_IQ_OFFSET_MAC,
            SRES_AVG_FREQ_ERR_MAC,
            SRES_AVG_RHO_MAC,
            SRES_AVG_TIME_OFFSET_MAC,         // 20120118 추가됨
            SRES_AVG_PEAK_CDE_MAC,
            SRES_AVG_PEAK_CDE_CODE_INDEX_MAC,
            SRES_AVG_PEAK_CDE_CODE_LEVEL_MAC,
            SRES_AVG_PEAK_CDE_CODE_AXIS_MAC,

            // 아래 2개는 Enhance Symbol Timing and Phase Error Measurements의 결과값이다.
            SRES_AVG_MAX_CH_TIMING_ERR_MAC,
            SRES_AVG_MAX_CH_PHASE_ERR_MAC,

            SRES_AVG_EVM_RMS_DATA,
            SRES_AVG_EVM_PEAK_DATA,
            SRES_AVG_MAG_ERR_DATA,
            SRES_AVG_PHASE_ERR_DATA,
            SRES_AVG_IQ_OFFSET_DATA,
            SRES_AVG_FREQ_ERR_DATA,
            SRES_AVG_RHO_DATA,
            SRES_AVG_TIME_OFFSET_DATA,            // 20120118 추가됨
            SRES_AVG_PEAK_CDE_DATA,
            SRES_AVG_PEAK_CDE_CODE_INDEX_DATA,
            SRES_AVG_PEAK_CDE_CODE_LEVEL_DATA,
            SRES_AVG_PEAK_CDE_CODE_AXIS_DATA,

            // 아래 2개는 Enhance Symbol Timing and Phase Error Measurements의 결과값이다.
            SRES_AVG_MAX_CH_TIMING_ERR_DATA,
            SRES_AVG_MAX_CH_PHASE_ERR_DATA,

            SRES_AVG_EVM_RMS_PREAMBLE,
            SRES_AVG_EVM_PEAK_PREAMBLE,
            SRES_AVG_MAG_ERR_PREAMBLE,
            SRES_AVG_PHASE_ERR_PREAMBLE,
            SRES_AVG_IQ_OFFSET_PREAMBLE,
            SRES_AVG_FREQ_ERR_PREAMBLE,
            SRES_AVG_RHO_PREAMBLE,               // 20120530 추가됨
            SRES_AVG_TIME_OFFSET_PREAMBLE,            // 20120118 추가됨
            SRES_AVG_PEAK_CDE_PREAMBLE,             // 20120118 추가됨
            SRES_AVG_PEAK_CDE_CODE_INDEX_PREAMBLE,  // 20120118 추가됨
            SRES_AVG_PEAK_CDE_CODE_LEVEL_PREAMBLE,  // 20120118 추가됨
            SRES_AVG_PEAK_CDE_CODE_AXIS_PREAMBLE,   // 20120118 추가됨

            SRES_AVG_EVM_RMS_ALL1,
            SRES_AVG_EVM_PEAK_ALL1,
            SRES_AVG_MAG_ERR_ALL1,
            SRES_AVG_PHASE_ERR_ALL1,
            SRES_AVG_IQ_OFFSET_ALL1,
            SRES_AVG_FREQ_ERR_ALL1,
            SRES_AVG_RHO_ALL1,                   // 20120530 추가됨
            SRES_AVG_TIME_OFFSET_ALL1,                // 20120118 추가됨

            SRES_AVG_EVM_RMS_ALL2,
            SRES_AVG_EVM_PEAK_ALL2,
            SRES_AVG_MAG_ERR_ALL2,
            SRES_AVG_PHASE_ERR_ALL2,
            SRES_AVG_IQ_OFFSET_ALL2,
            SRES_AVG_FREQ_ERR_ALL2,
            SRES_AVG_RHO_ALL2,                   // 20120530 추가됨
            SRES_AVG_TIME_OFFSET_ALL2,                // 20120118 추가됨

            SRES_AVG_MAX_MAC_INACTIVE_CHANNEL_CODE_POWER, // Max MAC Inaactive Channel Code Power			전송 데이터에서 모니터된 가장 큰 비귀속 코드의 power
            SRES_AVG_MAX_MAC_INACTIVE_CHANNEL_CODE_LEVEL, // Max MAC Inaactive Channel Code Level				전송 데이터에서 모니터된 가장 큰 비귀속 코드 전력
            SRES_AVG_MAX_MAC_INACTIVE_CHANNEL_CODE_INDEX, // Max MAC Inaactive Channel Code Index				전송 데이터에서 모니터된 가장 큰 비귀속 코드 번호
            SRES_AVG_MAX_MAC_INACTIVE_CHANNEL_CODE_AXIS, // Max MAC Inaactive Channel Code Axis				전송 데이터에서 모니터된 가장 큰 비귀속 코드의 I/Q 위치

            SRES_AVG_MAX_DATA_ACTIVE_CHANNEL_CODE_POWER, // Max Data Active Channel Code Power				전송 데이터에서 모니터된 가장 큰 귀속 코드의 power
            SRES_AVG_MAX_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Max Data Active Channel Code Level				전송 데이터에서 모니터된 가장 큰 귀속 코드 전력
            SRES_AVG_MAX_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Max Data Active Channel Code Index				전송 데이터에서 모니터된 가장 큰 귀속 코드 번호
            SRES_AVG_MAX_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Max Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 큰 귀속 코드의 I/Q 위치

            SRES_AVG_MIN_DATA_ACTIVE_CHANNEL_CODE_POWER, // Min Data Active Channel Code Power				전송 데이터에서 모니터된 가장 작은 귀속 코드의 power
            SRES_AVG_MIN_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Min Data Active Channel Code Level				전송 데이터에서 모니터된 가장 작은 귀속 코드 전력
            SRES_AVG_MIN_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Min Data Active Channel Code Index				전송 데이터에서 모니터된 가장 작은 귀속 코드 번호
            SRES_AVG_MIN_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Min Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 작은 귀속 코드의 I/Q 위치
            // for 2010 peak result
            SRES_PK_EVM_RMS_PILOT,
            /// <summary>
            /// The PK block repeats the AVG block entry for entry, so each PK ID is its AVG
            /// counterpart plus 80. For example, SRES_AVG_EVM_RMS_PILOT is 55 and
            /// SRES_PK_EVM_RMS_PILOT is 135, and SRES_AVG_RHO_MAC is 73 and SRES_PK_RHO_MAC is 153.
            /// Adding or removing an entry in one block without the other changes that spacing.
            /// </summary>
            SRES_PK_EVM_PEAK_PILOT,
            SRES_PK_MAG_ERR_PILOT,
            SRES_PK_PHASE_ERR_PILOT,
            SRES_PK_IQ_OFFSET_PILOT,
            SRES_PK_FREQ_ERR_PILOT,
            SRES_PK_RHO_PILOT,               // 20120530 추가됨
            SRES_PK_TIME_OFFSET_PILOT,            // 20120118 추가됨
            SRES_PK_PEAK_CDE_PILOT,
            SRES_PK_PEAK_CDE_CODE_INDEX_PILOT,
            SRES_PK_PEAK_CDE_CODE_LEVEL_PILOT,
            SRES_PK_PEAK_CDE_CODE_AXIS_PILOT,

            SRES_PK_EVM_RMS_MAC,
            SRES_PK_EVM_PEAK_MAC,
            SRES_PK_MAG_ERR_MAC,
            SRES_PK_PHASE_ERR_MAC,
            SRES_PK_IQ_OFFSET_MAC,
            SRES_PK_FREQ_ERR_MAC,
            SRES_PK_RHO_MAC, // 20120530 추가됨
            SRES_PK_TIME_OFFSET_MAC,          // 20120118 추가됨
            SRES_PK_PEAK_CDE_MAC,
            SRES_PK_PEAK_CDE_CODE_INDEX_MAC,
            SRES_PK_PEAK_CDE_CODE_LEVEL_MAC,
            SRES_PK_PEAK_CDE_CODE_AXIS_MAC,

            // 아래 2개는 Enhance Symbol Timing and Phase Error Measurements의 결과값이다.
            SRES_PK_MAX_CH_TIMING_ERR_MAC,
            SRES_PK_MAX_CH_PHASE_ERR_MAC,

            SRES_PK_EVM_RMS_DATA,
            SRES_PK_EVM_PEAK_DATA,
            SRES_PK_MAG_ERR_DATA,
            SRES_PK_PHASE_ERR_DATA,
            SRES_PK_IQ_OFFSET_DATA,
            SRES_PK_FREQ_ERR_DATA,
            SRES_PK_RHO_DATA, // 20120530 추가됨
            SRES_PK_TIME_OFFSET_DATA,               // 20120118 추가됨
            SRES_PK_PEAK_CDE_DATA,
            SRES_PK_PEAK_CDE_CODE_INDEX_DATA,
            SRES_PK_PEAK_CDE_CODE_LEVEL_DATA,
            SRES_PK_PEAK_CDE_CODE_AXIS_DATA,

            // 아래 2개는 Enhance Symbol Timing and Phase Error Measurements의 결과값이다.
            SRES_PK_MAX_CH_TIMING_ERR_DATA,
            SRES_PK_MAX_CH_PHASE_ERR_DATA,

            SRES_PK_EVM_RMS_PREAMBLE,
            SRES_PK_EVM_PEAK_PREAMBLE,
            SRES_PK_MAG_ERR_PREAMBLE,
            SRES_PK_PHASE_ERR_PREAMBLE,
            SRES_PK_IQ_OFFSET_PREAMBLE,
            SRES_PK_FREQ_ERR_PREAMBLE,
            SRES_PK_RHO_PREAMBLE, // 20120530 추가됨
            SRES_PK_TIME_OFFSET_PREAMBLE,             // 20120118 추가됨
            SRES_PK_PEAK_CDE_PREAMBLE,              // 20120118 추가됨
            SRES_PK_PEAK_CDE_CODE_INDEX_PREAMBLE,   // 20120118 추가됨
            SRES_PK_PEAK_CDE_CODE_LEVEL_PREAMBLE,   // 20120118 추가됨
            SRES_PK_PEAK_CDE_CODE_AXIS_PREAMBLE,    // 20120118 추가됨

            SRES_PK_EVM_RMS_ALL1,
            SRES_PK_EVM_PEAK_ALL1,
            SRES_PK_MAG_ERR_ALL1,
            SRES_PK_PHASE_ERR_ALL1,
            SRES_PK_IQ_OFFSET_ALL1,
            SRES_PK_FREQ_ERR_ALL1,
            SRES_PK_RHO_ALL1, // 20120530 추가됨
            SRES_PK_TIME_OFFSET_ALL1,                 // 20120118 추가됨

            SRES_PK_EVM_RMS_ALL2,
            SRES_PK_EVM_PEAK_ALL2,
            SRES_PK_MAG_ERR_ALL2,
            SRES_PK_PHASE_ERR_ALL2,
            SRES_PK_IQ_OFFSET_ALL2,
            SRES_PK_FREQ_ERR_ALL2,
            SRES_PK_RHO_ALL2,                    // 20120530 추가됨
            SRES_PK_TIME_OFFSET_ALL2,                 // 20120118 추가됨

            SRES_PK_MAX_MAC_INACTIVE_CHANNEL_CODE_POWER, // Max MAC Inaactive Channel Code Power			전송 데이터에서 모니터된 가장 큰 비귀속 코드의 power
            SRES_PK_MAX_MAC_INACTIVE_CHANNEL_CODE_LEVEL, // Max MAC Inaactive Channel Code Level				전송 데이터에서 모니터된 가장 큰 비귀속 코드 전력
            SRES_PK_MAX_MAC_INACTIVE_CHANNEL_CODE_INDEX, // Max MAC Inaactive Channel Code Index				전송 데이터에서 모니터된 가장 큰 비귀속 코드 번호
            SRES_PK_MAX_MAC_INACTIVE_CHANNEL_CODE_AXIS, // Max MAC Inaactive Channel Code Axis				전송 데이터에서 모니터된 가장 큰 비귀속 코드의 I/Q 위치

            SRES_PK_MAX_DATA_ACTIVE_CHANNEL_CODE_POWER, // Max Data Active Channel Code Power				전송 데이터에서 모니터된 가장 큰 귀속 코드의 power
            SRES_PK_MAX_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Max Data Active Channel Code Level				전송 데이터에서 모니터된 가장 큰 귀속 코드 전력
            SRES_PK_MAX_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Max Data Active Channel Code Index				전송 데이터에서 모니터된 가장 큰 귀속 코드 번호
            SRES_PK_MAX_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Max Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 큰 귀속 코드의 I/Q 위치

            SRES_PK_MIN_DATA_ACTIVE_CHANNEL_CODE_POWER, // Min Data Active Channel Code Power				전송 데이터에서 모니터된 가장 작은 귀속 코드의 power
            SRES_PK_MIN_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Min Data Active Channel Code Level				전송 데이터에서 모니터된 가장 작은 귀속 코드 전력
            SRES_PK_MIN_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Min Data Active Channel Code Index				전송 데이터에서 모니터된 가장 작은 귀속 코드 번호
            SRES_PK_MIN_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Min Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 작은 귀속 코드의 I/Q 위치

            // for 2010 Slot Result
            SRES_SLOT_EVM_RMS_PILOT,
            /// <summary>
            /// The SLOT block starts at 215 with SRES_SLOT_EVM_RMS_PILOT, directly after the PK
            /// block ends at 214.
            /// </summary>
            SRES_SLOT_EVM_PEAK_PILOT,
            SRES_SLOT_MAG_ERR_PILOT,
            SRES_SLOT_PHASE_ERR_PILOT,
            SRES_SLOT_IQ_OFFSET_PILOT,
            SRES_SLOT_FREQ_ERR_PILOT,
            SRES_SLOT_RHO_PILOT,                  // 20120530 추가됨
            /// <summary>
            /// Each SLOT group puts an active-channel count between RHO and TIME_OFFSET, giving 13
            /// entries against 12 in the AVG and PK groups. Positions therefore do not line up
            /// across them.
            /// </summary>
            SRES_SLOT_NUM_ACT_CH_PILOT,
            SRES_SLOT_TIME_OFFSET_PILOT,           // 20120118 추가됨
            SRES_SLOT_PEAK_CDE_PILOT,
            SRES_SLOT_PEAK_CDE_CODE_INDEX_PILOT,
            SRES_SLOT_PEAK_CDE_CODE_LEVEL_PILOT,
            SRES_SLOT_PEAK_CDE_CODE_AXIS_PILOT,

            SRES_SLOT_EVM_RMS_MAC,
            SRES_SLOT_EVM_PEAK_MAC,
            SRES_SLOT_MAG_ERR_MAC,
            SRES_SLOT_PHASE_ERR_MAC,
            SRES_SLOT_IQ_OFFSET_MAC,
            SRES_SLOT_FREQ_ERR_MAC,
            SRES_SLOT_RHO_MAC,                    // 20120530 추가됨
            SRES_SLOT_NUM_ACT_CH_MAC,
            SRES_SLOT_TIME_OFFSET_MAC,            // 20120118 추가됨
            SRES_SLOT_PEAK_CDE_MAC,
            SRES_SLOT_PEAK_CDE_CODE_INDEX_MAC,
            SRES_SLOT_PEAK_CDE_CODE_LEVEL_MAC,
            SRES_SLOT_PEAK_CDE_CODE_AXIS_MAC,

            SRES_SLOT_MAX_MAC_INACTIVE_CHANNEL_CODE_POWER, // Max MAC Inaactive Channel Code Power			전송 데이터에서 모니터된 가장 큰 비귀속 코드의 power
            /// <summary>
            /// In the SLOT groups the code index comes before the code level, the reverse of the
            /// AVG and PK groups. Match these members by name rather than by offset within the
            /// group.
            /// </summary>
            SRES_SLOT_MAX_MAC_INACTIVE_CHANNEL_CODE_INDEX, // UMax MAC Inaactive Channel Code Index				전송 데이터에서 모니터된 가장 큰 비귀속 코드 번호
            SRES_SLOT_MAX_MAC_INACTIVE_CHANNEL_CODE_LEVEL, // Max MAC Inaactive Channel Code Level				전송 데이터에서 모니터된 가장 큰 비귀속 코드 전력
            SRES_SLOT_MAX_MAC_INACTIVE_CHANNEL_CODE_AXIS, // Max MAC Inaactive Channel Code Axis				전송 데이터에서 모니터된 가장 큰 비귀속 코드의 I/Q 위치

            // 아래 2개는 Enhance Symbol Timing and Phase Error Measurements의 결과값이다.
            SRES_SLOT_MAX_CH_TIMING_ERR_MAC,
            SRES_SLOT_MAX_CH_PHASE_ERR_MAC,

            SRES_SLOT_EVM_RMS_DATA,
            SRES_SLOT_EVM_PEAK_DATA,
            SRES_SLOT_MAG_ERR_DATA,
            SRES_SLOT_PHASE_ERR_DATA,
            SRES_SLOT_IQ_OFFSET_DATA,
            SRES_SLOT_FREQ_ERR_DATA,
            SRES_SLOT_RHO_DATA,                         // 20120530 추가됨
            SRES_SLOT_NUM_ACT_CH_DATA,
            SRES_SLOT_TIME_OFFSET_DATA,            // 20120118 추가됨
            SRES_SLOT_PEAK_CDE_DATA,
            SRES_SLOT_PEAK_CDE_CODE_INDEX_DATA,
            SRES_SLOT_PEAK_CDE_CODE_LEVEL_DATA,
            SRES_SLOT_PEAK_CDE_CODE_AXIS_DATA,

            SRES_SLOT_MAX_DATA_ACTIVE_CHANNEL_CODE_POWER, // Max Data Active Channel Code Power				전송 데이터에서 모니터된 가장 큰 귀속 코드의 power
            /// <summary>
            /// This group uses the same index-before-level order as the MAC group above.
            /// </summary>
            SRES_SLOT_MAX_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Max Data Active Channel Code Index				전송 데이터에서 모니터된 가장 큰 귀속 코드 번호
            SRES_SLOT_MAX_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Max Data Active Channel Code Level				전송 데이터에서 모니터된 가장 큰 귀속 코드 전력
            SRES_SLOT_MAX_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Max Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 큰 귀속 코드의 I/Q 위치

            SRES_SLOT_MIN_DATA_ACTIVE_CHANNEL_CODE_POWER, // Min Data Active Channel Code Power				전송 데이터에서 모니터된 가장 작은 귀속 코드의 power
            SRES_SLOT_MIN_DATA_ACTIVE_CHANNEL_CODE_INDEX, // Min Data Active Channel Code Index				전송 데이터에서 모니터된 가장 작은 귀속 코드 번호
            SRES_SLOT_MIN_DATA_ACTIVE_CHANNEL_CODE_LEVEL, // Min Data Active Channel Code Level				전송 데이터에서 모니터된 가장 작은 귀속 코드 전력
            SRES_SLOT_MIN_DATA_ACTIVE_CHANNEL_CODE_AXIS, // Min Data Active Channel Code Axis				전송 데이터에서 모니터된 가장 작은 귀속 코드의 I/Q 위치

            // 아래 2개는 Enhance Symbol Timing and Phase Error Measurements의 결과값이다.
            SRES_SLOT_MAX_CH_TIMING_ERR_DATA,
            SRES_SLOT_MAX_CH_PHASE_ERR_DATA,

            SRES_SLOT_DATA_MOD_SCHEME,

            SRES_SLOT_EVM_RMS_PREAMBLE,
            SRES_SLOT_EVM_PEAK_PREAMBLE,
            SRES_SLOT_MAG_ERR_PREAMBLE,
            SRES_SLOT_PHASE_ERR_PREAMBLE,
            SRES_SLOT_IQ_OFFSET_PREAMBLE,
            SRES_SLOT_FREQ_ERR_PREAMBLE,
            SRES_SLOT_RHO_PREAMBLE,                 // 20120530 추가됨
            SRES_SLOT_TIME_OFFSET_PREAMBLE,            // 20120118 추가됨
            SRES_SLOT_PEAK_CDE_PREAMBLE,
            SRES_SLOT_PEAK_CDE_CODE_INDEX_PREAMBLE,
            SRES_SLOT_PEAK_CDE_CODE_LEVEL_PREAMBLE,
            SRES_SLOT_PEAK_CDE_CODE_AXIS_PREAMBLE,
            SRES_SLOT_PREAMBLE_LENGTH,
            SRES_SLOT_PREAMBLE_INDEX,
            /// <summary>
            /// In the preamble group the active-channel count comes last, after the preamble length
            /// and index, not after RHO as in the other SLOT groups.
            /// </summary>
            SRES_SLOT_NUM_ACT_CH_PREAMBLE,

            SRES_SLOT_EVM_RMS_ALL1,
            SRES_SLOT_EVM_PEAK_ALL1,
            SRES_SLOT_MAG_ERR_ALL1,
            SRES_SLOT_PHASE_ERR_ALL1,
            SRES_SLOT_IQ_OFFSET_ALL1,
            SRES_SLOT_FREQ_ERR_ALL1,
            SRES_SLOT_RHO_ALL1,                 // 20120530 추가됨,
            SRES_SLOT_TIME_OFFSET_ALL1,               // 20120118 추가됨

            SRES_SLOT_EVM_RMS_ALL2,
            SRES_SLOT_EVM_PEAK_ALL2,
            SRES_SLOT_MAG_ERR_ALL2,
            SRES_SLOT_PHASE_ERR_ALL2,
            SRES_SLOT_IQ_OFFSET_ALL2,
            SRES_SLOT_FREQ_ERR_ALL2,
            SRES_SLOT_RHO_ALL2,                 // 20120530 추가됨
            SRES_SLOT_TIME_OFFSET_ALL2,               // 20120118 추가됨

            SRES_LATEST_NUM_ACT_CH_PILOT,
            SRES_LATEST_NUM_ACT_CH_MAC,
            SRES_LATEST_NUM_ACT_CH_DATA,
            SRES_LATEST_NUM_ACT_CH_PREAMBLE,
            SRES_LATEST_PREAMBLE_LEN,
            SRES_LATEST_PREAMBLE_MAC_INDEX,

            /// <summary>
            /// 아래는 V1에는 없지만, V2에서 Display 정보 추가를 위해서 만들어낸 결과 ID
            /// </summary>
            SRES_AVG_EVM_RMS_DISP,
            /// <summary>
            /// The three DISP groups share one 14-entry layout, the same as the AVG MAC group with
            /// its two timing and phase entries. They start at 308, 322 and 336, so a DISP ID is
            /// its counterpart in the previous DISP group plus 14.
            /// </summary>
            SRES_AVG_EVM_PEAK_DISP,
            SRES_AVG_MAG_ERR_DISP,
            SRES_AVG_PHASE_ERR_DISP,
            SRES_AVG_IQ_OFFSET_DISP,
            SRES_AVG_FREQ_ERR_DISP,
            SRES_AVG_RHO_DISP,
            SRES_AVG_TIME_OFFSET_DISP,            // 20120118 추가됨
            SRES_AVG_PEAK_CDE_DISP,
            SRES_AVG_PEAK_CDE_CODE_INDEX_DISP,
            SRES_AVG_PEAK_CDE_CODE_LEVEL_DISP,
            SRES_AVG_PEAK_CDE_CODE_AXIS_DISP,

            SRES_AVG_MAX_CH_TIMING_ERR_DISP,
            SRES_AVG_MAX_CH_PHASE_ERR_DISP,

            SRES_PK_EVM_RMS_DISP,
            SRES_PK_EVM_PEAK_DISP,
            SRES_PK_MAG_ERR_DISP,
            SRES_PK_PHASE_ERR_DISP,
            SRES_PK_IQ_OFFSET_DISP,
            SRES_PK_FREQ_ERR_DISP,
            SRES_PK_RHO_DISP,
            SRES_PK_TIME_OFFSET_DISP,             // 20120118 추가됨
            SRES_PK_PEAK_CDE_DISP,
            SRES_PK_PEAK_CDE_CODE_INDEX_DISP,
            SRES_PK_PEAK_CDE_CODE_LEVEL_DISP,
            SRES_PK_PEAK_CDE_CODE_AXIS_DISP,

            SRES_PK_MAX_CH_TIMING_ERR_DISP,
            SRES_PK_MAX_CH_PHASE_ERR_DISP,

            SRES_SLOT_EVM_RMS_DISP,
            SRES_SLOT_EVM_PEAK_DISP,
            SRES_SLOT_MAG_ERR_DISP,
            SRES_SLOT_PHASE_ERR_DISP,
            SRES_SLOT_IQ_OFFSET_DISP,
            SRES_SLOT_FREQ_ERR_DISP,
            SRES_SLOT_RHO_DISP,                 // 20120530 추가됨
            SRES_SLOT_TIME_OFFSET_DISP,               // 20120118 추가됨
            SRES_SLOT_PEAK_CDE_DISP,
            SRES_SLOT_PEAK_CDE_CODE_INDEX_DISP,
            SRES_SLOT_PEAK_CDE_CODE_LEVEL_DISP,
            SRES_SLOT_PEAK_CDE_CODE_AXIS_DISP,

            SRES_SLOT_MAX_CH_TIMING_ERR_DISP,
            SRES_SLOT_MAX_CH_PHASE_ERR_DISP,

            /// <summary>
            /// Its value, 350, equals the number of IDs listed before it because all values are
            /// implicit from 0. That holds only while it stays last and no member gets an explicit
            /// value, which lets it size a table indexed by these IDs.
            /// </summary>
            SRES_LAST_ENUM

#pragma warning restore 1591
        }
    }
}
