/*
 * Runs the measurement state-machine hooks that prepare averaging, run the MAC measurement, turn
 * its output into results and stop it on abort. Result processing works only once acquisition has
 * completed. It takes SyncRoot and then DataObject.SyncRoot, flags display views the selected
 * radio standard cannot show, then reads the MAC output, averages it and marks results updated.
 * Both abort paths stop the MAC measurement, and the auto-detect form is hidden after each
 * processing pass and on abort.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;
using ExpRepeat = Keysight.SA.Data.ExpRepeatParameter.ExpRepeat;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Only None maps to None; every other UI source becomes a streamed capture.
        /// </summary>
        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            if (dataSourceUi == DataSourceSoapp.None)
                return CaptureBufferEnums.DataSourceType.None;
            else
                return CaptureBufferEnums.DataSourceType.StreamedCapture;
        }

        /// <inheritdoc />
        public override void Abort()
        {
            // The MAC measurement is stopped before the base class abort runs.
            m_macMeas.Abort();

            base.Abort();
        }

        /// <inheritdoc />
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // The same steps run whatever state was last active.
            m_macMeas.Abort();

            HideAutoDetectForm();
        }

        /// <summary>
        /// The event handler ignores sender and arguments and only triggers an abort and restart.
        /// </summary>
        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        #region Measurement state machine

        /// <inheritdoc />
        protected override void OnReady()
        {
            _measSM.AverageState = _averageState.Value;
            // Averages are cleared only at the start of a repeat-mode averaging run. For example,
            // with averaging on, Repeat mode and a counter of 0, the accumulated results are
            // cleared, while a counter of 3 keeps them.
            if (_averageState.Value && _averageMode.Value == ExpRepeat.Repeat &&
                _averageCounter.Value == 0)
            {
                ClearAverage();
            }
        }

        /// <inheritdoc />
        protected override void OnAcquisition()
        {

            m_macMeas.Execute();

        }

        /// <inheritdoc />
        protected override void OnProcessResults()
        {
            // Without a completed acquisition, nothing is processed and only the form is hidden.
            if (m_AcqCompleted)
            {
                lock (SyncRoot)
                {

                    // Status bits are copied only when the MAC measurement supplied some.
                    if (m_macMeas.StatusBits != null)
                        _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);

                    //T Mm特性にTMCCサポートなしのエラーメッセージ追加
                    if ((DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                    {
                        // Under the Tmm standard, the TMCC and AC decoding views get a
                        // NoResultAvailable message.
                        if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.TMCCDecoding) ||
                            DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ACDecoding))
                        {
                            Hashtable message = new Hashtable();
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "Not supported in Tmm");
                            _statusBitsManager.SetStatusBitsWithCustomMessage(message);
                        }
                    }


                    //T Tsb特性にTmmモードエラーメッセージ追加
                    if (!(DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                    {
                        // Standards other than Tmm flag the TmmConfig view in the same way.
                        if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.TmmConfig))
                        {
                            Hashtable message = new Hashtable();
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "Not supported in T/Tsb");
                            _statusBitsManager.SetStatusBitsWithCustomMessage(message);
                        }
                    }


                    // This lock is always taken inside SyncRoot, so the two locks are acquired in
                    // that order.
                    lock (DataObject.SyncRoot)
                    {
                        DoProcessResults();





                        //autoDetection and TMCCdecoding
                        if (!(DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                        {
                            // Decoding runs only for standards other than Tmm, and only when
                            // auto-detection or the TMCC state is on; TMCC decoding precedes AC
                            // decoding.
                            if (DataDictionary.SafeGet<IBooleanParameter>("AutoDetectFlag").Value || DataDictionary.SafeGet<IBooleanParameter>("TMCCState").Value )
                            {
                                TMCCDecoding();

                                ACDecoding();

                            }
                        }

                    }
                }
            }

            // The form is hidden on every pass, whether or not results were processed.
            HideAutoDetectForm();
        }




        private void DoProcessResults()
        {
            var isResultsUpdated = DataDictionary.SafeGet<IBooleanParameter>("IsResultsUpdated");

            GetMacOutput();

            Average();




            // The flag is set only after the output has been read and averaged, so an exception in
            // either step leaves it unchanged.
            isResultsUpdated.Value = true;
        }

        #endregion
    }
}
