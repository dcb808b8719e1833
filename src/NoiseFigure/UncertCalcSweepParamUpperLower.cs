/*
 * Works out the lower and upper limits of the uncertainty-calculation sweep for each DUT
 * parameter: NF, gain, input match and output match. NFUncertCalcSweepParamUpperLowerRule derives
 * the limits from the parameter's current value. NFUncertCalcSweepParamUpperLowerResolver wraps
 * such a rule, but once a user has typed limits for a parameter it returns those stored limits
 * instead. The resolver listens to the shared sweep Lower/Upper parameters, copies each edit into
 * a per-parameter store for the sweep type selected at that moment, and latches that type's
 * turn-off flag unless ChangingSweepParam is set. NFUncertCalcSweepParameters.UpdateUpperLower
 * sets ChangingSweepParam around its own writes, so limits it computes are stored without counting
 * as user entries.
 */
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// How to resolve the upper lower limits of sweep params.
    /// </summary>
    /// <remarks>
    /// This could be associated either with the sweep parameter group or with sweep parameters and ultimately we
    /// wnet with parameters.
    /// 
    /// Clearly this and IUncertCalcSweepParamUpperLower could be merged.
    /// </remarks>
    public class NFUncertCalcSweepParamUpperLowerResolver : IUncertCalcSweepParamUpperLowerResolver
    {
        /// <summary>
        /// Per-parameter store of the last limits written to the sweep Lower/Upper while that
        /// parameter was the sweep type. GetUpper and GetLower return these once the matching
        /// turn-off flag is set.
        /// </summary>
        IDoubleParameter m_DutNFUpper;
        IDoubleParameter m_DutNFLower;
        IDoubleParameter m_DutGainUpper;
        IDoubleParameter m_DutGainLower;
        IDoubleParameter m_DutInputMatchUpper;
        IDoubleParameter m_DutInputMatchLower;
        IDoubleParameter m_DutOutputMatchUpper;
        IDoubleParameter m_DutOutputMatchLower;

        /// <summary>
        /// When true, the matching parameter's limits come from the stored values above rather than
        /// from m_Rule. UpperLowerValueChanged only ever raises these to true and never writes
        /// false over true.
        /// </summary>
        IBooleanParameter m_TurnOffDutNFRule;
        IBooleanParameter m_TurnOffDutGainRule;
        IBooleanParameter m_TurnOffDutInputMatchRule;
        IBooleanParameter m_TurnOffDutOutputMatchRule;

        /// <summary>
        /// These read the same dictionary entries that NFUncertCalcSweepParameters reads, so both
        /// objects share one sweep type and one pair of limits.
        /// </summary>
        IEnumParameter m_SweepParamType;
        IDoubleParameter m_Lower;
        IDoubleParameter m_Upper;

        IUncertCalcSweepParamUpperLower m_Rule;                // Determines how to set the upper lower when the user is editing

        /// <summary>
        /// Indicates whether the VSA has suspended automatic upper/lower updates as a result of the user changing the sweep parameter
        /// </summary>
        public bool ChangingSweepParam { get; set; }

        /// <summary>
        /// Whether or not altering Lower or Upper parameters will result in altering the associated DUT parameters Lower/Upper values too.
        /// </summary>
        /// <remarks>
        /// Sort of - an active resolver will cause these kind of ripple through effects.  An inactive resolver will NOT.
        /// </remarks>
        public bool Active { get; set; }

        /// <summary>
        /// /// Initializes an instance of the <see cref="NFUncertCalcSweepParamUpperLowerResolver"/> class.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="rule"></param>
        public NFUncertCalcSweepParamUpperLowerResolver(BriroDor.InstInterfaces.IDataDictionary data, IUncertCalcSweepParamUpperLower rule)
        {
            m_Rule = rule;
            // Starts active and not mid-update, so the first user edit of Lower or Upper latches a
            // rule-off flag for the selected sweep type.
            Active = true;
            ChangingSweepParam = false;
            // InitDataObject must run before ConnectEvents, because ConnectEvents subscribes on
            // m_Upper and m_Lower and those fields are only filled here.
            InitDataObject(data);
            ConnectEvents();
        }

        void InitDataObject(BriroDor.InstInterfaces.IDataDictionary data)
        {
            m_DutNFUpper = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutNFUpper);
            m_DutNFLower = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutNFLower);
            m_DutGainUpper = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutGainUpper);
            m_DutGainLower = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutGainLower);
            m_DutInputMatchUpper = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutInputMatchUpper);
            m_DutInputMatchLower = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutInputMatchLower);
            m_DutOutputMatchUpper = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutOutputMatchUpper);
            m_DutOutputMatchLower = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcDutOutputMatchLower);

            m_TurnOffDutNFRule = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcTurnOffDutNFRule);
            m_TurnOffDutGainRule = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcTurnOffDutGainRule);
            m_TurnOffDutInputMatchRule = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcTurnOffDutInputMatchRule);
            m_TurnOffDutOutputMatchRule = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcTurnOffDutOutputMatchRule);

            m_SweepParamType = data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcSweepParamType);
            m_Upper = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamUpper);
            m_Lower = data.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepParamLower);
        }

        void ConnectEvents()
        {
            // Both parameters share one handler, and UpperLowerValueChanged tells them apart by
            // comparing the sender reference.
            m_Upper.ValueChanged += new EventHandler(UpperLowerValueChanged);
            m_Lower.ValueChanged += new EventHandler(UpperLowerValueChanged);
        }

        void UpperLowerValueChanged(object sender, EventArgs e)
        {
            // When inactive, edits to Lower/Upper reach neither the per-parameter store nor the
            // flags, and the crossing check below is also skipped.
            if (!Active)
            {
                return;
            }
         
            // Any sender other than m_Lower is treated as the upper limit.
            bool senderIsLower = (sender == m_Lower);
            double newVal = ((IDoubleParameter)sender).Value;
            
            // Only the four DUT sweep types have a case here. Any other value skips the store and
            // goes straight to the crossing check.
            switch ((NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value)
            {
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF:
                    if(senderIsLower)
                    {
                        m_DutNFLower.Value = newVal;
                    }
                    else
                    {
                        m_DutNFUpper.Value = newVal;
                    }
                    // The flag is only raised. A user edit (ChangingSweepParam false) sets it
                    // true, while an automatic write from UpdateUpperLower (ChangingSweepParam
                    // true) writes false over false. For example, a user typing Upper = 3 while
                    // sweeping NF stores m_DutNFUpper = 3 and switches off the NF rule for later
                    // GetUpper calls.
                    if (!m_TurnOffDutNFRule.Value)
                    {
                        m_TurnOffDutNFRule.Value = !ChangingSweepParam;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:
                    if(senderIsLower)
                    {
                        m_DutGainLower.Value = newVal;
                    }
                    else
                    {
                        m_DutGainUpper.Value = newVal;
                    }
                    if (!m_TurnOffDutGainRule.Value)
                    {
                        m_TurnOffDutGainRule.Value = !ChangingSweepParam;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                    if(senderIsLower)
                    {
                        m_DutInputMatchLower.Value = newVal;
                    }
                    else
                    {
                        m_DutInputMatchUpper.Value = newVal;
                    }
                    if (!m_TurnOffDutInputMatchRule.Value)
                    {
                        m_TurnOffDutInputMatchRule.Value = !ChangingSweepParam;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    if(senderIsLower)
                    {
                        m_DutOutputMatchLower.Value = newVal;
                    }
                    else
                    {
                        m_DutOutputMatchUpper.Value = newVal;
                    }
                    if (!m_TurnOffDutOutputMatchRule.Value)
                    {
                        m_TurnOffDutOutputMatchRule.Value = !ChangingSweepParam;
                    }
                    break;
            }

            //Sanity check - don't let the upper/lower cross over
            if(m_Lower.Value > m_Upper.Value)
            {
                // The edited value wins and the other limit is pushed 0.1 away. For example,
                // setting Lower to 5 while Upper is 4 makes Upper 5.1. If that write raises
                // ValueChanged, this handler runs again for the other parameter and stores it as
                // well.
                if(senderIsLower)
                {
                    m_Upper.Value = m_Lower.Value + 0.1;
                }
                else
                {
                    m_Lower.Value = m_Upper.Value - 0.1;
                }
            }
        }

        /// <summary>
        /// /// Equivalent of the IUncertCalcSweepParamUpperLower GetUpper method, however checks for directly
        /// entered DUT param override values first.
        /// </summary>
        /// <param name="sweepParam"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public double GetUpper(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParam, double val)
        {
            // An inactive resolver leaves the limits where they are by returning the current sweep
            // Upper.
            if (!Active)
            {
                return m_Upper.Value;
            }

            // Should we used the earlier directly entered rule?
            bool execMainRule = true;
            double overrideVal = 0;

            // Unknown types fall into the NF case, matching how
            // NFUncertCalcSweepParamUpperLowerRule treats them.
            switch (sweepParam)
            {
                default:
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF:
                    if(m_TurnOffDutNFRule.Value)
                    {
                        overrideVal = m_DutNFUpper.Value;
                        execMainRule = false;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:
                    if(m_TurnOffDutGainRule.Value)
                    {
                        overrideVal = m_DutGainUpper.Value;
                        execMainRule = false;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                    if(m_TurnOffDutInputMatchRule.Value)
                    {
                        overrideVal = m_DutInputMatchUpper.Value;
                        execMainRule = false;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    if(m_TurnOffDutOutputMatchRule.Value)
                    {
                        overrideVal = m_DutOutputMatchUpper.Value;
                        execMainRule = false;
                    }
                    break;
            }

            // Stored user limits take priority. Otherwise the rule derives the limit from val, the
            // DUT parameter's current value as passed by UpdateUpperLower.
            if(!execMainRule)
            {
                return overrideVal;
            }
            else
            {
                return m_Rule.GetUpper(sweepParam, val);
            }
        }

        /// <summary>
        /// Equivalent of the IUncertCalcSweepParamUpperLower GetLower method, however checks for directly
        /// entered DUT param override values first.
        /// </summary>
        /// <param name="sweepParam"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public double GetLower(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParam, double val)
        {
            
            // Mirrors GetUpper: an inactive resolver returns the current Lower, a raised flag
            // returns the stored lower value, and otherwise the rule is asked.
            if(!Active)
            {
                return m_Lower.Value;
            }
            
            // Should we used the earlier directly entered rule?
            bool execMainRule = true;
            double overrideVal = 0;

            switch (sweepParam)
            {
                default:
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF:
                    if (m_TurnOffDutNFRule.Value)
                    {
                        overrideVal = m_DutNFLower.Value;
                        execMainRule = false;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:
                    if (m_TurnOffDutGainRule.Value)
                    {
                        overrideVal = m_DutGainLower.Value;
                        execMainRule = false;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                    if (m_TurnOffDutInputMatchRule.Value)
                    {
                        overrideVal = m_DutInputMatchLower.Value;
                        execMainRule = false;
                    }
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    if (m_TurnOffDutOutputMatchRule.Value)
                    {
                        overrideVal = m_DutOutputMatchLower.Value;
                        execMainRule = false;
                    }
                    break;
            }

            if(!execMainRule)
            {
                return overrideVal;
            }
            else
            {
                return m_Rule.GetLower(sweepParam, val);
            }
         }
    }

    /// <summary>
    /// How to resolve the upper/lower limits of sweep params.
    /// </summary>
    public class NFUncertCalcSweepParamUpperLowerRule : IUncertCalcSweepParamUpperLower
    {
        /// <summary>
        /// Gets the lower sweep value bsed on the input (to the uncertainty table rule priot to sweeping) current value
        /// </summary>
        /// <param name="sweepParamType"></param>
        /// <param name="currVal"></param>
        /// <returns></returns>
        public double GetLower(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParamType, double currVal)
        {
            double lowerBound;

            // Match types use a band that is piecewise in currVal, while NF, gain and any other
            // type use ±50% of currVal.
            switch (sweepParamType)
            {
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    if (currVal < 0)
                    {
                        // For negative values the multipliers swap (1.5 here, 0.5 in GetUpper) so
                        // that lower stays below upper. For example, currVal -0.4 gives -0.6 to
                        // -0.2.
                        lowerBound = 1.5 * currVal;
                    }
                    else if (currVal <= 0.6 && currVal >= 0)
                    {
                        lowerBound = 0.5 * currVal;
                    }
                    else if (currVal <= 1)
                    {
                        // This equals 1.75*currVal - 0.75, the mirror of GetUpper's 0.75 +
                        // 0.25*currVal about currVal. For example, currVal 0.8 gives 0.65 against
                        // an upper of 0.95. Both pieces meet the 0.5x/1.5x piece at 0.6 (giving
                        // 0.3 and 0.9), and both reach exactly 1 at currVal 1.
                        lowerBound = 2 * currVal - (0.75 + 0.25 * currVal);
                    }
                    else
                    {
                        // Above 1 this piece comes first and GetUpper mirrors it about currVal.
                        // For example, currVal 2 gives 1.5 against an upper of 2.5.
                        lowerBound = 0.5 + 0.5 * currVal;
                    }
                    break;
                default: // = UncertaintyCalcSweepParamType.DutNF - similar type behavior as others though
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:      
                    // For example, gain 20 gives 10 to 30, and gain -4 gives -6 to -2 through the
                    // branch below. A currVal of 0 gives 0 for both limits.
                    if (currVal >= 0)
                    {
                        lowerBound = 0.5 * currVal;
                    }
                    else
                    {
                        lowerBound = 1.5 * currVal;
                    }
                    break;
            }

            return lowerBound;
        }

        /// <summary>
        /// Gets the upper sweep value bsed on the input (to the uncertainty table rule priot to sweeping) current value
        /// </summary>
        /// <param name="sweepParamType"></param>
        /// <param name="currVal"></param>
        /// <returns></returns>
        public double GetUpper(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParamType, double currVal)
        {
            double upperBound;

            switch (sweepParamType)
            {
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    if (currVal < 0)
                    {
                        // Mirrors GetLower branch for branch, so in every match piece the upper
                        // and lower limits sit the same distance from currVal.
                        upperBound = 0.5 * currVal;
                    }
                    else if (currVal <= 0.6 && currVal >= 0)
                    {
                        upperBound = 1.5 * currVal;
                    }
                    else if (currVal <= 1)
                    {
                        upperBound = 0.75 + 0.25 * currVal;
                    }
                    else
                    {
                        // This equals 1.5*currVal - 0.5, which is 2*currVal minus GetLower's 0.5 +
                        // 0.5*currVal.
                        upperBound = 2 * currVal - (0.5 + 0.5 * currVal);
                    }
                    break;
                default: // = case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF:      
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:      
                    if (currVal >= 0)
                    {
                        upperBound = 1.5 * currVal;
                    }
                    else
                    {
                        upperBound = 0.5 * currVal;
                    }
                    break;
            }

            return upperBound;
        }
    }
}
