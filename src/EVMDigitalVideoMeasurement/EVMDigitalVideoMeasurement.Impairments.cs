/*
 * Extends the video EVM measurement with a telnet poller for three reply strings, coupling and
 * data-source hooks, and the numeric core: a Calc_Impairment pass plus RMS, peak and EVM helpers
 * over float segments. Calc_Impairment keeps running averages of central-carrier points in member
 * grids across calls. From those grids it derives quadrature error, amplitude imbalance and a
 * symmetry ratio, then publishes ideal and measured point traces. OnMacCompleted and DoCopyTrace
 * both take m_lock, so the acquisition-completed flag, the DataReady signal and the copy of the
 * averaged trace do not interleave. The remaining public methods toggle dialogs, set tuning flags,
 * delete raw data, or copy the acquired I/Q block into the application capture buffer, each ending
 * in a restart or a resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Agilent.Common.Data;
using Agilent.Common.MemoryManager;
using Agilent.TMFrameworkInternal;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.Utility;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Data;      // for SAList
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
	public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
        /// <summary>
        /// Polls a telnet host with three commands in rotation and writes each reply into a
        /// matching string parameter of the data dictionary; the command sent and the parameter
        /// written are both chosen from the same counter.
        /// </summary>
        public class RunTelnet
        {
            /// <summary>
            /// Created anew by every Connect call; Send and Recive use it without checks, so
            /// Connect must come first.
            /// </summary>
            private De.Mud.Telnet.TelnetWrapper m_t;
            /// <summary>
            /// Filled in the constructor; the reply handler looks its three string parameters up
            /// here.
            /// </summary>
            private DataDictionary m_data;
            /// <summary>
            /// Set once Connect returns and cleared by the disconnect event; Disconnect closes the
            /// socket only while it is set.
            /// </summary>
            private bool m_connect;
            /// <summary>
            /// Gate for the request cycle: UpdateResutls and Recive act only while it is true,
            /// Recive clears it, and the reply handler sets it again.
            /// </summary>
            private bool m_ready;
            /// <summary>
            /// Index of the current command modulo m_ResultNum; it advances only when a reply
            /// arrives, so a reply is filed under the command that produced it.
            /// </summary>
            private int m_counter;
            /// <summary>
            /// Number of commands in rotation; both switches handle exactly three cases, so
            /// changing this value means changing both switches.
            /// </summary>
            private int m_ResultNum = 3;

            public RunTelnet(IDataDictionary Data)
            {
                // Casting through object turns the interface into the concrete dictionary; this
                // throws InvalidCastException when another implementation is passed.
                m_data = (DataDictionary)(object)Data;
                m_connect = false;
                m_ready = false;
            }

            public void Connect(string host, int port)
            {
                // The event handlers are attached before Connect, so a reply or a drop right after
                // connecting still reaches this class.
                m_t = new De.Mud.Telnet.TelnetWrapper();
                m_t.Disconnected += new De.Mud.Telnet.DisconnectedEventHandler(OnDisconnect);
                m_t.DataAvailable += new De.Mud.Telnet.DataAvailableEventHandler(OnDataAvailable);
                m_t.TerminalType = "NETWORK-VIRTUAL-TERMINAL";
                m_t.Hostname = host;
                m_t.Port = port;
                m_t.Connect();
                // The flags are set only after Connect returns; if Connect throws, the object
                // stays not ready and not connected.
                m_connect = true;
                m_ready = true;
                // Starting at zero makes the first command sent the first case of the rotation.
                m_counter = 0;
            }

            public void Disconnect()
            {
                // Skipped after the disconnect event has cleared the flag, so an already dropped
                // link is not closed again.
                if (m_connect == true)
                    m_t.Close();
            }

            public void UpdateResutls()
            {
                if (m_ready == true)
                {
                    // The counter picks the command, e.g. m_counter 4 gives 4 % 3 = 1, which sends
                    // the second command.
                    switch (m_counter % m_ResultNum)
                    {
                        case 0:
                            Send("getRFPreVitBer");
                            break;
                        case 1:
                            Send("getRFPreRsBer");
                            break;
                        case 2:
                            Send("getRFPostRsBer");
                            break;
                    }
                }
            }

            public void Send(string cmd)
            {
                // Each command is terminated with the wrapper's CRLF line ending.
                m_t.Send(cmd + m_t.CRLF);
            }

            public void Recive()
            {
                if (m_ready == true)
                {
                    // Clearing the gate after starting the read blocks further sends and reads
                    // until OnDataAvailable reopens it.
                    m_t.Receive();
                    m_ready = false;
                }
            }

            private void OnDataAvailable(Object sender, Net.Graphite.Telnet.DataAvailableEventArgs e)
            {
                char[] buf = e.Data.ToCharArray();
                String sbuf = "";
                int i;
                // An empty reply, or one not starting with a digit, is stored as "---". Otherwise
                // the characters up to the first carriage return are kept, e.g. "12.5\r\n" becomes
                // "12.5".
                if (buf.Length == 0 || (buf[0] >= '0' && buf[0] <= '9') == false)
                {
                    sbuf = "---";
                }
                else
                {
                    for (i = 0; i < buf.Length && buf[i] != '\r'; i++)
                    {
                        sbuf += buf[i].ToString();
                    }
                }

                // Uses the counter before it is incremented, so the value lands in the parameter
                // that matches the command just sent.
                switch (m_counter % (m_ResultNum))
                {
                    case 0:
                        {
                            IStringParameter para = m_data.SafeGet<IStringParameter>("DiviPreVitBer");
                            para.Value = sbuf;
                            break;
                        }
                    case 1:
                        {
                            IStringParameter para = m_data.SafeGet<IStringParameter>("DiviPreRsBer");
                            para.Value = sbuf;
                            break;

                        }
                    case 2:
                        {
                            IStringParameter para = m_data.SafeGet<IStringParameter>("DiviPostRsBer");
                            para.Value = sbuf;                            
                            break;

                        }
                }

                // Advancing the counter and reopening the gate lets the next UpdateResutls send
                // the following command.
                m_counter++;
                m_ready = true;
            }

            private void OnDisconnect(object sender, EventArgs e)
            {
                // Both flags drop, so UpdateResutls and Recive stop; Send itself has no such
                // check.
                m_connect = false;
                m_ready = false;
            }
        }

        #region MeasurementBase Virtual Methods
        // (See also: Protected and IMeasurement Methods)

        // Re-Sync our earlier guiding of the DataDictionary settings and our measurement infrastructure
        // after switching away and back to this measurement.
        protected override void SwappedIn()
        {
            // The base class re-syncs first; then the valid settings are recomputed from the
            // "Microwave Path Implemented" table.
            base.SwappedIn();

            Hashtable implementedList = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedList);
        }

        // Do any adjustments to our settings that we need to do to couple our measurement settings
        // (such as Frequency, RefLevel, and Span) from the other measurements.  This function is
        // called when switching to the measurement, and when someone selects the Auto Couple
        // button.
        public override void DoAutoCouple(CoupleType option)
        {
            // Only AutoCoupleAll turns the three auto states on; every other option turns them
            // off.
            bool autoCouple = (option == CoupleType.AutoCoupleAll);

            // All three state changes are made between DeferResolve and Resolve.
            DependencyResolver.DeferResolve();
            // modify the data parameters
            m_centerFreqStepState.Value = autoCouple;
            DataDictionary.SafeGet<IBooleanParameter>("SampleRateState").Value = autoCouple;                
            m_IfGainAutoMan.Value = autoCouple;                
            DependencyResolver.Resolve();
            //display title
            if (m_messageService != null)
            {
                // The message line is touched only when a message service exists: an advisory when
                // coupling, a cleared line otherwise.
                if (autoCouple == true)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Coupled));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // Throws InvalidCastException if the sender passes event args of another type.
            var eventArgs = (EventArgsDiagAcq)e;

            // The new data source settings go to the MAC measurement and, when it exists, to the
            // common I/Q acquisition variables; the restart that follows runs with them.
            m_macMeas.DataSourceLocationType = eventArgs.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = eventArgs.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = eventArgs.SimulationType;
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = eventArgs.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = eventArgs.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = eventArgs.SimulationType;
            }
            //Abort self and let the framework restart automatically
            AbortAndRestart();
        }

        /// <summary>
        /// len is the stride of one symbol row in the interleaved measured and reference vectors.
        /// For each pair in m_DvbCentralCarrierV the reference imaginary is read at
        /// 2*(len/2)+tmpi*len+1; for even len that is len*(tmpi+1)+1, e.g. len 8 and tmpi 2 give
        /// 25.
        /// </summary>
        private void Calc_Impairment(int len)
        {
            int tmpi, tmpj, tmpk;
            int pos1, pos2, pos3, pos4, tmpPos1, tmpPos2, tmppos3, tmppos4;
            IEnumParameter modDataForm;
            modDataForm = DataDictionary.SafeGet<IEnumParameter>("Mod Format");

            // Mod Format values 0, 1 and 2 give 2, 4 and 8 levels per axis, and any other value
            // falls back to 2. The grid then holds ConstellationLen squared points.
            switch ((int)modDataForm.Value)
            {
                case 0:
                    ConstellationLen = 2;
                    break;
                case 1:
                    ConstellationLen = 4;
                    break;
                case 2:
                    ConstellationLen = 8;
                    break;
                default:
                    ConstellationLen = 2;
                    break;
            }
            // The impairment analysis runs only when the FFT Size enum value is 2048 and the
            // estimator is BluntForce; otherwise the else branch sets the four results to NaN and
            // leaves the averages untouched.
            if ((int)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value == 2048 && (int)((enumIQMismatchEstType)DataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType").Value) == (int)enumIQMismatchEstType.BluntForce)
            {

                // Each I/Q pair in the central carrier vector is one measured point; the loop
                // steps two floats at a time.
                for (tmpi = 0; tmpi < m_DvbCentralCarrierV.Length; tmpi += 2)
                {
                    Complex centCarrMeasured = new Complex(0, 0);
                    centCarrMeasured.Real = m_DvbCentralCarrierV[tmpi];
                    centCarrMeasured.Imaginary = m_DvbCentralCarrierV[tmpi + 1];

                    // A zero reference imaginary part sends the point to the four-slot BPSK table;
                    // any other point is quantized onto the square grid.
                    if (m_DvbReferenceV[2 * (len / 2) + tmpi * len + 1] == 0)
                    {
                        // Slot 0 or 1 comes from comparing the magnitude with the midpoint between
                        // |m_DvbReferenceV[0]| and 1, and a positive real part adds 2. E.g.
                        // reference 0.3 gives threshold 0.65, so real -0.9 maps to slot 1 and real
                        // 0.5 to slot 2.
                        if (Math.Abs(centCarrMeasured.Real) < ((Math.Abs(m_DvbReferenceV[0]) + 1.0) / 2.0))
                            pos1 = 0;
                        else
                            pos1 = 1;
                        if (centCarrMeasured.Real > 0.0)
                            pos1 += 2;

                        // Incremental mean: the new average is (old*n + x)/(n+1), where n is the
                        // slot's sample count.
                        m_ConstlnArrayBPSK[pos1].Real = (m_ConstlnArrayBPSK[pos1].Real * m_ConstlnNumArrayBPSK[pos1] + centCarrMeasured.Real) / (m_ConstlnNumArrayBPSK[pos1] + 1);
                        m_ConstlnArrayBPSK[pos1].Imaginary = (m_ConstlnArrayBPSK[pos1].Imaginary * m_ConstlnNumArrayBPSK[pos1] + centCarrMeasured.Imaginary) / (m_ConstlnNumArrayBPSK[pos1] + 1);
                        // A count that reaches int.MaxValue is pinned back to 50 instead of
                        // overflowing, so later samples then weigh 1/51 each.
                        if (m_ConstlnNumArrayBPSK[pos1] == int.MaxValue)
                            m_ConstlnNumArrayBPSK[pos1] = 50;
                        else
                            m_ConstlnNumArrayBPSK[pos1]++;
                    }
                    else
                    {
                        // Picks the first index whose boundary, the midpoint between adjacent
                        // ideal real values, lies above the measured real part. With ideal reals
                        // -3, -1, 1, 3 the boundaries are -2, 0, 2, so 0.5 maps to index 2. This
                        // needs ideal reals ascending along the first index.
                        pos1 = 0;
                        for (; pos1 < ConstellationLen - 1; pos1++)
                        {
                            if (centCarrMeasured.Real < ((m_IdealConstlnArray[pos1, 0].Real + m_IdealConstlnArray[pos1 + 1, 0].Real) / 2.0))
                                break;
                        }
                        if (centCarrMeasured.Real > ((m_IdealConstlnArray[ConstellationLen - 2, 0].Real + m_IdealConstlnArray[ConstellationLen - 1, 0].Real) / 2.0))
                            pos1 = ConstellationLen - 1;

                        // Same quantization along the second index, using the ideal imaginary
                        // values of the first row.
                        pos2 = 0;
                        for (; pos2 < ConstellationLen - 1; pos2++)
                        {
                            if (centCarrMeasured.Imaginary < ((m_IdealConstlnArray[0, pos2].Imaginary + m_IdealConstlnArray[0, (pos2 + 1)].Imaginary) / 2.0))
                                break;
                        }
                        if (centCarrMeasured.Imaginary > ((m_IdealConstlnArray[0, (ConstellationLen - 2)].Imaginary + m_IdealConstlnArray[0, (ConstellationLen - 1)].Imaginary) / 2.0))
                            pos2 = ConstellationLen - 1;

                        // Running mean per grid cell, with the sample count kept in
                        // m_ConstlnNumArray at the same indices.
                        m_ConstlnArray[pos1, pos2].Real = (m_ConstlnArray[pos1, pos2].Real * m_ConstlnNumArray[pos1, pos2] + centCarrMeasured.Real) / (m_ConstlnNumArray[pos1, pos2] + 1);
                        m_ConstlnArray[pos1, pos2].Imaginary = (m_ConstlnArray[pos1, pos2].Imaginary * m_ConstlnNumArray[pos1, pos2] + centCarrMeasured.Imaginary) / (m_ConstlnNumArray[pos1, pos2] + 1);

                        if (m_ConstlnNumArray[pos1, pos2] == int.MaxValue)
                            m_ConstlnNumArray[pos1, pos2] = 50;
                        else
                            m_ConstlnNumArray[pos1, pos2]++;
                    }
                }

                //quadrature error:
                pos3 = 0;
                pos4 = 0;
                tmppos3 = 0;
                tmppos4 = 0;
                tmpPos1 = 0;
                tmpPos2 = 0;
                int tmpSwap;
                int colNum = 0;
                int rowNum = 0;
                double quadRad = 0.0;
                double quadRadCol = 0.0;
                double quadRadRow = 0.0;
                // For each second-index line, the scan keeps the two most populated cells
                // (pos3/pos4 first, tmppos3/tmppos4 second) and counts occupied cells in tmpi. A
                // line is used only when at least two cells are occupied.
                for (pos2 = 0; pos2 < ConstellationLen; pos2++)
                {
                    tmpi = 0;
                    tmpj = 0;
                    tmpk = 0;
                    for (pos1 = 0; pos1 < ConstellationLen; pos1++)
                    {
                        if (m_ConstlnNumArray[pos1, pos2] != 0)
                            tmpi += 1;
                        if (m_ConstlnNumArray[pos1, pos2] > tmpj)
                        {
                            tmpj = m_ConstlnNumArray[pos1, pos2];
                            tmppos3 = pos1;
                            tmppos4 = pos2;
                        }
                        if (tmpj > tmpk)
                        {
                            tmpSwap = tmpk;
                            tmpPos1 = pos3;
                            tmpPos2 = pos4;
                            tmpk = tmpj;
                            pos3 = tmppos3;
                            pos4 = tmppos4;
                            tmpj = tmpSwap;
                            tmppos3 = tmpPos1;
                            tmppos4 = tmpPos2;
                        }
                    }
                    if (tmpi >= 2)
                    {
                        // Atan2 of the difference between the two averaged points, folded into [0,
                        // π]. Adding or subtracting π/2 then brings this line's angle near π/2,
                        // whichever way it points.
                        quadRad = Math.Atan2((m_ConstlnArray[pos3, pos4].Imaginary - m_ConstlnArray[tmppos3, tmppos4].Imaginary), (m_ConstlnArray[pos3, pos4].Real - m_ConstlnArray[tmppos3, tmppos4].Real));
                        if (quadRad < 0.0)
                            quadRad = (Math.PI + quadRad);
                        if (quadRad > (Math.PI / 2.0))
                            quadRadCol += quadRad - Math.PI / 2.0;
                        else
                            quadRadCol += quadRad + Math.PI / 2.0;
                        colNum += 1;
                    }
                }
                // Averages over the qualifying lines; a count of zero leaves the sum untouched and
                // yields NaN below.
                if (colNum != 0)
                    quadRadCol = quadRadCol / colNum;

                // The same two-cell search runs along the first index; these lines are expected
                // near π/2 and are summed without the shift.
                for (pos1 = 0; pos1 < ConstellationLen; pos1++)
                {
                    tmpi = 0;
                    tmpj = 0;
                    tmpk = 0;
                    for (pos2 = 0; pos2 < ConstellationLen; pos2++)
                    {
                        if (m_ConstlnNumArray[pos1, pos2] != 0)
                            tmpi += 1;
                        if (m_ConstlnNumArray[pos1, pos2] > tmpj)
                        {
                            tmpj = m_ConstlnNumArray[pos1, pos2];
                            tmppos3 = pos1;
                            tmppos4 = pos2;
                        }
                        if (tmpj > tmpk)
                        {
                            tmpSwap = tmpk;
                            tmpPos1 = pos3;
                            tmpPos2 = pos4;
                            tmpk = tmpj;
                            pos3 = tmppos3;
                            pos4 = tmppos4;
                            tmpj = tmpSwap;
                            tmppos3 = tmpPos1;
                            tmppos4 = tmpPos2;
                        }
                    }
                    if (tmpi >= 2)
                    {
                        quadRad = Math.Atan2((m_ConstlnArray[pos3, pos4].Imaginary - m_ConstlnArray[tmppos3, tmppos4].Imaginary), (m_ConstlnArray[pos3, pos4].Real - m_ConstlnArray[tmppos3, tmppos4].Real));
                        if (quadRad < 0.0)
                            quadRad = (Math.PI + quadRad);
                        quadRadRow += quadRad;
                        rowNum += 1;
                    }
                }
                if (rowNum != 0)
                    quadRadRow = quadRadRow / rowNum;

                // The error is the mean row angle minus the shifted mean column angle, in degrees.
                // E.g. rows at π/2+0.01 and columns at 0.02 (shifted to π/2+0.02) give -0.01 rad,
                // about -0.57°.
                if (rowNum != 0 && colNum != 0)
                    m_QuadErr = (quadRadRow - quadRadCol) * 180.0 / Math.PI;
                else
                    m_QuadErr = Double.NaN;

                //amplitude imbalance:
                int pointNum = 0;
                double sumIQ = 0.0;
                double sumI = 0.0;
                double sumQ = 0.0;
                double realPart = 0.0;
                double imaginaryPart = 0.0;
                for (pos1 = 0; pos1 < ConstellationLen; pos1++)
                {
                    for (pos2 = 0; pos2 < ConstellationLen; pos2++)
                    {
                        if (m_ConstlnNumArray[pos1, pos2] != 0)
                        {
                            sumI += m_ConstlnArray[pos1, pos2].Real / m_IdealConstlnArray[pos1, pos2].Real;
                            sumQ += m_ConstlnArray[pos1, pos2].Imaginary / m_IdealConstlnArray[pos1, pos2].Imaginary;
                            pointNum++;
                        }
                    }
                }
                if (pointNum != 0)
                {
                    realPart = sumI / pointNum;
                    imaginaryPart = sumQ / pointNum;
                    m_AmptdImbalancedB = 20.0 * Math.Log10(realPart / imaginaryPart);
                    if (realPart >= imaginaryPart)
                        m_AmptdImbalance = (realPart / imaginaryPart - 1.0) * 100.0;
                    else
                        m_AmptdImbalance = (1.0 - imaginaryPart / realPart) * 100.0;
                }
                else
                {
                    m_AmptdImbalancedB = Double.NaN;
                    m_AmptdImbalance = Double.NaN;
                }

                //constellation symmetry:
                Complex tmpS1 = new Complex(0.0, 0.0);
                int tmpx = 0;
                int tmpy = 0;
                int tmpn = 0;
                Complex S2 = new Complex(0.0, 0.0);
                Complex S3 = new Complex(0.0, 0.0);
                // Walks the measured vector at the same offsets, skips points whose reference
                // imaginary is zero, and quantizes the rest onto the grid. The first accepted
                // point becomes the previous sample.
                for (tmpi = 0; tmpi < m_DvbCentralCarrierV.Length; tmpi += 2)
                {
                    Complex centCarrMeasured = new Complex(0.0, 0.0);
                    centCarrMeasured.Real = m_DvbMeasuredV[2 * (len / 2) + tmpi * len];
                    centCarrMeasured.Imaginary = m_DvbMeasuredV[2 * (len / 2) + tmpi * len + 1];
                    if (m_DvbReferenceV[2 * (len / 2) + tmpi * len + 1] != 0)
                    {
                        pos1 = 0;
                        for (; pos1 < ConstellationLen - 1; pos1++)
                        {
                            if (centCarrMeasured.Real < ((m_IdealConstlnArray[pos1, 0].Real + m_IdealConstlnArray[pos1 + 1, 0].Real) / 2.0))
                                break;
                        }
                        if (centCarrMeasured.Real > ((m_IdealConstlnArray[ConstellationLen - 2, 0].Real + m_IdealConstlnArray[ConstellationLen - 1, 0].Real) / 2.0))
                            pos1 = ConstellationLen - 1;

                        pos2 = 0;
                        for (; pos2 < ConstellationLen - 1; pos2++)
                        {
                            if (centCarrMeasured.Imaginary < ((m_IdealConstlnArray[0, pos2].Imaginary + m_IdealConstlnArray[0, pos2 + 1].Imaginary) / 2.0))
                                break;
                        }
                        if (centCarrMeasured.Imaginary > ((m_IdealConstlnArray[0, (ConstellationLen - 2)].Imaginary + m_IdealConstlnArray[0, (ConstellationLen - 1)].Imaginary) / 2.0))
                            pos2 = ConstellationLen - 1;

                        tmpn++;
                        if (tmpn == 1)
                        {
                            tmpx = pos1;
                            tmpy = pos2;
                            tmpS1.Real = centCarrMeasured.Real;
                            tmpS1.Imaginary = centCarrMeasured.Imaginary;
                        }
                        else
                        {
                            // For consecutive points in different cells, S2 is the ratio of the
                            // current to the previous measured value. S3 solves the model measured
                            // = k·(ideal + c) for the offset c, since S2 = (ideal_cur +
                            // c)/(ideal_prev + c).
                            if (!((pos1 == tmpx) && (pos2 == tmpy)))
                            {
                                S2 = centCarrMeasured / tmpS1;
                                S3 = (m_IdealConstlnArray[pos1, pos2] - (m_IdealConstlnArray[tmpx, tmpy] * S2))
                                    / (S2 - (Complex)1.0);
                                double sumSymbolPowerI = Math.Pow(m_IdealConstlnArray[pos1, pos2].Real, 2.0)
                                    + Math.Pow(m_IdealConstlnArray[pos1, pos2].Imaginary, 2.0);
                                double sumNoisePower = Math.Pow(S3.Real, 2.0) + Math.Pow(S3.Imaginary, 2.0);
                                // Running mean of |ideal|² over |c|², weighted by m_CSnum. Like
                                // the ratio itself, this count persists across calls and is pinned
                                // at 50 on reaching int.MaxValue.
                                m_Sig2RCPowerRatio = ((m_Sig2RCPowerRatio * m_CSnum) + (sumSymbolPowerI / sumNoisePower)) / (m_CSnum + 1);
                                if (m_CSnum == int.MaxValue)
                                    m_CSnum = 50;
                                else
                                    m_CSnum++;
                                tmpx = pos1;
                                tmpy = pos2;
                            }
                            // The current point becomes the previous sample even when it fell in
                            // the same cell as before.
                            tmpS1.Real = centCarrMeasured.Real;
                            tmpS1.Imaginary = centCarrMeasured.Imaginary; ;
                        }
                        // Recomputed after each accepted point as 10·log10 of the averaged ratio;
                        // NaN while no ratio has been averaged.
                        if (m_CSnum != 0)
                            m_CS = 10.0 * Math.Log10(m_Sig2RCPowerRatio);
                        else
                            m_CS = Double.NaN;
                    }
                }
            }
            else
            {
                m_QuadErr = Double.NaN;
                m_AmptdImbalance = Double.NaN;
                m_AmptdImbalancedB = Double.NaN;
                m_CS = Double.NaN;
            }

            // The reference trace holds every ideal grid point, followed by four extra points: two
            // reference pairs, each with its negation.
            if (iqRefCenterCarrArray == null || iqRefCenterCarrArray.Length != (m_IdealConstlnArray.Length + 4) * 2)
                iqRefCenterCarrArray.Resize((m_IdealConstlnArray.Length + 4) * 2);
            if (m_IdealConstlnArray != null)
            {
                for (tmpi = 0; tmpi < m_IdealConstlnArray.Length * 2; tmpi += 2)
                {
                    // The flat point index tmpi/2 maps row-major onto the grid, e.g. tmpi 10 with
                    // ConstellationLen 4 is point 5, i.e. [1,1]. This requires both grid
                    // dimensions to equal ConstellationLen.
                    iqRefCenterCarrArray[tmpi] = (float)m_IdealConstlnArray[tmpi / 2 / ConstellationLen, tmpi / 2 % ConstellationLen].Real;
                    iqRefCenterCarrArray[tmpi + 1] = (float)m_IdealConstlnArray[tmpi / 2 / ConstellationLen, tmpi / 2 % ConstellationLen].Imaginary;
                }
                int tmpKK = 0;
                // Two passes of four floats each: the first copies m_DvbReferenceV[0..1] and its
                // negation, the second copies the pair TPS_BITS_NUM floats later. E.g. a 16-point
                // grid fills floats 32 to 39.
                for (tmpi = m_IdealConstlnArray.Length * 2; tmpi < (m_IdealConstlnArray.Length + 4) * 2; tmpi += 4)
                {
                    iqRefCenterCarrArray[tmpi] = m_DvbReferenceV[tmpKK];
                    iqRefCenterCarrArray[tmpi + 1] = m_DvbReferenceV[tmpKK + 1];
                    iqRefCenterCarrArray[tmpi + 2] = -m_DvbReferenceV[tmpKK];
                    iqRefCenterCarrArray[tmpi + 3] = -m_DvbReferenceV[tmpKK + 1];
                    tmpKK += TPS_BITS_NUM;
                }
                m_IqRefCenterCarrTraceVector.Value = ListValueUtil.GetSAListValue(iqRefCenterCarrArray);
            }
            // The measured trace is rebuilt only for BluntForce; otherwise the array from an
            // earlier call is published again at the end.
            if ((int)((enumIQMismatchEstType)DataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType").Value) == (int)enumIQMismatchEstType.BluntForce)
            {
                if (iqCenterCarrArray == null || iqCenterCarrArray.Length != (m_ConstlnArray.Length + 4) * 2)
                    iqCenterCarrArray.Resize((m_ConstlnArray.Length + 4) * 2);
                if (m_ConstlnArray != null)
                {
                    for (tmpi = 0; tmpi < m_ConstlnArray.Length * 2; tmpi += 2)
                    {
                        // A grid cell whose average is exactly zero is written as NaN; the BPSK
                        // slots below test their sample count instead.
                        if (m_ConstlnArray[tmpi / 2 / ConstellationLen, tmpi / 2 % ConstellationLen] != (Complex)0.0)
                        {
                            iqCenterCarrArray[tmpi] = (float)m_ConstlnArray[tmpi / 2 / ConstellationLen, tmpi / 2 % ConstellationLen].Real;
                            iqCenterCarrArray[tmpi + 1] = (float)m_ConstlnArray[tmpi / 2 / ConstellationLen, tmpi / 2 % ConstellationLen].Imaginary;
                        }
                        else
                        {
                            iqCenterCarrArray[tmpi] = float.NaN;
                            iqCenterCarrArray[tmpi + 1] = float.NaN;
                        }
                    }
                    // Appends the four BPSK slot averages after the grid, with NaN for any slot
                    // that has no samples.
                    for (tmpi = m_ConstlnArray.Length * 2; tmpi < (m_ConstlnArray.Length + 4) * 2; tmpi += 2)
                    {
                        if (m_ConstlnNumArrayBPSK[(tmpi - m_ConstlnArray.Length * 2) / 2] != 0)
                        {
                            iqCenterCarrArray[tmpi] = (float)m_ConstlnArrayBPSK[(tmpi - m_ConstlnArray.Length * 2) / 2].Real;
                            iqCenterCarrArray[tmpi + 1] = (float)m_ConstlnArrayBPSK[(tmpi - m_ConstlnArray.Length * 2) / 2].Imaginary;
                        }
                        else
                        {
                            iqCenterCarrArray[tmpi] = float.NaN;
                            iqCenterCarrArray[tmpi + 1] = float.NaN;
                        }
                    }
                }
            }
            // Published whenever the array exists, even if this call did not refresh it.
            if (iqCenterCarrArray != null)
                m_IqCenterCarrTraceVector.Value = ListValueUtil.GetSAListValue(iqCenterCarrArray);
        }

        /// <summary>
        /// Root mean square of the element-wise difference over the first len entries, multiplied
        /// by 100 for percent. E.g. measured [1,2] against [0,0] gives sqrt(5/2) ≈ 1.58; a len of
        /// zero gives NaN.
        /// </summary>
        private double Calc_Rms(ArraySegmentEx<float> array_m, ArraySegmentEx<float> array_r, int len, bool isPercent)
        {
            double sum = 0.0;
            for (int pos = 0; pos < len; pos++)
            {
                sum += Math.Pow((array_m[pos] - array_r[pos]), 2);
            }
            if (isPercent)
                return 100.0 * Math.Sqrt(sum / len);
            else
                return Math.Sqrt(sum / len);
        }

        /// <summary>
        /// RMS of phase differences in degrees, with one wrap per difference. E.g. 170 against -170
        /// is a difference of 340, wrapped to -20, which adds 400 to the sum.
        /// </summary>
        private double Calc_PhaseRms(ArraySegmentEx<float> array_m, ArraySegmentEx<float> array_r, int len)
        {
            double sum = 0.0;
            for (int pos = 0; pos < len; pos++)
            {
                // Phase differences below -180 degrees are wrapped by +360. Differences above +180
                // are wrapped by -360.
                if ((array_m[pos] - array_r[pos]) < -180)
                    sum += Math.Pow(array_m[pos] - array_r[pos] + 360, 2);
                else if ((array_m[pos] - array_r[pos]) > 180)
                    sum += Math.Pow(array_m[pos] - array_r[pos] - 360, 2);
                else
                    sum += Math.Pow(array_m[pos] - array_r[pos], 2);
            }
            return Math.Sqrt(sum / len);
        }

        /// <summary>
        /// Returns the largest of the first len values and reports its index through pos; ties keep
        /// the earliest index. Element 0 is read even when len is 0.
        /// </summary>
        private double Calc_Pk(ArraySegmentEx<float> array, int len, ref int pos, bool isPercent)
        {
            double pkN;
            pkN = array[0];
            pos = 0;
            for (int i = 1; i < len; i++)
            {
                if (array[i] > pkN)
                {
                    pkN = array[i];
                    pos = i;
                }
            }
            if (isPercent)
                return 100.0 * pkN;
            else
                return pkN;
        }

        /// <summary>
        /// For each bin pos, averages the error power and the reference power over symbolNum
        /// symbols stored at nn*len+pos, then writes 100·sqrt(error/reference). E.g. reference
        /// (1,0) measured as (1.1,0) gives 10%.
        /// </summary>
        private void Calc_EVM(ArraySegmentEx<float> array_EVM, int len, int symbolNum)
        {

            int pos;
            double tmp_sum;
            double tmp_sum_r;
            double evmVal;
            for (pos = 0; pos < len; pos++)
            {
                tmp_sum = 0.0;
                tmp_sum_r = 0.0;
                for (int nn = 0; nn < symbolNum; nn++)
                {
                    tmp_sum += Math.Pow((m_DvbMeasuredVI[nn * len + pos] - m_DvbReferenceVI[nn * len + pos]), 2) + Math.Pow((m_DvbMeasuredVQ[nn * len + pos] - m_DvbReferenceVQ[nn * len + pos]), 2);
                    //EVM per FFT bin is computed by taking rms value over the symbols
                    tmp_sum_r += Math.Pow(m_DvbReferenceVI[nn * len + pos], 2) + Math.Pow(m_DvbReferenceVQ[nn * len + pos], 2);
                }
                // The two divisions by symbolNum cancel in the ratio; with symbolNum 0 both sums
                // become NaN.
                tmp_sum = tmp_sum / symbolNum;
                tmp_sum_r = tmp_sum_r / symbolNum;
                evmVal = 100.0 * Math.Sqrt(tmp_sum / tmp_sum_r);
                array_EVM[pos] = (float)evmVal;
            }
        }

        #region WaitForAcquisition and related Methods

        /// <summary>
        /// Runs when the MAC finishes. The flag, the status bits and the DataReady signal are
        /// updated under the same lock DoCopyTrace takes.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            lock (m_lock)
            {
                m_AcqCompleted = true;
                _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
                SignalMeasControlEv(MeasControlEv.DataReady);
            }
        }
        #endregion

        private void ShowAutoDetectForm()
        {
            if (m_AutoDetectProgressDialog != null)
            {
                // The visibility change is queued through SafeBeginInvoke rather than made
                // directly on the calling thread.
                m_AutoDetectProgressDialog.SafeBeginInvoke(delegate()
                {
                    m_AutoDetectProgressDialog.Visible = true;

                });
            }

        }
        private void HideAutoDetectForm()
        {
            if (m_AutoDetectProgressDialog != null)
            {
                m_AutoDetectProgressDialog.SafeBeginInvoke(delegate()
                {
                    m_AutoDetectProgressDialog.Visible = false;
                    // The progress bar is reset on hide, so the next show starts from the
                    // beginning.
                    m_AutoDetectProgressDialog.ResetProgressBar();

                });
            }
        }

        public void AutoTune()
        {
            //We need to Re-Initialize the Parameters from Firmware.
            IBooleanParameter autoTuneFlag;
            autoTuneFlag = _dataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag");
            // The flag is set before any restart, so a restart already sees it.
            autoTuneFlag.Value = true;

            //No need to re-start, if detector is on.
            IBooleanParameter tpsAutoDetectorState;
            tpsAutoDetectorState = _dataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState");
            // A restart is triggered only when the TPS auto detector is off.
            if (tpsAutoDetectorState.Value == false)
            {
                AbortAndRestart();
            }
        }

        public void DeleteRawDataFile()
        {
            try
            {
                // Only files directly inside this folder are deleted; subfolders stay.
                string dstpath = @"D:\userdata\DVB-TH\rawdata";
                if (Directory.Exists(dstpath))
                {
                    foreach (string file in Directory.GetFiles(dstpath))
                        File.Delete(file);
                }
                if (File.Exists(m_MERLogFile))
                    File.Delete(m_MERLogFile);
            }
            catch (Exception Ex)
            {
                // The first failure stops the remaining deletes and is only printed; the restart
                // below runs in every case.
                Console.WriteLine(Ex.Message);
            }
            AbortAndRestart();
        }

        public void StoreRawdataToCaptureBuffer()
        {
            //get the application and check if it implements IIQCaptureApplication
            Pause();

            IIQCaptureApplication app = this.ParentApplication as IIQCaptureApplication;
            if (app == null)
            {
                Resume();
                return;
            }

            //Update the reference in our Application implementation.
            if (m_macMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }
            // The application is handed the acquisition table before its entries are checked.
            app.IQDataTable = m_macMeas.IQAcquisitionTable;

            if (m_macMeas.IQAcquisitionTable.Contains("DataFloat") == false ||
                 m_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints") == false ||
                 m_macMeas.IQAcquisitionTable.Contains("SampleInterval") == false)
            {
                Resume();
                return;
            }

            //Copy to IQ capture buffer.
            double time_interval = 0;
            // Null is checked before unboxing; a non-double value would throw here.
            if (m_macMeas.IQAcquisitionTable["SampleInterval"] != null)
            {
                time_interval = (double)m_macMeas.IQAcquisitionTable["SampleInterval"];
            }
            if (time_interval == 0)
            {
                Resume();
                return;
            }

            // The sampling frequency is the reciprocal of the sample interval, e.g. 1e-7 s gives
            // 1e7.
            m_macMeas.DvbSamplingFrequency = (float)(1 / time_interval);
            //1. get array data
            float[] floatBuffer = m_macMeas.IQAcquisitionTable["DataFloat"] as float[];
            int acqPt = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];

            // The copy runs only when the float array holds acqPt interleaved I/Q pairs, i.e.
            // acqPt*2 values; shorter data is skipped and the buffer left as it was.
            if (floatBuffer != null && floatBuffer.Length >= acqPt * 2) //ignore the incomplete data
            {
                if (app.CaptureBuffer == null)
                    app.CaptureBuffer = new SingleArray(acqPt * 2);
                // The buffer is sized to exactly acqPt*2 floats before the copy, whether it was
                // new or reused.
                app.CaptureBuffer.Resize(acqPt * 2);
                NativeArray.CopyFrom(app.CaptureBuffer, floatBuffer, 0, 0, acqPt * 2, false);
                app.IQDataTable["DataFloat"] = app.CaptureBuffer;
            }
            Resume();
        }

        public void DoCopyTrace()
        {
            // Does nothing before the measurement is prepared.
            if (!IsPrepared)
                return;

            lock (m_lock)
            {
                // Under the lock, the previous trace is resized to match the averaged trace,
                // copied, and marked as an existing reference.
                if (m_PreviousCFRTrace.Length != m_AmpvsFreqV_Avg.Length)
                    m_PreviousCFRTrace.Resize(m_AmpvsFreqV_Avg.Length);
                m_AmpvsFreqV_Avg.CopyTo(m_PreviousCFRTrace);

                m_RefTraceExistFlag.Value = true;
            }
        }

        #endregion
    }
}
