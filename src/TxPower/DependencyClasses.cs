/*
 * Keeps the TxPower settings in step with one another through dependency objects, each wrapping
 * one parameter that it looks up in the data dictionary by key. Classes built with an m_superiors
 * list name the dep-info types they are linked to. Their Adjust override recomputes the wrapped
 * value, in most classes only when the resolver reports an instigator. X-axis scaling of the RF
 * envelope follows the used capture time, Y-axis scaling follows the current peak power, and the
 * relative amplitude threshold follows the threshold level and type. Setting a scale value by hand
 * switches its auto-scale flag off; the code detects this by comparing the instigator's name with
 * class names.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common;
using Common.DR;

namespace BriroDor.Measurements.TxPower
{
	/// <summary>
	/// Derives the relative amplitude threshold from the threshold level, the threshold type and
	/// the current max point.
	/// </summary>
	public class RelAmplitudeThresholdLevelDepInfo : DataObjDepInfo
	{
		public RelAmplitudeThresholdLevelDepInfo(IDataDictionary data)
			: base(data.SafeGet<IRelativeAmplitudeParameter>("TXP_RelAmpThreshold"), data, m_superiors)
		{
            // The object handed to the base constructor is the parameter stored under
            // TXP_RelAmpThreshold, so casting _externalObj gives the value this class writes in
            // Adjust.
            this.m_RelAmpThreshold = (IRelativeAmplitudeParameter)this._externalObj;
            this.m_ThresholdLevel = data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel");
            this.m_ThresholdType = data.SafeGet<IEnumParameter>("TXP_ThresholdType");
            this.m_CurrentMaxPoint = data.SafeGet<IAmplitudeParameter>("TXP_CurrentMaxPoint");
            
		}
		
		public override void Adjust()
		{
			base.Adjust();
            // With no instigator the threshold keeps its value, so a plain pass through Adjust
            // never overwrites it.
            if (this._dependencyResolver.Instigator != null)
            {
                eThresholdType type = (eThresholdType)this.m_ThresholdType.Value;
                if (type == eThresholdType.Relative)
                {
                    // In relative mode the level is copied across unchanged.
                    this.m_RelAmpThreshold.Value = this.m_ThresholdLevel.Value;
                }
                else
                {
                    // In absolute mode the threshold is the level measured from the current peak,
                    // e.g. a level of -30 dBm with a peak of 5 dBm gives -35 dB.
                    this.m_RelAmpThreshold.Value = this.m_ThresholdLevel.Value - this.m_CurrentMaxPoint.Value;
                }
            }
		}

		private IRelativeAmplitudeParameter m_RelAmpThreshold;
        private IAmplitudeParameter m_ThresholdLevel;
        private IEnumParameter m_ThresholdType;
        private IAmplitudeParameter m_CurrentMaxPoint;

		/// <summary>
		/// Threshold level, threshold type and current max point are the three inputs read in
		/// Adjust, and these are their linked dep-info types.
		/// </summary>
		private static Type[] m_superiors = new Type[]{ typeof(ThresholdLevelDepInfo), typeof(ThresholdTypeDepInfo), typeof(CurrentMaxPointDepInfo) };


    }



    /// <summary>
    /// Base for dependency objects that wrap a trace list and carry a numeric ID; subclasses set
    /// m_ID in their constructors.
    /// </summary>
    public class TraceBaseDepInfo : DataObjDepInfo
    {
        protected int m_ID;
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public TraceBaseDepInfo(IListParameter theTrace, IDataDictionary data)
            : base(theTrace, data)
        {
        }
    }

    public class RfEnvelopeTraceDepInfo : TraceBaseDepInfo
    {
        public RfEnvelopeTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("TXP_RfEnvelopeTrace"), data)
        {
            // Tags the RF envelope trace with the built-in slot 0 ID, cast from the eBuiltInTraces
            // enum.
            m_ID = (int)eBuiltInTraces.RFEnvelopeSlot0;
        }
    }

    public class MaxHoldStateDepInfo : DataObjDepInfo
    {
        public MaxHoldStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TXP_MaxHoldState"), data)
        {

        }
    }

    public class MinHoldStateDepInfo : DataObjDepInfo
    {
        public MinHoldStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TXP_MinHoldState"), data)
        {

        }
    }


    /// <summary>
    /// Links the max hold trace to the max hold state; its Adjust adds nothing beyond the base.
    /// </summary>
    public class MaxHoldTraceDepInfo : DataObjDepInfo
    {
        private IListParameter m_MaxHoldTrace;
        private IBooleanParameter m_MaxHoldState;

		private static Type[] m_superiors = new Type[] {
            typeof(MaxHoldStateDepInfo),
		};

        public MaxHoldTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("TXP_MaxHoldTrace"), data, m_superiors)
		{
			m_MaxHoldTrace = (IListParameter)data.SafeGet<SAListParameter<float>>("TXP_MaxHoldTrace");
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("TXP_MaxHoldState");
        }

        public override void Adjust()
        {
            base.Adjust();                    
         }
    }


    /// <summary>
    /// Links the min hold trace to the min hold state in the same way; Adjust only runs the base.
    /// </summary>
    public class MinHoldTraceDepInfo : DataObjDepInfo
    {
        private SAListParameter<float> m_MinHoldTrace;
        private IBooleanParameter m_MinHoldState;

		private static Type[] m_superiors = new Type[] {
            typeof(MinHoldStateDepInfo),
		};

        public MinHoldTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("TXP_MinHoldTrace"), data, m_superiors)
		{
			m_MinHoldTrace = data.SafeGet<SAListParameter<float>>("TXP_MinHoldTrace");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("TXP_MinHoldState");
        }

        public override void Adjust()
        {
            base.Adjust();
        }
    }


    /// <summary>
    /// While X auto scaling is on, places the X reference value of the RF envelope at the start,
    /// middle or end of the used capture time.
    /// </summary>
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleRefLevel;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private ITimeParameter m_SweepTime;

		private static Type[] m_superiors = new Type[] { typeof(XScaleRefPosRfEnvDepInfo), typeof(XAutoScalingRfEnvDepInfo),typeof(UsedCaptureTimeDepInfo) };

        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("TXP_XRefLevel_RfEnv"), data, m_superiors)
		{
			doInitialization(data);
		}

		private void doInitialization(IDataDictionary data)
		{
			m_xScaleRefLevel = data.SafeGet<IDoubleParameter>("TXP_XRefLevel_RfEnv");
			m_xScaleRefPos = data.SafeGet<IEnumParameter>("TXP_XRefPosition_RfEnv");
			m_xAutoScaling= data.SafeGet<IBooleanParameter>("TXP_XAutoScale_RfEnv");
            m_SweepTime = data.SafeGet<ITimeParameter>("TXP_Used_CaptureTime");
        }

		public override void Adjust()
		{
            // Without an instigator nothing is recomputed.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }
            String InstigatorName = this._dependencyResolver.Instigator.Name;
            if (this.m_xAutoScaling.Value == true)
			{
                double centerValue = 0.0;
                // Example: a capture time of 2 ms gives 0 for Left, 1 ms for Center and 2 ms for
                // Right.
                double centerValue1 = m_SweepTime.Value / 2.0;
                double centerValue2 = m_SweepTime.Value;

                double result = 0.0;
                XRefPosition TypeValue = (XRefPosition)m_xScaleRefPos.Value;
              
				// A position value outside these three cases leaves result at 0.0, which puts the
				// reference at the start of the capture.
				switch (TypeValue)
				{
					case XRefPosition.Center:
                        result = centerValue1;
						break;
					case XRefPosition.Right:
						result = centerValue2;
						break;
					case XRefPosition.Left:
						result = centerValue;
						break;
				}
				m_xScaleRefLevel.Value = result;
            }
           
        }
    }


    /// <summary>
    /// While X auto scaling is on, spreads the used capture time over ten divisions, e.g. 2 ms
    /// gives 0.2 ms per division. Unlike the X reference value, this runs with or without an
    /// instigator.
    /// </summary>
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;  
        private ITimeParameter m_SweepTime;

		private static Type[] m_superiors = new Type[] { typeof(XAutoScalingRfEnvDepInfo), typeof(UsedCaptureTimeDepInfo) };

        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("TXP_XScalePerDiv_RfEnv"), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>("TXP_XScalePerDiv_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("TXP_XAutoScale_RfEnv");
            m_SweepTime = data.SafeGet<ITimeParameter>("TXP_Used_CaptureTime");
        }

        public override void Adjust()
        {
           
                if (m_xAutoScaling.Value == true)
                {
                    double left = 0.0;
                    double right = m_SweepTime.Value;
                    m_xScaleDiv.Value = (right - left) / 10.0;
                }

          
        }
    }


    /// <summary>
    /// Wraps the X reference position so that other classes can list it as an input.
    /// </summary>
    public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TXP_XRefPosition_RfEnv"), data)
        {
           
        }
        
    }

    public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_XAutoScaleRfEnv;

		/// <summary>
		/// Lists the two X scale classes, which in turn list this class, so the link runs both
		/// ways; the instigator check in Adjust decides which way a change flows.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(XScaleDivRfEnvDepInfo), typeof(XScaleRefLevelRfEnvDepInfo) };

        public XAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TXP_XAutoScale_RfEnv"), data, m_superiors)
		{
            m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("TXP_XAutoScale_RfEnv");
		
        }

		public override void Adjust()
		{
			base.Adjust();
			if (this._dependencyResolver.Instigator==null)
			{
				return;
			}
			
			String InstigatorName = this._dependencyResolver.Instigator.Name;
			// When the division or reference value was set directly, auto scaling is switched off
			// so the hand-set value is not recomputed. The match is on class names, so renaming
			// either class silently stops this.
			if(InstigatorName == typeof(XScaleDivRfEnvDepInfo).Name ||
                InstigatorName == typeof(XScaleRefLevelRfEnvDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = false;
            }
		}
    }



    /// <summary>
    /// Sets the Y reference value of the RF envelope from the current peak power when Y auto
    /// scaling is on and a rescale is asked for.
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IAmplitudeParameter m_CurrentMaxPwr;
        private IBooleanParameter m_DoYAutoScale;

        private static Type[] m_superiors = new Type[] {
            typeof(YScaleRefPosRfEnvDepInfo),
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo)
        };
        
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IDoubleParameter>("YRefValue"), data, m_superiors)
		{

            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("YRefValue");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("TXP_YAutoScale_RfEnv");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("TXP_DoYAutoScale_RfEnv");
            m_CurrentMaxPwr = data.SafeGet<IAmplitudeParameter>("TXP_CurrentMaxPoint");
        }

		public override void Adjust()
		{
			base.Adjust();
            // A rescale runs either because the DoYAutoScale flag is set or because the change
            // came from the Y auto-scale flag itself; any other instigator, or none, skips it.
            bool DoAutoScale = false;
            if (this.m_DoYAutoScale.Value == true)
            {
                DoAutoScale = true;
            }
            if (DoAutoScale == false)
            {
                if (this._dependencyResolver.Instigator == null)
                {
                    return;
                }
                String InstigatorName = this._dependencyResolver.Instigator.Name;
                if (InstigatorName == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    DoAutoScale = true;
                }
            }

            if (DoAutoScale == true && this.m_YAutoScaling.Value == true)
			{
                double result = 0.0;
                // Rounds the peak to a multiple of 10 and adds headroom: 3 dBm gives ceiling 10
                // plus 10 = 20, and -13 dBm gives floor -20 plus 20 = 0. Any peak from -10 to 0
                // gives 10, so the two branches meet at 0 without a jump.
                if (m_CurrentMaxPwr.Value >= 0)
                {
                    result = Math.Ceiling(m_CurrentMaxPwr.Value / 10.0) * 10.0 + 10; 
                }
                else
                {
                    result = Math.Floor(m_CurrentMaxPwr.Value / 10.0) * 10.0 + 20; 
                }

                m_YScaleRefLevel.Value = result; 

            }
		}

    }

    /// <summary>
    /// Resets the Y scale per division under the same trigger rule as the Y reference value.
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {

        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;

        private static Type[] m_superiors = new Type[] {
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo)
        };


        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data,m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("TXP_YAutoScale_RfEnv");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("TXP_DoYAutoScale_RfEnv");
        }

        public override void Adjust()
        {
            base.Adjust();
            bool DoAutoScale = false;
            if (this.m_DoYAutoScale.Value == true)
            {
                DoAutoScale = true;
            }
            if (DoAutoScale == false)
            {
                if (this._dependencyResolver.Instigator == null)
                {
                    return;
                }
                String InstigatorName = this._dependencyResolver.Instigator.Name;
                if (InstigatorName == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    DoAutoScale = true;
                }
            }

            if (DoAutoScale == true && this.m_YAutoScaling.Value == true)
            {
                // A fixed 10 per division, independent of the peak power.
                this.m_YScaleDiv.Value = 10.0;
            }
        }
    }

    /// <summary>
    /// Wraps the Y reference position so that it can be listed as an input.
    /// </summary>
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
        {

        }

    }


    /// <summary>
    /// The Y-axis counterpart of X auto scaling: turns Y auto-scale off when the Y division or Y
    /// reference value triggered the change.
    /// </summary>
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_YAutoScaleRfEnv;

        private static Type[] m_superiors = new Type[] { typeof(YScaleDivRfEnvDepInfo), typeof(YScaleRefLevelRfEnvDepInfo) };

        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TXP_YAutoScale_RfEnv"), data, m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("TXP_YAutoScale_RfEnv");

        }

        public override void Adjust()
        {
            base.Adjust();
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }
           
            String InstigatorName = this._dependencyResolver.Instigator.Name;
            if (InstigatorName == typeof(YScaleDivRfEnvDepInfo).Name ||
                InstigatorName == typeof(YScaleRefLevelRfEnvDepInfo).Name)
            {
                m_YAutoScaleRfEnv.Value = false;
            }
        }
    }


    /// <summary>
    /// Wraps the flag that makes both Y scale classes rescale in Adjust whatever the instigator is.
    /// </summary>
    public class DoYAutoScaleDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleDepInfo(IDataDictionary data)
            :base(data.SafeGet<IBooleanParameter>("TXP_DoYAutoScale_RfEnv"),data)
        {
        }

    }
}
