/*
 * Derives each marker's displayed X value from the absolute positions that MarkerXValueAbsDepInfo
 * maintains. Non-delta markers copy their absolute value, while delta markers show their absolute
 * value minus their reference's absolute value. Three public flags, set by MarkerXValueAbsDepInfo,
 * redirect the next Adjust: NeedAllSyncWithXValAbs re-copies all 12 markers, RefMarkerActivated
 * also refreshes the reference marker, and IsActuallyNORM forces a direct copy. Each flag is
 * cleared once used. Every write goes through SetMarkerXVal, which raises MarkerXValueChanged only
 * when the stored value actually differs from its previous value.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerXValueDepInfo : MarkerIndexBaseDepInfo
    {

        public event EventHandler MarkerXValueChanged;

        public MarkerXValueDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base((data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("WAV_MarkerXValue")), data, m_superiors, app, theDR)
        {
            m_MarkerXValue = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValue");
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_Is_A_RelativeMarker = data.SafeGet<IBooleanParameterArray>("WAV_IsRelativeToMarker");

            m_MarkerXPosition = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPosition");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_MarkerCoupleState = data.SafeGet<IBooleanParameter>("WAV_MarkerCoupleState");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }

        /// <summary>
        /// Superior types passed to the base constructor; the static list exists before any
        /// instance is built.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(MarkerXValueAbsDepInfo),
            typeof(DeltaTimeDepInfo)
        };

        ITimeParameterArray m_MarkerXValue;
        ITimeParameterArray m_MarkerXValueAbs;
        IIntParameterArray m_RelativeTo;
        IBooleanParameterArray m_Is_A_RelativeMarker;

        ITimeParameterArray m_MarkerXPosition;
        IEnumParameterArray m_MarkerTrace;
        IBooleanParameterArray m_MarkerState;
        IBooleanParameter m_MarkerCoupleState;
        IEnumParameterArray m_MarkerMode;

        IFrequencyParameter m_CenterFrequency;


        ITimeParameter m_UsedCaptureTime;

        NativeSingleListParameter m_RfEnvTrace;
        NativeSingleListParameter m_ITrace;
        NativeSingleListParameter m_QTrace;

        /// <summary>
        /// When set, the next Adjust copies every marker's absolute value into its X value and
        /// skips all other handling.
        /// </summary>
        bool m_NeedAllSyncWithXValAbs;
        public bool NeedAllSyncWithXValAbs
        {
            get { return m_NeedAllSyncWithXValAbs; }
            set { m_NeedAllSyncWithXValAbs = value; }
        }

        // when one marker is activated, it may change the previous ref marker
        // we need sync with x value abs
        bool m_RefMarkerActivated;
        public bool RefMarkerActivated
        {
            get { return m_RefMarkerActivated; }
            set { m_RefMarkerActivated = value; }
        }

        /// <summary>
        /// When set, the next Adjust treats the marker as a normal marker even if it is in Delta
        /// mode, and then clears the flag.
        /// </summary>
        bool m_IsActuallyNORM;
        public bool IsActuallyNORM
        {
            get { return m_IsActuallyNORM; }
            set { m_IsActuallyNORM = value; }
        }

        #region Overrides

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Base handling runs first, then a first-change event is raised for non-delta markers.
            SetFirstChange(indexThatChanged);
        }
        public override void Adjust()
        {
            base.Adjust();
            int indexThatChanged;
            if (m_NeedAllSyncWithXValAbs)
            {
                // The flag is cleared before the loop, so the full resync runs once per request.
                m_NeedAllSyncWithXValAbs = false;
                for (int i = 0; i < 12; i++)
                {
                    //sync with x value abs
                    double tempX = m_MarkerXValueAbs[i].Value;
                    SetMarkerXVal(i, tempX);
                }
                return;
            }

            indexThatChanged = m_IndexInAdjust;

            if (indexThatChanged < 0)
            {
                return;
            }

            // Copies the absolute value directly when the marker is not in Delta mode and no
            // reference refresh is pending, or when IsActuallyNORM forces it.
            if (((eMarkerMode)m_MarkerMode[indexThatChanged].Value != eMarkerMode.Delta && !m_RefMarkerActivated)
                || m_IsActuallyNORM)
            {
                m_IsActuallyNORM = false;
                // real marker
                double tempDbl = m_MarkerXValueAbs[indexThatChanged].Value;
                SetMarkerXVal(indexThatChanged, tempDbl);
            }
            else
            {
                // RelativeTo is 1-based. Example: an absolute of 7 ms against a reference absolute
                // of 5 ms shows 2 ms. With RefMarkerActivated set, this difference path is taken
                // even for a marker not in Delta mode.
                int pairId = m_RelativeTo[indexThatChanged].Value-1;
                // delta marker
                // update the relative marker
                double tempDbl = m_MarkerXValueAbs[indexThatChanged].Value - m_MarkerXValueAbs[pairId].Value;
                SetMarkerXVal(indexThatChanged, tempDbl);

                if (m_RefMarkerActivated)
                {
                    // The reference marker's own displayed value is re-copied from its absolute
                    // value, and the flag is cleared so this happens once.
                    m_RefMarkerActivated = false;
                    tempDbl = m_MarkerXValueAbs[pairId].Value;
                    SetMarkerXVal(pairId, tempDbl);
                }
            }

            // if the selected marker is a "relative to" marker for another OTHER marker 
            // in delta state, we need to redo the whole date range of this marker
            if (m_Is_A_RelativeMarker[indexThatChanged].Value)
            {
                for (int i = 0; i < 12; ++i)
                {
                    if (i != indexThatChanged)
                    {
                        if ((eMarkerMode)m_MarkerMode[i].Value == eMarkerMode.Delta && m_RelativeTo[i].Value == indexThatChanged + 1)
                        {
                            double tempDbl = m_MarkerXValueAbs[i].Value - m_MarkerXValueAbs[indexThatChanged].Value;
                            SetMarkerXVal(i, tempDbl);
                        }
                    }
                }
            }

        }

        #endregion      // Overrides

        #region Private helpers

        private void SetFirstChange(int index)
        {
            MarkerTraceType traceType = (MarkerTraceType)m_MarkerTrace[index].Value;
            eMarkerMode markerMode = (eMarkerMode)m_MarkerMode[index].Value;
            double preValX = m_MarkerXValue[index].Value;
            double preValXAbs = m_MarkerXValueAbs[index].Value;

            // Fires the first-change event, flagged true, only for non-delta markers whose X value
            // differs from its previous value.
            if ((m_MarkerXValue[index].Value != m_MarkerXValue[index].PreviousValue)
                && (markerMode != eMarkerMode.Delta)
                && (MarkerXValueChanged != null))
            {
                MarkerXValueChanged(this, new MarkerXValueEventArgs(index, preValX, preValXAbs, markerMode, traceType, true));
            } 

        }

        private void SetMarkerXVal(Int32 index, double val)
        {
            // Mode and trace are read before the write so that the event reports them alongside
            // the new value.
            MarkerTraceType m_MarkerTraceType = (MarkerTraceType)m_MarkerTrace[index].Value;

            eMarkerMode tempMarkerMode = (eMarkerMode)m_MarkerMode[index].Value;
            // updates the data
            m_MarkerXValue[index].Value = val;
            double tempValAbs = m_MarkerXValueAbs[index].Value;

            // If the XValue changed get the new actual XValue from the hardware. 
            // Else the XValue was determined to be out of range.  Fall 
            // through and send the event to the controller.
            if ((m_MarkerXValue[index].Value != m_MarkerXValue[index].PreviousValue) && (MarkerXValueChanged != null))
            {
                MarkerXValueChanged(this, new MarkerXValueEventArgs(index, val,tempValAbs, tempMarkerMode, m_MarkerTraceType, false));
            }
        }

        /// <summary>
        /// The step is a tenth of the used capture time, for example 1 ms for 10 ms. The trace
        /// argument does not affect the result.
        /// </summary>
        private double GetStep(MarkerTraceType theTrace)
        {
            double span = m_UsedCaptureTime.Value;
            return span / 10;
        }

        /// <summary>
        /// Divides the used capture time into 48 parts, for example 10 ms / 48 ≈ 0.208 ms.
        /// </summary>
        private double GetRpg(MarkerTraceType theTrace)
        {
            double span = m_UsedCaptureTime.Value;
            double bin = 48;
            return span / bin;
        }

        #endregion      // Private helpers
    }
}
