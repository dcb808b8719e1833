/*
 * Keeps the auto alignment type switched off while the strip chart runs, and restores the user's
 * choice once it is stopped, re-evaluating whenever IsPausingDepInfo changes. The user's choice is
 * kept in m_autoAlignTypeSetting. The measurement's IsInternalChange flag, shared by Adjust and
 * FirstChange, marks the writes that Adjust makes itself.
 */
using System;
using Common;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.PlatformDatabase;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class AlignmentDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] {typeof(IsPausingDepInfo)};

        private StripChartMeasurement m_theMeas;
        IEnumParameter m_autoAlignTypeSetting;
        IEnumParameter m_autoAlignmentType;
        IBooleanParameter m_isStop;

        public AlignmentDepInfo(IMeasurement meas, IDataDictionary info)
            : base(info["Auto Align Type"], info, m_superiors, null)
        {
            m_theMeas = meas as StripChartMeasurement;
            m_autoAlignTypeSetting = info[NameStrings.AutoAlignTypeSetting] as IEnumParameter;
            m_autoAlignmentType = info["Auto Align Type"] as IEnumParameter;
            m_isStop = info[NameStrings.IsStop] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            // A change not made by Adjust is a user choice, so it is saved for restoring after a
            // stop. The flag is cleared either way, so the next change is judged afresh.
            if (!m_theMeas.IsInternalChange)
            {
                m_autoAlignTypeSetting.Value = m_autoAlignmentType.Value;
            }
            m_theMeas.IsInternalChange = false;
        }

        public override void Adjust()
        {
            // Set before the write below, so that any FirstChange caused by that write does not
            // save Off or the restored value as the user's choice.
            m_theMeas.IsInternalChange = true;
            if (m_isStop.Value)
            {
                m_autoAlignmentType.Value = m_autoAlignTypeSetting.Value;
            }
            else
            {
                m_autoAlignmentType.Value = AutoAlignType.Off;
            }
        }
    }
}
