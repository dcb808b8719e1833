/*
 * Mirrors the amplitude-correction settings held in a shared data dictionary onto a
 * DVBAmpcorHandler with four correction slots. The constructor looks up the parameters by name,
 * copies their current values into the handler and then subscribes ValueChanged handlers, so later
 * edits reach the handler the same way. Per-slot events find their slot by locating the sender in
 * its parameter array. Center frequency, span and the apply flag are pushed to every slot or to
 * the handler as a whole. Application recall events set and clear a recalling flag.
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
    /// parameters while they live.
    /// </summary>
    public class DVBAmpcorAdapter
    {
        private IDataDictionary m_state;
        /// <summary>
        /// Lock shared with the owner of the state; OnRecall takes it before clearing m_recalling.
        /// </summary>
        private object m_stateLock;

        private DVBAmpcorHandler m_ampcorHandler;

        private IFrequencyParameter m_cf;
        private IFrequencyParameter m_span;

        /// <summary>
        /// Every loop and per-slot access assumes the parameter arrays and the handler hold at
        /// least this many entries.
        /// </summary>
        private const int NumCorrections = 4;

        private IBooleanParameter m_applyCorrections;
        private IBooleanParameterArray m_correctionState;
        private IEnumParameterArray m_frequencyInterpolation;
        /// <summary>
        /// Per-slot frequency (x) and value (y) lists, paired element by element in UpdateAmpcor.
        /// </summary>
        private IListParameterArray m_x;
        private IListParameterArray m_y;

        /// <summary>
        /// True from StateRecalling until StateRecalled has run.
        /// </summary>
        private bool m_recalling = false;

        public DVBAmpcorAdapter(DVBAmpcorHandler ampcorHandler,
                                IDataDictionary state,
                                IApplication parentApp,
                                Object stateLock)
        {
            m_state = state;
            m_stateLock = stateLock;
            m_ampcorHandler = ampcorHandler;
            m_cf = m_state.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = m_state.SafeGet<IFrequencyParameter>("Span");

            m_applyCorrections = m_state.SafeGet<IBooleanParameter>("AmpcorApplyCorrections");

            m_correctionState = m_state.SafeGet<IBooleanParameterArray>("AmpcorState");
            m_frequencyInterpolation = m_state.SafeGet<IEnumParameterArray>("AmpcorFrequencyInterpolation");

            m_x = m_state.SafeGet<IListParameterArray>("AmpcorX");
            m_y = m_state.SafeGet<IListParameterArray>("AmpcorY");

            for (int i = 0; i < NumCorrections; i++)
            {
                // Seeding each slot before subscribing makes the handler match the state without
                // waiting for a change event.
                m_ampcorHandler[i].On = m_correctionState[i].Value;
                // LogFreq is true only for Log; any other interpolation value selects linear.
                m_ampcorHandler[i].LogFreq = (EnumLogLin)m_frequencyInterpolation[i].Value == EnumLogLin.Log;
            }
            // Each handler is first called directly with null arguments to push the current value;
            // these handlers never read sender or e.
            Cf_ValueChanged(null, null);
            m_cf.ValueChanged += Cf_ValueChanged;
            Span_ValueChanged(null, null);
            m_span.ValueChanged += Span_ValueChanged;
            ApplyCorrections_ValueChanged(null, null);
            m_applyCorrections.ValueChanged += ApplyCorrections_ValueChanged;

            for (int i = 0; i < NumCorrections; i++)
            {
                m_correctionState[i].ValueChanged += CorrectionState_ValueChanged;
                m_frequencyInterpolation[i].ValueChanged += FrequencyInterpolation_ValueChanged;

                m_x[i].ValueChanged += X_ValueChanged;
                m_y[i].ValueChanged += Y_ValueChanged;

                m_ampcorHandler[i].NumPoints = 2001; // max afc size, handler will adjust to the current space points.

                // Only slots whose x list is non-null and non-empty get a table now; others keep
                // whatever table the handler already has.
                if (m_x[i].Value != null && m_x[i].Value.Length > 0)
                    UpdateAmpcor(i);
            }

            parentApp.StateRecalling += OnRecalling;
            parentApp.StateRecalled += OnRecall;
        }

        private void UpdateAmpcor(int index)
        {
            // The casts require ToArray to yield double arrays.
            double[] x = (double[])m_x[index].Value.ToArray();
            double[] y = (double[])m_y[index].Value.ToArray();

            // Mismatched lengths leave the previous table in place: if x grows from 3 to 4 points
            // while y still has 3, nothing is sent until y also has 4 and its ValueChanged
            // rebuilds the table.
            if (x.Length != y.Length)
			{
				return;
			}

			// Pairs keep list order, so x = {1e9, 2e9} and y = {0.5, 1.0} give the table (1e9,
			// 0.5), (2e9, 1.0).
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
            // Taking and releasing the lock makes this wait until any other holder of m_stateLock
            // has let go before the flag is cleared.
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
            m_ampcorHandler.ApplyCorrections = m_applyCorrections.Value;
        }

        private void Cf_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < NumCorrections; i++)
            m_ampcorHandler[i].CenterFreq = m_cf.Value;
        }

        private void Span_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < NumCorrections; i++)
            m_ampcorHandler[i].Span = m_span.Value;
        }

        private void CorrectionState_ValueChanged(object sender, EventArgs e)
        {
            // FindIndex maps the sending parameter back to its slot; the same index then reads
            // that slot's new value.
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
            // An edit to either list rebuilds the whole table for that slot.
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
