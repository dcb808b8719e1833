/*
 * Mirrors the ViewType enum onto the SweptMeasViewOn boolean, which is true only for the swept
 * measurement view once Adjust has an instigator. It joins the shared ViewList on construction. On
 * first change it hands off to ViewDisplayCommon to update the other views.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FrequencyScan
{
    public class SweptMeasViewDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(ViewTypeDepInfo) };
        private IBooleanParameter m_sweptMeasVewOn;
        private IEnumParameter m_viewType;

        public SweptMeasViewDepInfo(IDataDictionary data)
            : base((IDataObject)data["SweptMeasViewOn"], data, m_sups)
        {
            m_sweptMeasVewOn = (IBooleanParameter)_externalObj;

            m_viewType = data.SafeGet<IEnumParameter>("ViewType");

            ViewDisplayCommon.AddList(m_sweptMeasVewOn, data);

        }

        public override void FirstChange()
        {
            base.FirstChange();
            // If this flag first changes to false, DisableInactiveViews sets SweptMeasViewOn back
            // to true, so the swept view stays as the fallback.
            ViewDisplayCommon.DisableInactiveViews(m_sweptMeasVewOn, _data);
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator, the flag keeps its value after the base step.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            FreqScanViewType viewValue = (FreqScanViewType)m_viewType.Value;
            if (viewValue == FreqScanViewType.SweptMeasView)
            {
                m_sweptMeasVewOn.Value = true;
            }
            else
            {
                m_sweptMeasVewOn.Value = false;
            }
        }
    }
}
