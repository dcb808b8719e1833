/*
 * Drives a DUT over a serial port by sending HCI command strings as raw bytes and waiting for a
 * fixed number of reply bytes. openDUT has to configure and open the port before anything is sent.
 * startDutTx toggles between start and stop, and each command type is routed to dutHCI_Send, which
 * builds the command, clears the reply counter, writes the bytes and pumps the message loop. The
 * loop ends when port_DataReceived has gathered enough bytes or three seconds pass. The reply
 * buffer and counter are shared between the receive handler, which appends to them, and the send
 * loop, which polls the counter.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Windows.Forms;
    using System.IO.Ports;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;

    /// <summary>
    /// Port settings and channel and payload selection are public fields that the caller sets
    /// before opening or starting.
    /// </summary>
    public class FlexCapBtHciCtrl
    {
        public enum DataMode
        {
            Text,
            Hex,
        }

        /// <summary>
        /// The numeric value of each payload is sent as a two-digit hex byte in the start-TX
        /// command; PRBS9 goes out as "00".
        /// </summary>
        public enum enumPayload
        {
            payload_PRBS9 = 0,
            payload_BS0F = 1,
            payload_BS55 = 2,
        }

        public enum enumCommandType
        {
            enumCmd_HCI = 0,
            enumCmd_DTM,
            enumCmd_ADB,
            enumCmd_UART,
            enumCmd_UART_MTK,
            enumCmd_API_MVL
        }

        /// <summary>
        /// Selects which command dutHCI_Send builds; every ID other than START_TX and START_RX
        /// sends the stop prefix.
        /// </summary>
        private enum enumSENDID
        {
            SEND_START_TX = 0,
            SEND_STOP_TX,
            SEND_START_RX,
            SEND_STOP_RX,
            SEND_RESET,
        }

        public bool m_bOpenDUT;
        public bool m_bStartTx;
        public int m_BtChan;
        public enumPayload m_BtPayload;

        /// <summary>
        /// Number of reply bytes collected since the last send; it is also the write offset into
        /// m_dut_response_buffer.
        /// </summary>
        private int m_dut_response_cnts;
        private string m_szHCI_Tx_Prefix;
        private string m_szHCI_Rx_Prefix;
        private string m_szHCI_Stop_Prefix;

        private System.Collections.Generic.List<string> m_portList = new List<string>();

        private SerialPort comport = new SerialPort();

        public string m_scomPortName = "COM1";
        public int m_scomPortBaudRate = 57600;

        private bool m_bEnableDUT = true;
        /// <summary>
        /// In Hex mode, commands are hex strings turned into bytes, and only in this mode are
        /// received bytes counted as replies.
        /// </summary>
        private DataMode m_CurrentDataMode = DataMode.Hex;
        /// <summary>
        /// Reply bytes accumulate here from offset zero, because dutHCI_Send resets the counter
        /// before each command.
        /// </summary>
        private byte[] m_dut_response_buffer = new byte[256];

        public FlexCapBtHciCtrl()
        {
            m_bOpenDUT = false;
            m_bStartTx = false;

            m_BtChan = 0;
            m_BtPayload = enumPayload.payload_PRBS9;

            m_szHCI_Tx_Prefix = "011E2003";
            m_szHCI_Rx_Prefix = "011D2001";
            m_szHCI_Stop_Prefix = "011F2000";

            // Add event handlers
            comport.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
            // Registered once here; the port object is reused for every open and close.
            comport.PinChanged += new System.IO.Ports.SerialPinChangedEventHandler(comport_PinChanged);
            RefreshComPortList();
        }

        private void RefreshComPortList()
        {
            // Get the current list of com port names
            string[] newList = SerialPort.GetPortNames();

            m_portList = newList.ToList();
        }

        public void openDUT()
        {
            openDUT(enumCommandType.enumCmd_HCI);
        }

        /// <summary>
        /// Closes an already open port first so the new baud rate and port name take effect.
        /// Returns true and sets m_bOpenDUT only when Open succeeds; a busy port, an I/O error or
        /// an invalid name posts an error instead of throwing.
        /// </summary>
        public bool openDUT(enumCommandType enumType)
        {
            bool bOpenFail = false;

            // Get services used in this function
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            if (comport.IsOpen)
            {
                comport.Close();
            }

            comport.BaudRate = m_scomPortBaudRate;
            comport.DataBits = 8;
            comport.StopBits = StopBits.One;
            comport.Parity = Parity.None;
            comport.PortName = m_scomPortName;

            // DTR and RTS are both asserted on the open line.
            comport.DtrEnable = true;
            comport.RtsEnable = true;

            try
            {
                comport.Open();

            }
            catch (UnauthorizedAccessException)
            {
                bOpenFail = true;

            }
            catch (IOException)
            {
                bOpenFail = true;
            }
            catch (ArgumentException)
            {
                bOpenFail = true;
            }

            if (bOpenFail)
            {
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SystemError, "Cannot open " + m_scomPortName + ". Most likely it is already in use or is unavailable.");
            }
            else
            {
                messageService.PostAdvisoryMsg("Open " + comport.PortName + " successfully");
            }

            m_bOpenDUT = !bOpenFail;

            return !bOpenFail;
        }

        public void closeDUT()
        {
            closeDUT(enumCommandType.enumCmd_HCI);
        }

        /// <summary>
        /// Closes and reports only if the port is open, but always clears m_bOpenDUT.
        /// </summary>
        public void closeDUT(enumCommandType enumType)
        {
            // Get services used in this function
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            if (comport.IsOpen)
            {
                comport.Close();
                messageService.PostAdvisoryMsg("Close " + m_scomPortName);
            }

            m_bOpenDUT = false;
        }

        public void startDutTx()
        {
            // Get services used in this function
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Each call flips the state, so calls alternate between starting and stopping TX on
            // the current channel and payload.
            m_bStartTx = !m_bStartTx;

            if (m_bStartTx)
            {
                // Command type 0 casts to enumCmd_HCI, so this always takes the HCI path.
                dutStartTx(m_BtChan, m_BtPayload, 0);
                messageService.PostAdvisoryMsg("Start DUT TX");
            }
            else
            {
                dutStopTx(m_BtChan, m_BtPayload, 0);
                messageService.PostAdvisoryMsg("Stop DUT TX");
            }
        }

        private bool dutStartTx(long nChan, enumPayload PayloadType, long nCommandType)
        {
            // Only the HCI type sends anything; every other command type returns false at once.
            enumCommandType enumType = (enumCommandType)nCommandType;
            if (enumType == enumCommandType.enumCmd_HCI)
            {
                return dutHCI_Send(enumSENDID.SEND_START_TX, nChan, PayloadType);
            }
            else
            {
                return false;
            }
        }

        private bool dutStopTx(long nChan, enumPayload PayloadType, long nCommandType)
        {
            enumCommandType enumType = (enumCommandType)nCommandType;
            if (enumType == enumCommandType.enumCmd_HCI)
            {
                return dutHCI_Send(enumSENDID.SEND_STOP_TX, nChan, PayloadType);
            }
            else
            {
                return false;
            }
        }

        private bool dutHCI_Send(enumSENDID nSendID, long nChan, enumPayload PayloadType)
        {
            // When the DUT is disabled, sending is skipped and the call reports success.
            if (!m_bEnableDUT)
            {
                return true;
            }

            string szSendStr;
            long nSendRespCnts;

            if (nSendID == enumSENDID.SEND_START_TX)
            {
                // Channel and payload are each written as two lowercase hex digits; channel 5
                // becomes "05" and channel 39 becomes "27".
                szSendStr = m_szHCI_Tx_Prefix + Convert.ToString(nChan, 16).PadLeft(2, '0') + "25" + Convert.ToString((int)PayloadType, 16).PadLeft(2, '0');
                nSendRespCnts = 7;
            }
            else if (nSendID == enumSENDID.SEND_START_RX)
            {
                szSendStr = m_szHCI_Rx_Prefix + Convert.ToString(nChan, 16).PadLeft(2, '0');
                nSendRespCnts = 7;
            }
            else
            {
                szSendStr = m_szHCI_Stop_Prefix;
                // Every stop, RX stop and reset waits for 9 reply bytes, while both start commands
                // wait for 7.
                nSendRespCnts = 9;
            }

            // The counter is cleared before the write so that only replies to this command are
            // counted.
            m_dut_response_cnts = 0;
            long nStart = System.Environment.TickCount;
            SendData(szSendStr);

            // Serial data arrives through the DataReceived event, so this thread keeps pumping
            // Windows messages and polling the counter until the expected count is reached or 3000
            // ms of TickCount have passed.
            do
            {
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.DoEvents();
            }
            while ((m_dut_response_cnts < nSendRespCnts) && ((System.Environment.TickCount - nStart) < 3000));

            System.Windows.Forms.Application.DoEvents();
            // Success only means enough bytes arrived; their contents are never checked.
            return m_dut_response_cnts >= nSendRespCnts;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="cmd"></param>
        private void SendData(string cmd)
        {
            try
            {
                // A string containing a non-hex character raises FormatException during
                // conversion, so nothing is written for that command.
                if (m_CurrentDataMode == DataMode.Hex)
                {
                    byte[] hexCmd = HexStringToByteArray(cmd);
                    comport.Write(hexCmd, 0, hexCmd.Length);
                }
                else
                {
                    comport.Write(cmd + "\n");
                }
            }
            catch (FormatException)
            {
                AssertUtil.DebugAssert("Not properly formatted hex string: " + cmd);
            }
        }

        /// <summary>
        /// Strips spaces and reads two characters per byte: "0A 1B" becomes "0A1B" and then the
        /// bytes 0x0A and 0x1B.
        /// </summary>
        private byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");

            byte[] buffer = new byte[s.Length / 2];

            for (int i = 0; i < s.Length; i += 2)
            {
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            }

            return buffer;
        }

        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (comport.IsOpen == false)
            {
                return;
            }

            if (m_CurrentDataMode == DataMode.Text)
            {
                // Handle a simple ASCII data
                string str = comport.ReadExisting();

            }
            else
            {
                // Handle a hex data
                int nRecvCnts = comport.BytesToRead;
                byte[] nRecvBuf = new byte[nRecvCnts];

                // Reads exactly the bytes that were pending when the event fired and appends them
                // after those already collected for the current command.
                comport.Read(nRecvBuf, 0, nRecvCnts);

                for (int i = 0; i < nRecvCnts; i++)
                {
                    m_dut_response_buffer[m_dut_response_cnts + i] = nRecvBuf[i];
                }
                m_dut_response_cnts += nRecvCnts;
            }
        }

        // Handles the "PinChanged" event from the serial port.
        private void comport_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            UpdatePinState();
        }

        private void UpdatePinState()        
        {      

        }


    }

}
