using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Agilent.TMFrameworkInternal.InstrumentIO.Discovery;
using BriroDor.Measurements.NoiseFigure;
using BriroDor.SAApplicationInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Generic functionality used by device controllers which handle basic connection management.
    /// </summary>
    public abstract class DeviceControllerBase
    {
        /// <summary>
        /// Initializes a new instance of the DeviceControllerBase class.
        /// </summary>
        public DeviceControllerBase()
        {
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // Virtual call from the base constructor; the override must not depend on derived
            // fields.
            _deviceNotRespondingMsg = GetDeviceNotRespondingMsg();
        }

        #region IPowerMeterController

        /// <inheritdoc />
        public event EventHandler ConnectCompleted;

        /// <summary>
        /// Raised when checking to see if we are still connected
        /// </summary>
        public event EventHandler VerifyConnectionCompleted;

        #endregion

        /// <summary>
        /// Gets device not responding message
        /// </summary>
        /// <returns>Message for device not responding</returns>
        protected abstract string GetDeviceNotRespondingMsg();

        /// <summary>
        /// Create a device
        /// </summary>
        /// <param name="directIO">directIO of device</param>
        /// <returns>Device object </returns>
        protected abstract IDevice CreateDevice(DirectIO directIO);

        /// <summary>
        /// Add device to device pool
        /// </summary>
        /// <param name="device">Device object to be added</param>
        /// <param name="address">visa address of the device</param>
        protected abstract void AddDeviceToDevicePool(IDevice device, string address);

        /// <summary>
        /// Decide if the device model is valid or not
        /// </summary>
        /// <param name="model">Model info</param>
        /// <returns>True if valid otherwise false</returns>
        protected abstract bool IsValidDeviceModel(string model);

        #region protected

        /// <summary>
        /// Scan device.
        /// </summary>
        /// <param name="obj">The parameter of object.</param>
        /// <returns>True if found device otherwise false</returns>
        protected virtual bool ScanDevice(object obj)
        {
            // Despite the name, the list holds addresses from GPIB, LAN, USB or a single given
            // address.
            string[] usbInstrs = FindInstruments(obj);

            // Null means obj was neither an address string nor a DeviceSearchType.
            if (usbInstrs == null || usbInstrs.Length == 0)
            {
                _messageService.PostAdvisoryMsg(_deviceNotRespondingMsg);

                return false;
            }

            bool foundValidIdn = false;
            for (int i = 0; i < usbInstrs.Length; ++i)
            {
                DirectIO directIO = null;
                string model = string.Empty;
                try
                {
                    directIO = new DirectIO(usbInstrs[i]);
                    directIO.WriteLine("*IDN?");
                    string idn = directIO.Read();

                    string[] idnParams = idn.Split(new char[] { ',' });
                    // A reply without a comma leaves model empty, and IsValidDeviceModel rejects
                    // it.
                    if (idnParams.Length >= 2)
                    {
                        if (idnParams[1] != null)
                        {
                            model = idnParams[1].Trim();
                        }
                        else if (idnParams[0] != null)
                        {
                            model = idnParams[0].Trim();
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (directIO != null)
                    {
                        directIO.Close();
                        directIO.Dispose();
                    }

                    if (ex is VisaException)
                    {
                        _messageService.PostAdvisoryMsg(_deviceNotRespondingMsg);
                    }
                    else if (ex is ArgumentException)
                    {
                        _messageService.PostErrorMsg(SAScpiStatusNumber.EEXTLOADDR, NoiseFigureResources.InvalidExtLOAddress);
                    }
                    else
                    {
                        throw new InstrumentException(SAScpiStatusNumber.ESELF, ex);
                    }
                    // Continue scanning the remaining addresses after a reported failure.
                    continue;
                }

                if (IsValidDeviceModel(model))
                {
                    foundValidIdn = true;
                    // The open session is handed to the device, which then gets added to the pool
                    // and closed; only its stored data and address are kept.
                    var device = CreateDevice(directIO);
                    AddDeviceToDevicePool(device, usbInstrs[i]);

                    device.Disconnect();
                }
                else
                {
                    directIO.Close();
                    directIO.Dispose();
                }
            }

            if (!foundValidIdn)
            {
                // Posted once after the loop, in addition to any per-address messages.
                _messageService.PostAdvisoryMsg(_deviceNotRespondingMsg);
            }

            return foundValidIdn;
        }

        /// <summary>
        /// This function is used for scanning device, finding device address and displaying in drop list in Common Tab.
        /// This function collects available device address and returns USB, GPIB and LAN devices' address separately.
        /// </summary>
        /// <param name="obj">device type needs scanning. e.g. LA/YIG, GPIB, USB, LAN devices.</param>
        /// <returns>string arrays with available device address</returns>
        private string[] FindInstruments(object obj)
        {
            // A string argument means a single known address, which forces SearchAll below.
            string deviceAdd = obj as string;
            DeviceSearchType deviceType = DeviceSearchType.SearchAll;
            if (deviceAdd == null)
            {
                if (obj is DeviceSearchType)
                {
                    deviceType = (DeviceSearchType)obj;
                }
                else
                {
                    return null;
                }
            }

            string[] usbInstrArray = new string[0];

            using (var finder = new InstrumentFinder())
            {
                switch (deviceType)
                {
                    case DeviceSearchType.GPIB:
                    {
                        // GPIB type
                        // GPIB 7:10 INSTR
                        usbInstrArray = finder.FindResources(GPIBTypeString);
                        break;
                    }

                    case DeviceSearchType.LAN:
                    {
                        // LAN type
                        // TCPIP0:10.11.10.11:5025:SOCKET
                        usbInstrArray = finder.FindResources(LANTypeString);
                        break;
                    }

                    case DeviceSearchType.USB:
                    {
                        // USB type
                        // USB02:02:00::INSTR
                        usbInstrArray = NoiseFigureExtLOUtil.FindUsbResouces();
                        break;
                    }

                    case DeviceSearchType.SearchAll:
                    {
                        DirectIO directIO = null;
                        try
                        {
                            // Address is lowercased before parsing; the VISA-normalized form is
                            // read back from directIO.Address.
                            directIO = new DirectIO(deviceAdd.ToLower(), false);

                            string adr = directIO.Address;
                            if (directIO.HardwareInterfaceType == VisaInterfaceType.USB)
                            {
                                string[] resources = directIO.Address.Split(':');
                                for (int i = 0; i < resources.Length; i++)
                                {
                                    // USB hex ids are rewritten to decimal, e.g. "0x0957" becomes
                                    // "2391", so the address compares equal to stored decimal
                                    // forms.
                                    if (resources[i].StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                                    {
                                        string target = int.Parse(resources[i].Substring(2), System.Globalization.NumberStyles.HexNumber).ToString();
                                        adr = adr.Replace(resources[i], target);
                                    }
                                }
                            }

                            usbInstrArray = new string[] { adr };
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // This probe session is always closed; ScanDevice opens its own.
                            if (directIO != null)
                            {
                                directIO.Close();
                                directIO.Dispose();
                            }
                        }
                        break;
                    }

                    default:
                    {
                        usbInstrArray = new string[0];
                        break;
                    }
                }
            }

            return usbInstrArray;
        }

        /// <summary>
        /// Try to connect with some device
        /// </summary>
        /// <param name="device">device object</param>
        /// <param name="tryingConnect">try to connect or verifying connection</param>
        protected void TryConnect(IDevice device, bool tryingConnect)
        {
            if (device == null)
            {
                return;
            }

            if (tryingConnect)
            {
                // The flag is never cleared by a failed connect, because Connect raises
                // ConnectCompleted in both cases.
                _tryConnecting = true;
            }

            device.Connect();
        }

        /// <summary>
        /// Invokes a connect complete notification
        /// </summary>
        /// <param name="e">The arguments.</param>
        protected void InvokeConnectComplete(EventArgs e)
        {
            var handler = ConnectCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Invokes a verify connection complete notification
        /// </summary>
        /// <param name="e">The arguments.</param>
        protected void InvokeVerifyConnectCompleted(EventArgs e)
        {
            var handler = VerifyConnectionCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        /// <summary>
        /// List of instrument available
        /// </summary>
        protected string[] _instrArray;

        /// <summary>
        /// A message service object
        /// </summary>
        protected IMessageService _messageService;

        /// <summary>
        /// Whether it is a connect or a verify connection
        /// </summary>
        protected bool _tryConnecting;

        /// <summary>
        /// Message to display if not responding
        /// </summary>
        protected string _deviceNotRespondingMsg;

        /// <summary>
        /// GPIB type string
        /// </summary>
        private static readonly string GPIBTypeString = "GPIB?::?*INSTR"; // ex. GPIB 10:10 INSTR.

        /// <summary>
        /// LAN type string
        /// </summary>
        private static readonly string LANTypeString = "TCPIP0::?*INSTR"; // ex. TCPIP0:10.11.10.11
    }
}
