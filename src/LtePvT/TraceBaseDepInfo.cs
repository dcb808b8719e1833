/*
 * Dependency nodes for the PvT traces and their display settings. The max hold, min hold and 70 µs
 * RMS state nodes react to being switched off: every marker that points at the trace that was
 * switched off is turned off and moved to the RF envelope trace. The hold trace nodes list their
 * state node as a superior and empty the trace on Adjust when the state is off. The view select
 * pair keeps an enum and an integer mirrored, each naming the other as its superior.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Vsa.LTE;
using BriroDor.Application;

using Common.DR;

namespace BriroDor.Measurements.LtePvT
{
    public class TraceBaseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Defaults to 0; subclasses set their own value in their constructor.
        /// </summary>
        protected int m_ID = 0;
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public TraceBaseDepInfo(SAListParameter<float> theTrace, IDataDictionary data)
            : base(theTrace, data)
        {
        }
    }
	public class RfEnvelopeTraceDepInfo : TraceBaseDepInfo
	{
		/// <summary>
        /// Constructor
        /// </summary>
        public RfEnvelopeTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace"), data)
        {
			// Fixed ID for the RF envelope trace.
			m_ID = -10;
        }
    }

    /// <summary>
    /// Depinfo For max hold state
    /// </summary>
    public class MaxHoldStateDepInfo : DataObjDepInfo
    {
        public MaxHoldStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("PVT_MaxHoldState"), data)
        {

        }
        public override void FirstChange()
        {
            // Markers are only moved when the state changes to false; turning it on leaves them
            // alone.
            if ((bool)ExternalObject.Value == false)
            {
                IEnumParameterArray mkT = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
                if (mkT != null)
                {
                    // Every marker index is checked, so several markers on the max hold trace are
                    // all moved.
                    for (int i = 0; i < mkT.Size; i++)
                    {
                        if (mkT[i].Value == MarkerTraceType.Maxhold)
                        {
                            // Looked up only on a match; a missing state array still lets the
                            // trace be reassigned.
                            IBooleanParameterArray mkState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
                            if (mkState != null)
                            {
                                // The marker is switched off first and then pointed at the RF
                                // envelope trace.
                                mkState[i].Value = false;
                            }
                            mkT[i].Value = MarkerTraceType.Rfenvelope;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depinfo For min hold state
    /// </summary>
    public class MinHoldStateDepInfo : DataObjDepInfo
    {
        public MinHoldStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PVT_MinHoldState"), data)
        {
        }
        public override void FirstChange()
        {    
            // Same marker handling as the max hold node, matching Minhold instead.
            if ((bool)this.ExternalObject.Value == false)
            {
                IEnumParameterArray mkT = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
                if (mkT != null)
                {
                    for (int i = 0; i < mkT.Size; i++)
                    {
                        // Only markers on the min hold trace are affected.
                        if (mkT[i].Value == MarkerTraceType.Minhold)
                        {
                            IBooleanParameterArray mkState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
                            if (mkState != null)
                            {
                                mkState[i].Value = false;
                            }
                            mkT[i].Value = MarkerTraceType.Rfenvelope;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dependency on max hold trace and max hold state
    /// </summary>
    public class MaxHoldTraceDepInfo : DataObjDepInfo
    {
        private SAListParameter<float> m_MaxHoldTrace;
        private IBooleanParameter m_MaxHoldState;
        public MaxHoldTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace"), data, m_superiors)
        {
            m_MaxHoldTrace = data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
        }
        public override void Adjust()
        {
            // Base Adjust runs first; the trace is then replaced with an empty list only when the
            // state is off, and kept as it is when on.
            base.Adjust();
            if (!m_MaxHoldState.Value)
            {
                float[] emptyTrace = new float[0];
                m_MaxHoldTrace.Value = new SAListValue<float>(emptyTrace);
            }
        }
        // this is the superior class
        private static Type[] m_superiors = new Type[] { typeof(MaxHoldStateDepInfo)
                                                  };
    }

    /// <summary>
    /// Dependency on min hold trace and min hold state
    /// </summary>
    public class MinHoldTraceDepInfo : DataObjDepInfo
    {
        private     SAListParameter<float>  m_MinHoldTrace;
        private     IBooleanParameter         m_MinHoldState;
        public  MinHoldTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace"), data, m_superiors)
        {
            m_MinHoldTrace = data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
        }
        public override void Adjust()
        {
            base.Adjust();
            // Mirrors the max hold case: turning the state off clears the min hold trace to zero
            // points.
            if (!m_MinHoldState.Value)
            {
                float[] emptyTrace = new float[0];
                m_MinHoldTrace.Value = new SAListValue<float>(emptyTrace);
            }
        }

        // this is the superior class
        private static Type[] m_superiors = new Type[] { typeof(MinHoldStateDepInfo)
                                                  };
    }

    public class RMS70usTraceStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Stored from the constructor argument; nothing else in this class reads it.
        /// </summary>
        private readonly MeasurementBase m_theMeasurement = null;
        public RMS70usTraceStateDepInfo(IDataDictionary data, MeasurementBase aMeasurement)
            : base(data.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState"), data)
        {
            m_theMeasurement = aMeasurement;
        }
        public override void FirstChange()
        {
            // When the 70 µs RMS trace is turned off, its markers move to the RF envelope trace as
            // in the hold state nodes.
            if ((bool)ExternalObject.Value == false)
            {
                IEnumParameterArray mkT = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
                if (mkT != null)
                {
                    for (int i = 0; i < mkT.Size; i++)
                    {
                        if (mkT[i].Value == MarkerTraceType.RMS70ustrace)
                        {
                            IBooleanParameterArray mkState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
                            if (mkState != null)
                            {
                                mkState[i].Value = false;
                            }
                            mkT[i].Value = MarkerTraceType.Rfenvelope;
                        }
                    }
                }
            }

            // The four auto scaling calls run on every first change, whether the state was turned
            // on or off.
            PvTYAutoScaling.AutoScaling_RfEnvelope_TDLTE(_data);
            PvTYAutoScaling.AutoScaling_RiseAndFall(_data);
            PvTXAutoScaling.AutoScaling_Rise(_data);
            PvTXAutoScaling.AutoScaling_Fall(_data);
        }
    }

    public class ViewSelectEnumDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_viewSelEnum;
        private IIntParameter m_viewSelNum;

        public ViewSelectEnumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("ViewSwitch"),
            typeof(ViewSelectNumberDepInfo))
        {
            m_viewSelEnum = data.SafeGet<IEnumParameter>("ViewSwitch");
            m_viewSelNum = data.SafeGet<IIntParameter>("ViewSwitchNum");
        }

        public override void Adjust() 
        {
            // The integer is cast straight to ViewSelect, so 2 becomes whichever member has
            // underlying value 2.
            m_viewSelEnum.Value = (ViewSelect)m_viewSelNum.Value;
        }
    }

    public class ViewSelectNumberDepInfo : DataObjDepInfo
    {
        private IIntParameter m_viewSelNum;
        private IEnumParameter m_viewSelEnum;

        public ViewSelectNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("ViewSwitchNum"), 
            typeof(ViewSelectEnumDepInfo))
        {
            m_viewSelNum = data.SafeGet<IIntParameter>("ViewSwitchNum");
            m_viewSelEnum = data.SafeGet<IEnumParameter>("ViewSwitch");
        }
        public override void Adjust()
        {
            // The enum's underlying value is copied back to the integer, the inverse of the cast
            // in ViewSelectEnumDepInfo.
            m_viewSelNum.Value = (int)m_viewSelEnum.Value;
        }
    }
}
