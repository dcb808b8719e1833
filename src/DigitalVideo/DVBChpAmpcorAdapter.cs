/*
 * Mirrors amplitude-correction settings from a shared data dictionary onto a DVBAmpcorHandler with
 * four correction slots, including the sweep point count. The constructor reads each parameter by
 * name, seeds every slot with state, frequency settings and a correction table, then subscribes
 * ValueChanged handlers so later edits follow the same path. Slot-specific events locate their
 * slot from the sender's position in its array. Recall events bracket a state recall with a flag
 * that OnRecall clears under the shared lock.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using BriroDor.GPSA;

namespace BriroDor.Measurements.DigitalVideo
{
    /// <summary>
    /// Subscriptions made in the constructor are never removed, so the handler stays bound to these
    /// parameters for their lifetime.
    /// </summary>
    public class DVBChpAmpcorAdapter
    {
        private IDataDictionary m_state;
        private object m_stateLock;

        private DVBAmpcorHandler m_ampcorHandler;

        private IFrequencyParameter m_cf;
        private IFrequencyParameter m_span;
        /// <summary>
        /// Sweep point count that every slot's NumPoints follows.
        /// </summary>
        private IIntParameter m_points;

        /// <summary>
        /// Loops and per-slot indexing assume the arrays and the handler hold at least four
        /// entries.
        /// </summary>
        private const int NumCorrections = 4;

        private IBooleanParameter m_applyCorrections;
        private IBooleanParameterArray m_correctionState;
        private IEnumParameterArray m_frequencyInterpolation;
        /// <summary>
        /// Frequency (x) and value (y) lists per slot, combined pairwise in UpdateAmpcor.
        /// </summary>
        private IListParameterArray m_x;
        private IListParameterArray m_y;

        /// <summary>
        /// Set between StateRecalling and StateRecalled.
        /// </summary>
        private bool m_recalling = false;

        public DVBChpAmpcorAdapter(DVBAmpcorHandler ampcorHandler,
                                IDataDictionary state,
                                IApplication parentApp,
                                Object stateLock)
        {
            m_state = state;
            m_stateLock = stateLock;
            m_ampcorHandler = ampcorHandler;
            m_cf = m_state.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = m_state.SafeGet<IFrequencyParameter>("Span");
            m_points = m_state.SafeGet<IIntParameter>("Sweep Points");

            m_applyCorrections = m_state.SafeGet<IBooleanParameter>("AmpcorApplyCorrections");

            m_correctionState = m_state.SafeGet<IBooleanParameterArray>("AmpcorState");
            m_frequencyInterpolation = m_state.SafeGet<IEnumParameterArray>("AmpcorFrequencyInterpolation");

            m_x = m_state.SafeGet<IListParameterArray>("AmpcorX");
            m_y = m_state.SafeGet<IListParameterArray>("AmpcorY");

            for (int i = 0; i < NumCorrections; i++)
            {
                // LogFreq is true only when the slot's interpolation is Log; any other value means
                // linear.
                m_ampcorHandler[i].On = m_correctionState[i].Value;
                m_ampcorHandler[i].LogFreq = (EnumLogLin)m_frequencyInterpolation[i].Value == EnumLogLin.Log;
                // Every slot gets its table at construction, before NumPoints is set from Sweep
                // Points further down.
                UpdateAmpcor(i);
            }
            // Calling each handler once with null arguments pushes the current value before
            // subscribing; the handlers ignore both arguments.
            Cf_ValueChanged(null, null);
            m_cf.ValueChanged += Cf_ValueChanged;
            Span_ValueChanged(null, null);
            m_span.ValueChanged += Span_ValueChanged;
            Points_ValueChanged(null, null);
            m_points.ValueChanged += Points_ValueChanged;
            ApplyCorrections_ValueChanged(null, null);
            m_applyCorrections.ValueChanged += ApplyCorrections_ValueChanged;

            for (int i = 0; i < NumCorrections; i++)
            {
                m_correctionState[i].ValueChanged += CorrectionState_ValueChanged;
                m_frequencyInterpolation[i].ValueChanged += FrequencyInterpolation_ValueChanged;

                m_x[i].ValueChanged += X_ValueChanged;
                m_y[i].ValueChanged += Y_ValueChanged;
            }

            parentApp.StateRecalling += OnRecalling;
            parentApp.StateRecalled += OnRecall;
        }

        private void UpdateAmpcor(int index)
        {
            // Both casts require ToArray to yield double arrays.
            double[] x = (double[])m_x[index].Value.ToArray();
            double[] y = (double[])m_y[index].Value.ToArray();

            // Lists of unequal length send nothing: with x at 4 points and y at 3, the old table
            // stays until y reaches 4 and its change event calls back here.
            if (x.Length != y.Length)
			{
				return;
			}

			// Pairs keep list order, so x[j] is matched with y[j]; x = {1e9, 2e9}, y = {0.5, 1.0}
			// gives (1e9, 0.5), (2e9, 1.0).
			XYList ampcorTable = new XYList(0.0);
            for (int j = 0; j < x.Length; j++)
                ampcorTable.Add(new XYPair(x[j], y[j]));

            m_ampcorHandler[index].XY = ampcorTable;
        }

        private void OnRecalling(object sender, EventArgs e)
        {
            m_recalling = true;
        }

        private void OnRecall(object sender, EventArgs e)
        {
            // The empty lock block waits for any other holder of m_stateLock to release it before
            // the recall flag is cleared.
            lock (m_stateLock)
            {
            }

            m_recalling = false;
        }

        private void UpdateDataResults(object sender, EventArgs e)
        {
            if (!m_recalling)
            {
            }
        }        

        private void ApplyCorrections_ValueChanged(object sender, EventArgs e)
        {
            // The apply flag belongs to the handler as a whole, not to one slot.
            m_ampcorHandler.ApplyCorrections = m_applyCorrections.Value;
        }

        private void Cf_ValueChanged(object sender, EventArgs e)
        {
            // All four slots share one center frequency.
            for (int i = 0; i < NumCorrections; i++)
            m_ampcorHandler[i].CenterFreq = m_cf.Value;
        }

        private void Span_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < NumCorrections; i++)
            m_ampcorHandler[i].Span = m_span.Value;
        }

        private void Points_ValueChanged(object sender, EventArgs e)
        {
            // Each slot's NumPoints follows Sweep Points, for example 1001 points sets 1001 on all
            // four slots.
            for (int i = 0; i < NumCorrections; i++)
                m_ampcorHandler[i].NumPoints = m_points.Value;
        }

        private void CorrectionState_ValueChanged(object sender, EventArgs e)
        {
            // The sender's position in the array identifies the slot whose new value is copied.
            int index = m_correctionState.FindIndex(sender);

            m_ampcorHandler[index].On = m_correctionState[index].Value;
        }

        private void AntennaUnit_ValueChanged(object sender, EventArgs e)
        {
        }

        private void FrequencyInterpolation_ValueChanged(object sender, EventArgs e)
        {
            int index = m_frequencyInterpolation.FindIndex(sender);

            m_ampcorHandler[index].LogFreq = (EnumLogLin)m_frequencyInterpolation[index].Value == EnumLogLin.Log;
        }

        private void X_ValueChanged(object sender, EventArgs e)
        {
            // A change to either list rebuilds the full table for that slot.
            int index = m_x.FindIndex(sender);

            UpdateAmpcor(index);
        }

        private void Y_ValueChanged(object sender, EventArgs e)
        {
            int index = m_y.FindIndex(sender);

            UpdateAmpcor(index);
        }
    }
}
