/*
 * Keeps the combined WLAN measurement's burst-related parameters in an IDataDictionary consistent
 * with each other. Each class wraps one parameter or parameter array, found by its key. It passes
 * the base a static list of the dep-info types it ranks below. It then rewrites its own value in
 * FirstChange or Adjust from other entries read through _data.SafeGet. Scalar start and stop burst
 * numbers are clamped against BurstCount and their start value. The 36-entry state and index
 * arrays are rebuilt from those numbers and from a step of 3 or 5. Limits and reference bandwidth
 * are chosen by RadioStd. Most Adjust overrides do nothing while _dependencyResolver.Instigator is
 * null.
 */
using System;
using System.Resources;



using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;


using BriroDor.PlatformDatabase;
using System.Windows.Forms;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CombinedWlan
{
	/// <summary>
	/// Wraps the BurstCount integer parameter. The start and stop burst classes name it as a
	/// superior and read it as their upper bound; it lists no superiors of its own.
	/// </summary>
	public class BurstsNumDepInfo : DataObjDepInfo
	{
		public BurstsNumDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("BurstCount"), data)
		{
		}
        /// <summary>
        /// Left empty, so a first change to BurstCount is not rewritten here; the bounding is done
        /// by the classes that read it.
        /// </summary>
        public override void FirstChange()
        {
        }
    }

    /// <summary>
    /// Keeps TxPowerStartBurst from exceeding BurstCount and ranks below BurstsNumDepInfo.
    /// </summary>
    public class TxPowerStartBurstDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static, so one array is shared by every instance; it is handed to the base constructor
        /// as the list of superior dep-info types.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] {typeof(BurstsNumDepInfo)};
        public TxPowerStartBurstDepInfo(IDataDictionary data) : 
            base(
            data.SafeGet<IIntParameter>("TxPowerStartBurst"),
            data,
            m_superiors)
        {
        }
        /// <summary>
        /// Clamps the wrapped TxPowerStartBurst parameter (_externalObj, supplied to the base) down
        /// to BurstCount. For example, a count of 8 with a start of 11 gives a start of 8. Values
        /// at or below the count, including zero or negatives, are left unchanged.
        /// </summary>
        public override void FirstChange()
        {
            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
            }
        }

        /// <summary>
        /// Applies the same upper clamp as FirstChange, but only once the resolver reports an
        /// instigator.
        /// </summary>
        public override void Adjust()
        {
            // With no instigator the start value is left exactly as it is.
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
            }
        }
    }

    /// <summary>
    /// Keeps TxPowerStopBurst between TxPowerStartBurst and BurstCount, and ranks below both the
    /// count class and the start class.
    /// </summary>
    public class TxPowerStopBurstDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(BurstsNumDepInfo), typeof(TxPowerStartBurstDepInfo) };
        public TxPowerStopBurstDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IIntParameter>("TxPowerStopBurst"),
            data,
            m_superiors)
        {
        }
        /// <summary>
        /// Checks the upper bound before the lower one. With count 10 and start 4: a stop of 12
        /// becomes 10, a stop of 2 becomes 4, and a stop of 6 stays 6.
        /// </summary>
        public override void FirstChange()
        {
            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter burstStart = (IIntParameter)_data.SafeGet("TxPowerStartBurst");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
                // Returning here means a stop pulled down to BurstCount is not then compared with
                // the start, so the count wins over the start when the two conflict.
                return;
            }

            if (changed.Value < burstStart.Value)
            {
                changed.Value = burstStart.Value;
            }
        }

        /// <summary>
        /// Same two-step clamp as FirstChange, run only when an instigator is set.
        /// </summary>
        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter burstStart = (IIntParameter)_data.SafeGet("TxPowerStartBurst");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
                // As in FirstChange, a stop lowered to the count skips the start check.
                return;
            }

            if (changed.Value < burstStart.Value)
            {
                changed.Value = burstStart.Value;
            }
        }

    }

    /// <summary>
    /// Applies the start-burst clamp to the TxOutputStartBurst key, bounding it by BurstCount.
    /// </summary>
    public class TOSpecStartBurstDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(BurstsNumDepInfo) };
        public TOSpecStartBurstDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IIntParameter>("TxOutputStartBurst"),
            data,
            m_superiors)
        {
        }
        /// <summary>
        /// Lowers TxOutputStartBurst to BurstCount when it is larger; smaller values are kept.
        /// </summary>
        public override void FirstChange()
        {
            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
            }
        }

        /// <summary>
        /// Repeats the FirstChange clamp, gated on an instigator being present.
        /// </summary>
        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
            }
        }

    }

    /// <summary>
    /// Bounds the TxOutputToBurst key between TxOutputStartBurst and BurstCount. The
    /// output-spectrum state classes read the same two keys as their range.
    /// </summary>
    public class TOSpecStopBurstDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(BurstsNumDepInfo), typeof(TOSpecStartBurstDepInfo) };
        public TOSpecStopBurstDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IIntParameter>("TxOutputToBurst"),
            data,
            m_superiors)
        {
        }
        /// <summary>
        /// Upper bound first, then lower; for example, count 20, start 5 and stop 3 gives a stop of
        /// 5.
        /// </summary>
        public override void FirstChange()
        {
            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter burstStart = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
                return;
            }

            if (changed.Value < burstStart.Value)
            {
                changed.Value = burstStart.Value;
            }
        }

        /// <summary>
        /// Same ordered clamp as FirstChange, run only when an instigator is set.
        /// </summary>
        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter burstStart = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
                return;
            }

            if (changed.Value < burstStart.Value)
            {
                changed.Value = burstStart.Value;
            }
        }
    }

	/// <summary>
	/// Forwards the data dictionary, key name and dep-info name to the base, with a null string
	/// array as the third argument; it adds no overrides.
	/// </summary>
	public class ParameterArraySupDepInfo : ParameterArrayDepInfo
	{
		public ParameterArraySupDepInfo(IDataDictionary data, string keyName, string depInfoName)
			: base(data, keyName, (string[])null, depInfoName)
		{
		}
	}

	/// <summary>
	/// Wraps BurstCenterFreqArray with an empty superiors list; CwlanCenterFreqDepInfo names this
	/// type as its superior.
	/// </summary>
	public class BurstCenterFreqArrayDepInfo : ParameterArrayDepInfo
	{
		static private System.Type[] m_superiors = {};
		public BurstCenterFreqArrayDepInfo(IDataDictionary data)
			: base((IParameterArray)data.SafeGet<IFrequencyParameterArray>("BurstCenterFreqArray"), data, m_superiors)
		{
		}

        /// <summary>
        /// Empty, so a first change to the frequency array is not rewritten by this class.
        /// </summary>
        public override void FirstChange()
        {
        }
	}

    /// <summary>
    /// Rebuilds the 36-entry TxPowerBurstStateArray from TxPowerStartBurst and TxPowerStopBurst,
    /// ranking below both bounded classes.
    /// </summary>
    public class TxPowerBurstStateDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] {typeof(TxPowerStartBurstDepInfo),
                                                                            typeof(TxPowerStopBurstDepInfo)
                                                                        };

        public TxPowerBurstStateDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter start = (IIntParameter)_data.SafeGet("TxPowerStartBurst");
            IIntParameter stop = (IIntParameter)_data.SafeGet("TxPowerStopBurst");
            IBooleanParameterArray burstState = (IBooleanParameterArray)_data.SafeGet("TxPowerBurstStateArray");

            // Index i stands for the 1-based burst number i+1, and entries inside the inclusive
            // start..stop range become true. For example, start 3 and stop 5 set indexes 2, 3 and
            // 4. The loop always covers 36 entries, whatever BurstCount holds.
            for (int i = 0; i < 36; i++)
            {
                int current = i + 1;
                if (current < start.Value || current > stop.Value)
                {
                    burstState[i].Value = false;
                }
                else
                {
                    burstState[i].Value = true;
                }
            }
        }
    }

    /// <summary>
    /// Wraps the FartherOffsetEnable boolean. Four array classes in this file rank below it and use
    /// a step of 5 when it is true and 3 when it is false.
    /// </summary>
    public class FartherOffsetEnableDepInfo : DataObjDepInfo
    {
        public FartherOffsetEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("FartherOffsetEnable"), data)
        {
        }
        public override void FirstChange()
        {
        }

    }

    /// <summary>
    /// Marks which bursts of the output-spectrum range are used, stepping from the start burst; it
    /// ranks below the start, stop and FartherOffsetEnable classes.
    /// </summary>
    public class TxOutputBurstStateDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] {typeof(TOSpecStartBurstDepInfo),
                                                                            typeof(TOSpecStopBurstDepInfo),
                                                                            typeof(FartherOffsetEnableDepInfo)
                                                                        };

        public TxOutputBurstStateDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("TxOutputBurstStateArray"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter start = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
            IIntParameter stop = (IIntParameter)_data.SafeGet("TxOutputToBurst");
            IBooleanParameter fartherOffset = (IBooleanParameter)_data.SafeGet("FartherOffsetEnable");
            IBooleanParameterArray txOutputBurstState = (IBooleanParameterArray)_data.SafeGet("TxOutputBurstStateArray");

            // The step between selected bursts is 5 when FartherOffsetEnable is true and 3
            // otherwise; the unit comments are kept as written.
            int deltaInterval = 3; //3us
            if (fartherOffset.Value)
            {
                deltaInterval = 5; //5us
            }else
            {
                deltaInterval = 3; //3us
            }

            for (int i = 0; i < 36; i++)
            {
                int current = i + 1;
                // Bursts outside the inclusive TxOutputStartBurst..TxOutputToBurst range are
                // always false.
                if (current < start.Value || current > stop.Value)
                {
                    txOutputBurstState[i].Value = false;
                }
                else
                {
                    // Keeps every step-th burst counted from the start. With start 2 and stop 12,
                    // a step of 3 sets bursts 2, 5, 8 and 11, while a step of 5 sets 2, 7 and 12.
                    // Here current is never below start, so the modulus operand is never negative.
                    if (((current - start.Value) % deltaInterval) == 0)
                    {
                        txOutputBurstState[i].Value = true;
                    }else
                    {
                        txOutputBurstState[i].Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same stepped burst pattern as TxOutputBurstStateDepInfo, but also ranks below
    /// RadioStdDepInfo, because the selected bursts are kept only for some radio standards.
    /// </summary>
    public class TxOutputOffsetCStateDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] {typeof(TOSpecStartBurstDepInfo),
                                                                            typeof(TOSpecStopBurstDepInfo),
                                                                            typeof(FartherOffsetEnableDepInfo),
                                                                            typeof(RadioStdDepInfo)
                                                                        };

        public TxOutputOffsetCStateDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("TxOutputOffsetCStateArray"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter start = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
            IIntParameter stop = (IIntParameter)_data.SafeGet("TxOutputToBurst");
            IBooleanParameter fartherOffset = (IBooleanParameter)_data.SafeGet("FartherOffsetEnable");
            IBooleanParameterArray txOutputCOffsetState = (IBooleanParameterArray)_data.SafeGet("TxOutputOffsetCStateArray");
            // Reads RadioStd through DDUtil.ExtractEnumVal and casts it to the factory's enum, so
            // it can be compared with the G_OFDM and G_DSSS values below.
            WlanModeParamFactory.RadioStd radioStd = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");

            int deltaInterval = 3; //3us
            if (fartherOffset.Value)
            {
                deltaInterval = 5; //5us
            }
            else
            {
                deltaInterval = 3; //3us
            }

            for (int i = 0; i < 36; i++)
            {
                int current = i + 1;
                if (current < start.Value || current > stop.Value)
                {
                    txOutputCOffsetState[i].Value = false;
                }
                else
                {
                    if (((current - start.Value) %deltaInterval ) == 0)
                    {
                        // A step position becomes true only for G_OFDM or G_DSSS, or when farther
                        // offsets are on. Any other standard with FartherOffsetEnable false leaves
                        // the whole array false.
                        if (radioStd == WlanModeParamFactory.RadioStd.G_OFDM
                            || radioStd == WlanModeParamFactory.RadioStd.G_DSSS
                            || fartherOffset.Value)
                        {
                            txOutputCOffsetState[i].Value = true;
                        }else
                        {
                            txOutputCOffsetState[i].Value = false;
                        }
                    }else
                    {
                        txOutputCOffsetState[i].Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the D-offset state array, which can only hold true entries when FartherOffsetEnable
    /// is on; it ranks below the output start, stop and farther-offset classes.
    /// </summary>
    public class TxOutputOffsetDStateDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] {typeof(TOSpecStartBurstDepInfo),
                                                                            typeof(TOSpecStopBurstDepInfo),
                                                                            typeof(FartherOffsetEnableDepInfo)
                                                                        };

        public TxOutputOffsetDStateDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("TxOutputOffsetDStateArray"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter start = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
            IIntParameter stop = (IIntParameter)_data.SafeGet("TxOutputToBurst");
            IBooleanParameter fartherOffset = (IBooleanParameter)_data.SafeGet("FartherOffsetEnable");
            IBooleanParameterArray dOffsetState = (IBooleanParameterArray)_data.SafeGet("TxOutputOffsetDStateArray");

            int deltaInterval = 3; //3us
            if (fartherOffset.Value)
            {
                deltaInterval = 5; //5us
            }
            else
            {
                deltaInterval = 3; //3us
            }

            for (int i = 0; i < 36; i++)
            {
                int current = i + 1;
                if (current < start.Value || current > stop.Value)
                {
                    dOffsetState[i].Value = false;
                }else
                {
                    // With FartherOffsetEnable false, every in-range entry is set false, so the
                    // step of 3 computed above is never used in this method.
                    if (fartherOffset.Value)
                    {
                        // With farther offsets on, the step is 5. For example, start 1 and stop 11
                        // set bursts 1, 6 and 11 true.
                        if (((current - start.Value) % deltaInterval) == 0)
                        {
                            dOffsetState[i].Value = true;
                        }else
                        {
                            dOffsetState[i].Value = false;
                        }
                    }else
                    {
                        dOffsetState[i].Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills TxOutputSegStartIndexArray from the step alone; the start and stop burst numbers are
    /// not read, so it ranks only below FartherOffsetEnableDepInfo.
    /// </summary>
    public class TxOutputSegStartIndexDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] {typeof(FartherOffsetEnableDepInfo)
                                                                        };

        public TxOutputSegStartIndexDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IIntParameterArray>("TxOutputSegStartIndexArray"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IBooleanParameter fartherOffset = (IBooleanParameter)_data.SafeGet("FartherOffsetEnable");
            IIntParameterArray segStartIdx = (IIntParameterArray)_data.SafeGet("TxOutputSegStartIndexArray");

            int deltaInterval = 3; //3us
            if (fartherOffset.Value)
            {
                deltaInterval = 5; //5us
            }
            else
            {
                deltaInterval = 3; //3us
            }

            for (int i = 0; i < 36; i++)
            {

                // Integer division groups indexes into runs of step length, and each run moves the
                // value up by 36. With step 3, indexes 0–2 give 0, 3–5 give 36, and index 35 gives
                // 396. With step 5, indexes 0–4 give 0 and index 35 gives 252.
                segStartIdx[i].Value = (i / deltaInterval) * 36;
            }

        }
    }

    /// <summary>
    /// Clamps EvmStartBurst to BurstCount in the same way as the TxPower start class.
    /// </summary>
    public class ModStartBurstDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(BurstsNumDepInfo) };
        public ModStartBurstDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IIntParameter>("EvmStartBurst"),
            data,
            m_superiors)
        {
        }
        /// <summary>
        /// Lowers EvmStartBurst to BurstCount when it is larger, for example 40 to 36 when the
        /// count is 36.
        /// </summary>
        public override void FirstChange()
        {
            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
            }
        }

        /// <summary>
        /// Same clamp, run only when the resolver has an instigator.
        /// </summary>
        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
            }
        }

    }

    /// <summary>
    /// Keeps EvmStopBurst between EvmStartBurst and BurstCount, with the count check first, and
    /// ranks below the count and EVM start classes.
    /// </summary>
    public class ModStopBurstDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(BurstsNumDepInfo), typeof(ModStartBurstDepInfo) };
        public ModStopBurstDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IIntParameter>("EvmStopBurst"),
            data,
            m_superiors)
        {
        }
        /// <summary>
        /// A stop above the count returns right after being lowered, without the start comparison.
        /// </summary>
        public override void FirstChange()
        {
            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter burstStart = (IIntParameter)_data.SafeGet("EvmStartBurst");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
                return;
            }

            if (changed.Value < burstStart.Value)
            {
                changed.Value = burstStart.Value;
            }
        }

        /// <summary>
        /// Repeats the ordered clamp of FirstChange, gated on an instigator.
        /// </summary>
        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter burstCount = (IIntParameter)_data.SafeGet("BurstCount");
            IIntParameter burstStart = (IIntParameter)_data.SafeGet("EvmStartBurst");
            IIntParameter changed = (IIntParameter)_externalObj;

            if (changed.Value > burstCount.Value)
            {
                changed.Value = burstCount.Value;
                return;
            }

            if (changed.Value < burstStart.Value)
            {
                changed.Value = burstStart.Value;
            }
        }

    }

    /// <summary>
    /// Rebuilds the 36-entry EvmBurstStateArray from the EVM start and stop bursts, in the same way
    /// as the TxPower state array.
    /// </summary>
    public class ModBurstStateDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] {typeof(ModStartBurstDepInfo),
                                                                            typeof(ModStopBurstDepInfo)
                                                                        };

        public ModBurstStateDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("EvmBurstStateArray"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IIntParameter start = (IIntParameter)_data.SafeGet("EvmStartBurst");
            IIntParameter stop = (IIntParameter)_data.SafeGet("EvmStopBurst");
            IBooleanParameterArray burstState = (IBooleanParameterArray)_data.SafeGet("EvmBurstStateArray");

            // Burst number i+1 is true when it lies within start..stop inclusive; for example,
            // start 1 and stop 36 set all 36 entries true.
            for (int i = 0; i < 36; i++)
            {
                int current = i + 1;
                if (current < start.Value || current > stop.Value)
                {
                    burstState[i].Value = false;
                }
                else
                {
                    burstState[i].Value = true;
                }
            }
        }
    }

    /// <summary>
    /// Sets the frequency parameter under the RefChannelBandwodth key from RadioStd, ranking below
    /// RadioStdDepInfo.
    /// </summary>
    public class RefChannelBandWidthDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(RadioStdDepInfo) };

        public RefChannelBandWidthDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IFrequencyParameter>("RefChannelBandwodth"),
            data,
            m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IFrequencyParameter refChanBandWidth = (IFrequencyParameter)_data.SafeGet("RefChannelBandwodth");
            WlanModeParamFactory.RadioStd radioStd = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            // Chooses 18e6 for G_DSSS or G_OFDM and 22e6 for every other standard, overwriting any
            // value the parameter held whenever it runs with an instigator.
            if (radioStd == WlanModeParamFactory.RadioStd.G_DSSS
                || radioStd == WlanModeParamFactory.RadioStd.G_OFDM)
            {
                refChanBandWidth.Value = 18e6;// 18MHz
            }else
            {
                refChanBandWidth.Value = 22e6;//22MHz
            }
        }

    }

    /// <summary>
    /// Drives the "Center Frequency" parameter from BurstCenterFreqArray, ranking below its
    /// dep-info.
    /// </summary>
    public class CwlanCenterFreqDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(BurstCenterFreqArrayDepInfo) };

        public CwlanCenterFreqDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IFrequencyParameter>("Center Frequency"),
            data,
            m_superiors)
        {
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            IFrequencyParameter centerFreq = (IFrequencyParameter)_data.SafeGet("Center Frequency");

            IFrequencyParameterArray burstCenterFreq = (IFrequencyParameterArray)_data.SafeGet("BurstCenterFreqArray");
            // Only element 0 is copied, so later burst frequencies never affect the center
            // frequency.
            centerFreq.Value = burstCenterFreq[0].Value;
        }

    }

    /// <summary>
    /// Wraps BurstAttenuationArray; the base gets only the array, with no data dictionary or
    /// superiors.
    /// </summary>
    public class BurstAttenDepInfo : ParameterArrayDepInfo
    {
        public BurstAttenDepInfo(IDataDictionary data) :
            base(data.SafeGet<IRelativeAmplitudeParameterArray>("BurstAttenuationArray"))
        {
        }

        /// <summary>
        /// Runs with the index of the changed element and raises any value strictly between 0 and
        /// 20 to 20. For example, 5 becomes 20, while 0, negative values, 20 and 25 stay as they
        /// are.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Indexes outside 0..36 return before the array is read.
            if (indexThatChanged < 0 || indexThatChanged > 36)
            {
                return;
            }

            IRelativeAmplitudeParameterArray burstAtten = (IRelativeAmplitudeParameterArray)_externalObj;
            if (burstAtten[indexThatChanged].Value > 0d
                && burstAtten[indexThatChanged].Value < 20)
            {
                burstAtten[indexThatChanged].Value = 20;
            }
        }
    }

    /// <summary>
    /// Wraps the RadioStd enum parameter, which the reference bandwidth, C-offset state and offset
    /// limit classes list as a superior.
    /// </summary>
    public class RadioStdDepInfo : DataObjDepInfo
    {
        public RadioStdDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IEnumParameter>("RadioStd"),
            data)
        {
        }

        public override void FirstChange()
        {
            //RefChannelBandWidthDepInfo  handles this logic
        }

    }

    /// <summary>
    /// Writes the first five entries of TxOutputOffsetLimitArray according to RadioStd, ranking
    /// below RadioStdDepInfo.
    /// </summary>
    public class TxOutputOffsetLimitArrayDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_superiors = new System.Type[] { typeof(RadioStdDepInfo) };

        public TxOutputOffsetLimitArrayDepInfo(IDataDictionary data) :
            base(
            data.SafeGet<IRelativeAmplitudeParameterArray>("TxOutputOffsetLimitArray"),
            data,
            m_superiors)
        {
        }

        public override void Adjust()
        {
            // No instigator check comes before these writes, so the five limits are rewritten on
            // every call.
            WlanModeParamFactory.RadioStd radioStd = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            IRelativeAmplitudeParameterArray limitArray = (IRelativeAmplitudeParameterArray)_externalObj;
            // G_DSSS and G_OFDM get 0, -20, -28, -40 and -50. Every other standard gets -30
            // followed by four entries of -50. Entries after index 4 are not touched.
            if (radioStd == WlanModeParamFactory.RadioStd.G_DSSS
                || radioStd == WlanModeParamFactory.RadioStd.G_OFDM)
            {
                limitArray[0].Value = 0d;
                limitArray[1].Value = -20d;
                limitArray[2].Value = -28d;
                limitArray[3].Value = -40d;
                limitArray[4].Value = -50d;

            }
            else
            {
                limitArray[0].Value = -30d;
                limitArray[1].Value = -50d;
                limitArray[2].Value = -50d;
                limitArray[3].Value = -50d;
                limitArray[4].Value = -50d;
            }
        }
    }

}
