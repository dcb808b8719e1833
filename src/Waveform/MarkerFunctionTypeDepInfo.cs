/*
 * Controls each marker's band function type and keeps it consistent with the marker's trace and
 * state. When the user first changes the type, the band function is forced Off on any marker whose
 * trace is not the RF envelope. The marker also becomes the selected one, and
 * MarkerFunctionTypeChanged is raised when the type differs from its previous value. In Adjust the
 * function is turned Off when the marker's trace change set the pass off, or when the state
 * dependency changed and the marker is now off. InitRelatedDepInfo fetches the state and
 * relative-to infos, and it must run before Adjust, which reads m_StateDepInfo.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Common.DR;
using BriroDor.MacUtilities;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerFunctionTypeDepInfo : MarkerIndexBaseDepInfo
    {
        #region Constructor

        /// <summary>
        /// The function-type array is the parameter the base class watches, and it is also held in
        /// m_BandFunctionType for direct edits.
        /// </summary>
        public MarkerFunctionTypeDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType"), data, m_superiors, app, theDR)
        {
          
           m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
                  m_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
             m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerSelected = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_IsRelativeTo = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");
            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
             m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }

        #endregion


        #region ISADependencyInfo Members

        override public void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            // During a preset, user changes do not select the marker or raise events.
            if (m_IsPresettingFlag)
                return;

            SetFirstChange(indexThatChanged);
        }

        /// <summary>
        /// This runs after all dependency infos exist, because it looks them up in the resolver by
        /// type. The casts assume the resolver returns those exact types.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            m_StateDepInfo = (MarkerStateDepInfo)(_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo)));
            m_RelativeToDepInfo = (MarkerRelativeToDepInfo)(_dependencyResolver.GetDependencyInfo(typeof(MarkerRelativeToDepInfo)));
        }

        #endregion


        #region Private Member Functions
        override public void Adjust()
        {
            base.Adjust();
            if (m_IsPresettingFlag)
                return;

            // m_IndexInAdjust is the marker element this pass concerns, and a negative value stops
            // the pass.
            int mDefinedIndex = m_IndexInAdjust;

            if (mDefinedIndex < 0)
                return;

            if (_dependencyResolver.Instigator == null)
                return;

            string mInstigatorName = _dependencyResolver.Instigator.Name;

            // A change of trace takes priority over a state change. A marker moved to a trace
            // while its band function is on first goes through the I/Q check and then is set Off.
            if (mInstigatorName == typeof(MarkerTraceDepInfo).Name)
            {
                eBandFunctionType funcType = (eBandFunctionType)m_BandFunctionType[mDefinedIndex].Value;
                if (funcType != eBandFunctionType.Off)
                {
                    DisableBandFunctionInIQ(mDefinedIndex);
                    m_HasChanged = true;
                    SetBandFuncOFF(mDefinedIndex);
                }
            }
            else if (m_StateDepInfo.HasChanged)
            {
                if (m_MarkerState[mDefinedIndex].Value == false)
                {
                    SetBandFuncOFF(mDefinedIndex);
                }
            }
           


        }
        #endregion

        #region Private Methods


        /// <summary>
        /// The I/Q check runs before the marker is selected and before the change test, so on a
        /// non-RF-envelope trace the type seen below is already Off.
        /// </summary>
        private void SetFirstChange(int index)
        {
            DisableBandFunctionInIQ(index);
            // WAV_SelectedMarker is 1-based: a change at index 2 selects marker 3.
            m_MarkerSelected.Value = index + 1;

            // Comparing against PreviousValue limits the event to real changes; rewriting the same
            // type raises nothing.
            if (m_BandFunctionType[index].Value != m_BandFunctionType[index].PreviousValue)
            {

                var markerFuncType = (eBandFunctionType)m_BandFunctionType[index].Value;
                var traceN = (MarkerTraceType)m_MarkerTrace[index].Value;
                
                if (this.MarkerFunctionTypeChanged != null)
                {
                    this.MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs(index, markerFuncType,traceN));
                }
            }

        }

        /// <summary>
        /// This sets the type to Noise. m_HasChanged is set only when the type was something else,
        /// and the event is raised when the new value differs from PreviousValue.
        /// </summary>
        private void SetBandFuncNOISE(int index)
        {
          
                if ((eBandFunctionType)m_BandFunctionType[index].Value != eBandFunctionType.Noise)
                {
                    m_HasChanged = true;
                }
                m_BandFunctionType[index].Value = eBandFunctionType.Noise;

           
            MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_BandFunctionType[index].Value != m_BandFunctionType[index].PreviousValue)
            {
                if (this.MarkerFunctionTypeChanged != null)
                {
                    this.MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs(index, eBandFunctionType.Noise, traceN));
                }
            }
        }

        /// <summary>
        /// This follows the same pattern as the Noise setter, using Bdensity as the target type.
        /// </summary>
        private void SetBandFuncDENSITY(int index)
        {
            
                if ((eBandFunctionType)m_BandFunctionType[index].Value != eBandFunctionType.Bdensity)
                {
                    m_HasChanged = true;
                }
                m_BandFunctionType[index].Value = eBandFunctionType.Bdensity;

            
                MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_BandFunctionType[index].Value != m_BandFunctionType[index].PreviousValue)
            {
                if (this.MarkerFunctionTypeChanged != null)
                {
                    this.MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs(index, eBandFunctionType.Bdensity, traceN));
                }
            }
        }

        /// <summary>
        /// This follows the same pattern as the Noise setter, using Bpower as the target type.
        /// </summary>
        private void SetBandFuncPOWER(int index)
        {
            
                if ((eBandFunctionType)m_BandFunctionType[index].Value != eBandFunctionType.Bpower)
                {
                    m_HasChanged = true;
                }
                m_BandFunctionType[index].Value = eBandFunctionType.Bpower;


                MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_BandFunctionType[index].Value != m_BandFunctionType[index].PreviousValue)
            {
                if (this.MarkerFunctionTypeChanged != null)
                {
                    this.MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs(index, eBandFunctionType.Bpower, traceN));
                }
            }
        }

        /// <summary>
        /// This turns the function Off for one marker. m_HasChanged is raised only if the function
        /// was on, and listeners receive Off along with the marker's current trace.
        /// </summary>
        private void SetBandFuncOFF(int index)
        {
            
                if ((eBandFunctionType)m_BandFunctionType[index].Value != eBandFunctionType.Off)
                {
                    m_HasChanged = true;
                }
                m_BandFunctionType[index].Value = eBandFunctionType.Off;

            
                MarkerTraceType traceN = (MarkerTraceType)m_MarkerTrace[index].Value;

            if (m_BandFunctionType[index].Value != m_BandFunctionType[index].PreviousValue)
            {
                if (this.MarkerFunctionTypeChanged != null)
                {
                    this.MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs(index, eBandFunctionType.Off, traceN));
                }
            }
        }

        /// <summary>
        /// Every trace other than RfEnvelope gets its band function forced Off here, whatever type
        /// was requested.
        /// </summary>
        private void DisableBandFunctionInIQ(int index)
        {
            MarkerTraceType iqType = (MarkerTraceType)m_MarkerTrace[index].Value;
             if (iqType != MarkerTraceType.RfEnvelope)
            {
                m_BandFunctionType[index].Value = eBandFunctionType.Off;
                eMarkerMode mode = (eMarkerMode)m_MarkerMode[index].Value;
                if (mode != eMarkerMode.Off)
                {
                    IMessageService msgsrv = InstrumentServiceProvider.GetService<IMessageService>();
                    msgsrv.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Selected marker function not available for I/Q");
                }

            }
           
        }



        #endregion

        #region Private Parameters

        /// <summary>
        /// These fields are null until InitRelatedDepInfo has run.
        /// </summary>
        private MarkerStateDepInfo m_StateDepInfo;
        private MarkerRelativeToDepInfo m_RelativeToDepInfo;

        private IEnumParameterArray m_BandFunctionType;

        IEnumParameterArray m_MarkerMode;
        IBooleanParameterArray m_MarkerState;
        IIntParameter m_MarkerSelected;
        IEnumParameterArray m_MarkerTrace;
        IIntParameterArray m_RelativeTo;
        IBooleanParameterArray m_IsRelativeTo;
        IDoubleParameterArray m_MarkerYValue;
        ITimeParameterArray m_MarkerXValueAbs;

         ITimeParameterArray m_MarkerXPositionAbs;

        NativeSingleListParameter m_RfEnvTrace;
        NativeSingleListParameter m_ITrace;
       
        NativeSingleListParameter m_QTrace;




        #endregion

        /// <summary>
        /// The sender is this info, and the arguments carry the marker index, the new function type
        /// and the marker's trace.
        /// </summary>
        public event EventHandler MarkerFunctionTypeChanged;

        /// <summary>
        /// The trace dependency info is the superior, which is why its name is checked as an
        /// instigator in Adjust.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(MarkerTraceDepInfo) };
    }
}
