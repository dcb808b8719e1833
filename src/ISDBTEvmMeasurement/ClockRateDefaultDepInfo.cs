/*
 * Adjust derives the default ClockRate and its allowed range from the radio standard, the radio
 * bandwidth and the segment count, and FirstChange clears ClockRateeState. The bandwidth picks a
 * scale x of 1, 7/6 or 8/6, which multiplies every figure. The standard and the segment count pick
 * a base rate. The range is that rate times 0.9, floored, up to the rate times 1.1, ceiled. The
 * superior list names the segment-count, radio-bandwidth and clock-rate-state dependency classes.
 */
using System;

using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
	public class ClockRateDefaultDepInfo : DataObjDepInfo
	{
        #region Constructors

        public ClockRateDefaultDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IFrequencyParameter>("ClockRate"),
                data,
                m_superiors)
        {
            // The constructor caches the parameters that Adjust reads and writes. ClockRate is
            // both the parameter handed to the base and a field here.
            m_SegNum = data.SafeGet<IIntParameter>("Segment Num");
            m_clockRate = data.SafeGet<IFrequencyParameter>("ClockRate");
            m_clockRateState = data.SafeGet<IBooleanParameter>("ClockRateeState");
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // This runs after the base handling, so the state ends up false whatever the base
            // does. ClockRateStateDepInfo.Adjust sets it back to true.
            m_clockRateState.Value = false;
        }

        public override void Adjust()
        {
            // x stays 1 for any bandwidth value outside the three cases, so such values are scaled
            // like BW_6.
            double x = 1;
            switch ((ISDBTModeParamStateFactory.enumRadioBW)m_radioBW.Value)
            {
                case ISDBTModeParamStateFactory.enumRadioBW.BW_6:
                    x = 1;
                    break;
                case ISDBTModeParamStateFactory.enumRadioBW.BW_7:
                    x = 7.0 / 6.0;
                    break;
                case ISDBTModeParamStateFactory.enumRadioBW.BW_8:
                    x = 8.0 / 6.0;
                    break;
            }
            // A standard that matches none of the cases leaves the range and the value untouched.
            switch ((ISDBTModeParamStateFactory.enumRadioStd)m_radioStd.Value)
            {
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm:
                    {
                        int OFDM_Symbol_Length = 1;

                        // This finds the smallest power of two greater than 108 × SegNum + 1,
                        // capped at 2^16 by the 16 iterations. Example: SegNum 13 gives a
                        // threshold of 1405, so the doubling passes 1024 and stops at 2048.
                        for (int i = 0; i < 16; i++)
                        {
                            if (OFDM_Symbol_Length > (108 * m_SegNum.Value + 1))
                            {
                                break;
                            }
                            OFDM_Symbol_Length <<= 1;
                        }

                        // The order of the two assignments keeps MinValue from exceeding MaxValue
                        // in between. If the current minimum is already above the new maximum, the
                        // minimum is lowered first. Otherwise the maximum is set first, so a
                        // raised minimum never lands above the old maximum.
                        if (m_clockRate.MinValue > Math.Ceiling(x * 1.1 * OFDM_Symbol_Length * 250 * 1000 / 63))
                        {
                            m_clockRate.MinValue = Math.Floor(x * 0.9 * OFDM_Symbol_Length * 250 * 1000 / 63);
                            m_clockRate.MaxValue = Math.Ceiling(x * 1.1 * OFDM_Symbol_Length * 250 * 1000 / 63);
                        }
                        else
                        {
                            m_clockRate.MaxValue = Math.Ceiling(x * 1.1 * OFDM_Symbol_Length * 250 * 1000 / 63);
                            m_clockRate.MinValue = Math.Floor(x * 0.9 * OFDM_Symbol_Length * 250 * 1000 / 63);
                        }

                        // The centre value is left unrounded. With SegNum 13 and BW_6 it is 2048 ×
                        // 250000 / 63 ≈ 8126984.1, inside the range 7314285 to 8939683.
                        m_clockRate.Value = (x * OFDM_Symbol_Length * 250 * 1000 / 63);
                        break;
                    }
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTt:
                case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb:
                    {
                        // Only segment counts 3 and 1 are special here; every other count,
                        // including 13, uses the widest base rate.
                        switch (m_SegNum.Value)
                        {
                            case 3:
                                {
                                    if (m_clockRate.MinValue > Math.Ceiling(x * 1.28e8 * 1.1 / 63))
                                    {
                                        m_clockRate.MinValue = Math.Floor(x * 1.28e8 * 0.9 / 63);
                                        m_clockRate.MaxValue = Math.Ceiling(x * 1.28e8 * 1.1 / 63);
                                    }
                                    else
                                    {
                                        m_clockRate.MaxValue = Math.Ceiling(x * 1.28e8 * 1.1 / 63);
                                        m_clockRate.MinValue = Math.Floor(x * 1.28e8 * 0.9 / 63);
                                    }
                                    // The centre is a rounded constant near 1.28e8 / 63 ≈
                                    // 2031746.03, scaled by x. With BW_8 it becomes about
                                    // 2708994.7.
                                    m_clockRate.Value = x * 2031746;
                                    break;
                                }
                            case 1:
                                {
                                    if (m_clockRate.MinValue > Math.Ceiling(x * 64e6 * 1.1 / 63))
                                    {
                                        m_clockRate.MinValue = Math.Floor(x * 64e6 * 0.9 / 63);
                                        m_clockRate.MaxValue = Math.Ceiling(x * 64e6 * 1.1 / 63);
                                    }
                                    else
                                    {
                                        m_clockRate.MaxValue = Math.Ceiling(x * 64e6 * 1.1 / 63);
                                        m_clockRate.MinValue = Math.Floor(x * 64e6 * 0.9 / 63);
                                    }

                                    m_clockRate.Value = x * 1015873;
                                    break;
                                }
                            default:
                                {
                                    if (m_clockRate.MinValue > Math.Ceiling(x * 512e6 * 1.1 / 63))
                                    {
                                        m_clockRate.MinValue = Math.Floor(x * 512e6 * 0.9 / 63);
                                        m_clockRate.MaxValue = Math.Ceiling(x * 512e6 * 1.1 / 63);
                                    }
                                    else
                                    {
                                        m_clockRate.MaxValue = Math.Ceiling(x * 512e6 * 1.1 / 63);
                                        m_clockRate.MinValue = Math.Floor(x * 512e6 * 0.9 / 63);
                                    }

                                    // 8126984 matches 512e6 / 63, the same centre the ISDBTmm
                                    // branch reaches with a symbol length of 2048.
                                    m_clockRate.Value = x * 8126984;
                                    break;
                                }
                        }
                        break;
                    }
            }
        }
        #endregion

		#region Variables
		private static readonly Type[] m_superiors = new Type[]
		{
			typeof(SegNumDepInfo),
			typeof(ISDBRadioBWDepInfo),
			typeof(ClockRateStateDepInfo)
		};
		#endregion
		
		#region Member Variables 
		private IIntParameter m_SegNum;
		private IFrequencyParameter m_clockRate;
		private IBooleanParameter m_clockRateState;
		private IEnumParameter m_radioStd, m_radioBW;
		#endregion
	}
}
