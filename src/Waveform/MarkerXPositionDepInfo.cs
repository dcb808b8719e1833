/*
 * Derives each marker's displayed x position from the absolute positions kept by
 * MarkerXPositionAbsDepInfo. A normal marker shows the absolute value itself, and a Delta marker
 * shows its difference from the reference marker's absolute position. That info sets the three
 * flags here, and Adjust reads and clears them to choose between a full copy, a single copy and a
 * delta. When the changed marker is a reference, each Delta marker that points to it is recomputed
 * as well.
 */
using System;
using BriroDor.Utils;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This dependency info only calculates the time diff in Abs;
    /// </summary>
    public class MarkerXPositionDepInfo : MarkerIndexBaseDepInfo
    {
        #region private member

        private ITimeParameterArray m_MarkerXPositionAbs;

        private ITimeParameterArray m_MarkerXPosition;

        private IEnumParameterArray m_MarkerMode;

        private IIntParameterArray m_RelativeTo;

        /// <summary>
        /// True for a marker that other markers use as a reference; it gates the loops that refresh
        /// dependent markers.
        /// </summary>
        private IBooleanParameterArray m_Is_A_RelativeMarker;

        private IDoubleParameterArray m_MarkerXPosDiff;


        /// <summary>
        /// Makes this info depend on the absolute position info.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof (MarkerXPositionAbsDepInfo)
        };

        // State definition
        private Boolean m_NeedAllSyncWithXPosAbs;
        /// <summary>
        /// Set by MarkerXPositionAbsDepInfo when a reference marker was placed or enabled; makes
        /// the next Adjust also write the reference's displayed position.
        /// </summary>
        private Boolean m_RefMarkerActivated;
        /// <summary>
        /// Set on a trace change; forces a plain copy of the absolute position even in Delta mode,
        /// then clears itself.
        /// </summary>
        private Boolean m_IsActuallyNORM;
        #endregion

        #region constructor
        public MarkerXPositionDepInfo(IDataDictionary data, IApplication app, global::Common.DR.DependencyResolver theDR)
            : 
            base(data.SafeGet<ITimeParameterArray>("WAV_MarkerXPosition"), data, m_superiors, app, theDR)
        {
            m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerXPosition = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPosition");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_Is_A_RelativeMarker = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");
            m_MarkerXPosDiff = data.SafeGet<IDoubleParameterArray>("WAV_MarkerXPositionDiff");
        }
        #endregion

        #region public property
        public Boolean NeedAllSyncWithXPosAbs
        {
            get { return m_NeedAllSyncWithXPosAbs;}
            set { m_NeedAllSyncWithXPosAbs = value;}
        }

        public Boolean RefMarkerActivated
        {
            get { return m_RefMarkerActivated;}
            set { m_RefMarkerActivated = value;}
        }

        public Boolean IsActuallyNORM
        {
            get { return m_IsActuallyNORM; }
            set { m_IsActuallyNORM = value; }
        }


        /// <summary>
        /// On a direct edit, clears the remainder. If this marker is a reference, it rewrites each
        /// dependent Delta marker's offset as that marker's absolute position minus this marker's
        /// new displayed value.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            m_MarkerXPosDiff[indexThatChanged].Value = 0;
            if (m_Is_A_RelativeMarker[m_IndexInFirstChange].Value)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (i != m_IndexInFirstChange && (eMarkerMode)m_MarkerMode[i].Value == eMarkerMode.Delta
                        && m_RelativeTo[i].Value == m_IndexInFirstChange + 1)
                    {
                        double delta = m_MarkerXPositionAbs[i].Value - m_MarkerXPosition[m_IndexInFirstChange].Value;
                        m_MarkerXPosition[i].Value = delta;
                    }
                }
            }
        }
        #endregion


        public override void Adjust()
        {
            base.Adjust();
            // The full copy happens only during preset; outside preset the flag is simply dropped.
            if (m_NeedAllSyncWithXPosAbs && m_IsPresettingFlag)
            {
                m_NeedAllSyncWithXPosAbs = false;
                for (int i = 0; i < 12; i++)
                {
                    m_MarkerXPosition[i].Value = m_MarkerXPositionAbs[i].Value;
                }
                return;
            }
            m_NeedAllSyncWithXPosAbs = false;
            int curIndex = m_IndexInAdjust;
            if (curIndex < 0)
            {
                return;
            }

            // This parses as (not Delta and no reference activation) or IsActuallyNORM, so a
            // non-Delta marker with RefMarkerActivated set falls into the delta branch.
            if ((eMarkerMode)m_MarkerMode[curIndex].Value != eMarkerMode.Delta && !m_RefMarkerActivated || m_IsActuallyNORM)
            {
                m_IsActuallyNORM = false;
                m_MarkerXPosition[curIndex].Value = m_MarkerXPositionAbs[curIndex].Value;
            }
            else
            {
                int referenceMarker = m_RelativeTo[curIndex].Value - 1;
                // For example, a marker at 250 with its reference at 200 gives 50.
                double delta = m_MarkerXPositionAbs[curIndex].Value - m_MarkerXPositionAbs[referenceMarker].Value;
                m_MarkerXPosition[curIndex].Value = delta;
                if (m_RefMarkerActivated)
                {
                    m_RefMarkerActivated = false;
                    m_MarkerXPosition[referenceMarker].Value = m_MarkerXPositionAbs[referenceMarker].Value;
                }
            }
            // Here the dependents are computed from absolute positions on both sides, unlike
            // ElementFirstChanged, which uses the edited marker's displayed value.
            if (m_Is_A_RelativeMarker[curIndex].Value)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (i != curIndex && (eMarkerMode)m_MarkerMode[i].Value == eMarkerMode.Delta
                        && m_RelativeTo[i].Value == curIndex + 1)
                    {
                        double delta = m_MarkerXPositionAbs[i].Value - m_MarkerXPositionAbs[curIndex].Value;
                        m_MarkerXPosition[i].Value = delta;
                    }
                }
            }
        }
    }
}
