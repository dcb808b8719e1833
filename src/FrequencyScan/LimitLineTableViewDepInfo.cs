/*
 * Ties the LimitsTableEditorState boolean to the ViewType enum: once Adjust has an instigator, the
 * flag is true only when ViewType selects the limits table editor. The constructor adds the flag
 * to the shared ViewList. That lets DisableInactiveViews switch the other views when this flag
 * first changes.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FrequencyScan
{
    public class LimitLineTableViewDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(ViewTypeDepInfo) };
        private IBooleanParameter m_LimitLineTableVewOn;
        private IEnumParameter m_viewType;


        public LimitLineTableViewDepInfo(IDataDictionary data)
            : base((IDataObject)data["LimitsTableEditorState"], data, m_sups)
        {
            m_LimitLineTableVewOn = (IBooleanParameter)_externalObj;

            m_viewType = data.SafeGet<IEnumParameter>("ViewType");

            ViewDisplayCommon.AddList(m_LimitLineTableVewOn, data);

        }
        public override void FirstChange()
        {
            base.FirstChange();
            ViewDisplayCommon.DisableInactiveViews(m_LimitLineTableVewOn, _data);
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator, Adjust runs only the base step and leaves the flag unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            FreqScanViewType viewValue = (FreqScanViewType)m_viewType.Value;
            if (viewValue == FreqScanViewType.LimitsTableEditorView)
            {
                m_LimitLineTableVewOn.Value = true;
            }
            else
            {
                m_LimitLineTableVewOn.Value = false;
            }
        }
    }
}
