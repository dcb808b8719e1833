/*
 * Links display parameters so that editing one updates the ones that depend on it. A manual change
 * to the reference value or the scale division turns auto scaling off. The reference level offset
 * drives its on/off state, a UI copy of the offset, and the limits and value of the reference
 * value. The offset classes read their parameters from a data dictionary by key; the UI copy and
 * the state are optional and are skipped when absent. RefLevelOffsetDepInfo runs the base UI
 * update first, then recomputes the reference value range, and reacts differently depending on
 * which dependency started the change.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class RefValueDepInfo : DataObjDepInfo
    {
        IAmplitudeParameter m_refValue;
        IBooleanParameter m_autoScaling;
        public RefValueDepInfo(IAmplitudeParameter refValue, IBooleanParameter autoScaling)
            : base(refValue)
        {
            m_refValue = refValue;
            m_autoScaling = autoScaling;
        }

        /// <summary>
        /// The first change made to the reference value switches auto scaling off, so auto scaling
        /// does not overwrite the value that was just set.
        /// </summary>
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    public class ScaleDivDepInfo : DataObjDepInfo
    {
        IRelativeAmplitudeParameter m_scaleDiv;
        IBooleanParameter m_autoScaling;

        public ScaleDivDepInfo(IRelativeAmplitudeParameter scaleDiv, IBooleanParameter autoScaling)
            : base(scaleDiv)
        {
            m_scaleDiv = scaleDiv;
            m_autoScaling = autoScaling;
        }

        /// <summary>
        /// As with the reference value, the first change to the scale division switches auto
        /// scaling off.
        /// </summary>
        public override void FirstChange()
        {
            m_autoScaling.Value = false;
        }
    }

    public class RefLevelOffsetDepInfoBase : DataObjDepInfo
    {
        protected IRelativeAmplitudeParameter m_refLevelOffset;
        protected IRelativeAmplitudeParameter m_refLevelOffsetUI;
        protected IBooleanParameter m_refLevelOffsetState;

        /// <summary>
        /// The state dependency's type name is passed to the base constructor as this dependency's
        /// list of superiors.
        /// </summary>
        private static string[] m_superiors = { typeof(RefLevelOffsetStateDepInfo).Name };
        /// <summary>
        /// The offset is fetched with SafeGet under "ReferenceLevelOffset". The UI copy and the
        /// state are fetched with SafeGetIfExists, so either may be null.
        /// </summary>
        public RefLevelOffsetDepInfoBase(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IParameter>("ReferenceLevelOffset"), data, m_superiors)
        {
            m_refLevelOffset = (IRelativeAmplitudeParameter)ExternalObject;
            m_refLevelOffsetUI = data.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            m_refLevelOffsetState = data.SafeGetIfExists<IBooleanParameter>("ReferenceLevelOffsetState");
        }



        public RefLevelOffsetDepInfoBase(IRelativeAmplitudeParameter param, BriroDor.InstInterfaces.IDataDictionary data)
            : base(param, data, m_superiors)
        {
            m_refLevelOffset = param;
            m_refLevelOffsetUI = data.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            m_refLevelOffsetState = data.SafeGetIfExists<IBooleanParameter>("ReferenceLevelOffsetState");
        }

        /// <summary>
        /// A nonzero offset switches the state on when a state parameter exists. A zero offset
        /// leaves the state unchanged. The UI copy is refreshed in either case.
        /// </summary>
        public override void FirstChange()
        {
            if (m_refLevelOffsetState != null && m_refLevelOffset.Value != 0)
                m_refLevelOffsetState.Value = true;
            UpdateRefLevelOffsetUI();
        }

        public override void Adjust()
        {
            UpdateRefLevelOffsetUI();
        }

        /// <summary>
        /// The UI copy shows the real offset only while the state is on. For example, an offset of
        /// 5 with the state off gives a UI value of 0, while the underlying offset stays 5.
        /// </summary>
        protected void UpdateRefLevelOffsetUI()
        {
            if (m_refLevelOffsetUI == null || m_refLevelOffsetState == null)
                return;
            m_refLevelOffsetUI.Value = m_refLevelOffsetState.Value ? m_refLevelOffset.Value : 0;
        }

        /// <summary>
        /// Prefers the UI copy, so while the state is off the effective offset used for the limits
        /// and the value shift is 0.
        /// </summary>
        protected IRelativeAmplitudeParameter GetRefLevelOffset()
        {
            if (m_refLevelOffsetUI != null)
                return m_refLevelOffsetUI;
            return m_refLevelOffset;
        }

        
    }

    /// <summary>
    /// Maintains ref level state and adjusts ref level UI value accordingly. For ref level offset values nonzero it turns on the state
    /// and udpates UI value for offset. If state turned off, sets UI value to 0, does NOT set underlying visible value.
    /// Also updates the Ref Level min max values
    /// </summary>
    public class RefLevelOffsetDepInfo : RefLevelOffsetDepInfoBase
    {
        private readonly string m_yRefValueKey;
        /// <summary>
        /// Decides whether the first change also shifts the reference value. Constructors that take
        /// no flag leave it true.
        /// </summary>
        private bool m_updateRefvalue = true;
        public RefLevelOffsetDepInfo(IRelativeAmplitudeParameter param, BriroDor.InstInterfaces.IDataDictionary data)
            : base(param, data)
        {
            m_yRefValueKey = "YRefValue";
        }

        public RefLevelOffsetDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : this(data, "YRefValue")
        {
        }

        public RefLevelOffsetDepInfo(IRelativeAmplitudeParameter param, BriroDor.InstInterfaces.IDataDictionary data, string yRefValueKey, bool updateRefValue)
            : base(param, data)
        {
            m_yRefValueKey = yRefValueKey;
            m_updateRefvalue = updateRefValue;
        }

        public RefLevelOffsetDepInfo(BriroDor.InstInterfaces.IDataDictionary data, string yRefValueKey)
            : base(data)
        {
            m_yRefValueKey = yRefValueKey;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            AdjustRefValueMaxMin(m_updateRefvalue);
        }

        public override void Adjust()
        {
            base.Adjust();
            // With no instigator, only the limits are recomputed. When the state toggle started
            // the change, the value is shifted too. Any other instigator gets only the base UI
            // update.
            if (_dependencyResolver.Instigator == null)
            {
                AdjustRefValueMaxMin(false);
                return;
            }
            if (_dependencyResolver.Instigator is RefLevelOffsetStateDepInfo)
            {
                AdjustRefValueMaxMin(true);
            }
        }

        /// <summary>
        /// The allowed range is ±250 around the effective offset. For example, an offset of 10
        /// gives a minimum of -240 and a maximum of 260.
        /// </summary>
        private void AdjustRefValueMaxMin(bool adjustRefLevel)
        {
            IAmplitudeParameter refVal = _data.SafeGet<IAmplitudeParameter>(m_yRefValueKey);
            IRelativeAmplitudeParameter offset = GetRefLevelOffset();

            // The value is read before the limits are changed, so the shift is applied to the
            // value as it stood.
            double origRefVal = refVal.Value;

            double maxVal, minVal;
           
            maxVal = 250d + offset.Value;
            minVal = -250d + offset.Value;
            // If the new maximum falls below the current minimum, the minimum is lowered first;
            // otherwise the maximum is set first. Either order keeps the minimum from exceeding
            // the maximum between the two assignments.
            if (maxVal < refVal.MinValue)
            {
                refVal.MinValue = minVal;
                refVal.MaxValue = maxVal;
            }
            else
            {
                refVal.MaxValue = maxVal;
                refVal.MinValue = minVal;
            }

            // Shifts the value by the change in offset. For example, a reference of -20 with the
            // offset going from 0 to 10 becomes -10.
            if (adjustRefLevel)
                refVal.Value = origRefVal + offset.Value - offset.PreviousValue;
        }
    }

    public class RefLevelOffsetStateDepInfo : DataObjDepInfo
    {
        public RefLevelOffsetStateDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
            : base((IParameter)info["ReferenceLevelOffsetState"], info)
        {

        }
    }

    /// <summary>
    /// Sets forward relationship between reference level and reference level offset emulation value
    /// </summary>
    
            public class SimpleRefValueDepInfo:DataObjDepInfo
    {
        private IRelativeAmplitudeParameter offset;
        private IAmplitudeParameter refValue;
        private IBooleanParameter measPreset;
        private static string[] m_sups = new string[] { typeof(RefLevelOffsetDepInfo).Name, typeof(RefLevelOffsetStateDepInfo).Name };

        /// <summary>
        /// Fixed to the "YRefValue" key. Both offset dependency types are listed as superiors.
        /// </summary>
        public SimpleRefValueDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data["YRefValue"] as IAmplitudeParameter, data, m_sups, "SimpleRefValueDepInfo")
        {
            refValue = ExternalObject as IAmplitudeParameter;
            offset = _data.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            measPreset = _data.SafeGet<IBooleanParameter>("MeasPresetState");
        }

        public override void Adjust()
        {
            double refCache = refValue.Value;
            // Acts only when there is no instigator, the measurement preset state is on, and the
            // UI offset exists. In that case the displayed offset is added to the current
            // reference value.
            if (_dependencyResolver.Instigator == null && measPreset.Value && offset != null)
            {
                refValue.Value = refCache + offset.Value;
            }
        }

    }
}
