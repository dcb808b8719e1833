/*
 * Sets the ViewType enum from the two view-on booleans, the reverse of the mapping
 * SweptMeasViewDepInfo and LimitLineTableViewDepInfo apply. Those two are listed as its
 * supporters. Adjust does nothing beyond the base step unless the dependency resolver has an
 * instigator.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using System.Collections.Generic;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FrequencyScan
{
    public class ViewTypeDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(SweptMeasViewDepInfo),
                                       typeof(LimitLineTableViewDepInfo)};
        private IEnumParameter m_viewType;
        private IBooleanParameter m_sweptMeasViewOn;
        private IBooleanParameter m_limitLinesTableOn;
        private List<IBooleanParameter> m_viewList;

        public ViewTypeDepInfo(IDataDictionary data)
            : base((IParameter)data["ViewType"], data, m_sups)
        {
            m_viewType = (IEnumParameter)_externalObj;
            m_sweptMeasViewOn = data.SafeGet<IBooleanParameter>("SweptMeasViewOn");
            m_limitLinesTableOn = data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            m_viewList = new List<IBooleanParameter>();
            m_viewList.Add(m_sweptMeasViewOn);
            m_viewList.Add(m_limitLinesTableOn);


        }
        public override void Adjust()
        {
            base.Adjust();
            // This guard matches the two view entries, so none of the three changes values without
            // an instigator.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string viewState = "";
            // The swept view takes priority, so if both flags are true, ViewType becomes
            // SweptMeasView. If neither is true, ViewType keeps its current value.
            if (m_sweptMeasViewOn.Value)
            {
                viewState = m_sweptMeasViewOn.Key;
                m_viewType.Value = FreqScanViewType.SweptMeasView;
            }
            else if (m_limitLinesTableOn.Value)
            {
                viewState = m_limitLinesTableOn.Key;
                m_viewType.Value = FreqScanViewType.LimitsTableEditorView;
            }



        }
    }
}
