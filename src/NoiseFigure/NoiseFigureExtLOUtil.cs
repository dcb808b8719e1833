/*
 * Static helpers for the VISA resource strings used to address an external LO. They validate typed
 * IP addresses and post an instrument error when validation fails. They also extract the IP part
 * from a TCPIP resource string and turn a bare host into a TCPIP resource string. Finally, they
 * list the USB instruments that VISA can find, rewriting hexadecimal ID fields into decimal and
 * dropping duplicates, so each listed address carries decimal IDs and appears only once.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using BriroDor.InstInterfaces;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.SA.Data;
using Keysight.Ccl.Api;


namespace BriroDor.Measurements.NoiseFigure
{
    public static class NoiseFigureExtLOUtil
    {
        /// <summary>
        /// VISA search pattern for any resource on USB board 0 whose name ends with INSTR.
        /// </summary>
        static readonly string USBTypeString = "USB0::?*INSTR";
        /// <summary>
        /// Field separator of VISA resource strings, used both for splitting and for rejoining.
        /// </summary>
        static readonly string AddressSeparator = "::";

        public static bool ValidateIpAddress(string newAddressString)
        {
            IPAddress address;
            // IPAddress.TryParse accepts both IPv4 and IPv6 text; only a failed parse reaches the
            // message service, which posts the IP parse error before returning false.
            if (IPAddress.TryParse(newAddressString, out address))
            {
                return true;
            }
            else
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.CmeIpParseError, NoiseFigureResources.InvalidIPAddress);
                return false;
            }
        }
        
        public static string GetLanAddress(string address)
        {
            string lanAddress = String.Empty;
            // Empty fields are dropped, so the second remaining field is taken as the host. Only a
            // first field starting with TCP, in any letter case, is considered.
            string[] addressFormat = address.Split(new string[] { NoiseFigureExtLOUtil.AddressSeparator }, StringSplitOptions.RemoveEmptyEntries);
            if (addressFormat.Length != 0 && addressFormat[0].Substring(0,3).ToUpper()  == "TCP")
            {
                string tempAddress = addressFormat[1];
                IPAddress ipAddress;
                // The result is the parsed address as rendered by IPAddress.ToString. A host name,
                // unparsable text or any non-TCP resource leaves the result empty.
                if (IPAddress.TryParse(tempAddress, out ipAddress))
                {
                    lanAddress = ipAddress.ToString();
                }
            }
            return lanAddress;
        }

        /// <summary>
        ///  Returns TCPIP, GPIB and USB resource strings unchanged and wraps any other
        ///  address into a TCPIP resource string.
        ///  host: 203.0.113.10 -> TCPIP0::203.0.113.10::INSTR
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string InterpretAddress(string address)
        {
            // The test is a case-sensitive substring match anywhere in the text, so an address
            // that already contains one of these words is returned without wrapping.
            if (address.Contains("TCPIP") || address.Contains("GPIB") || address.Contains("USB"))
            {
                return address;
            }
            address = "TCPIP0::" + address + "::INSTR";
            return address;
        }

        /// <summary>
        /// Hex string format usberdevice address, and replace it with decimal format string.
        /// 
        /// </summary>
        /// <param name="usbAddress">
        /// eg. USB0::0x10CE::0x1000::MY123456::INSTR
        /// </param>
        /// <returns>
        /// eg. USB0::4302::4096::MY123456::INSTR
        /// </returns>
        private static string ReplaceUsbHexString(string usbAddress)
        {
            string hexReplacedAddress = usbAddress;
            string[] separator = new string[] { NoiseFigureExtLOUtil.AddressSeparator };
            // Splitting keeps empty fields so that the later Join rebuilds the same layout; input
            // with fewer than five fields is returned unchanged.
            string[] addressPieces = usbAddress.Split(separator, StringSplitOptions.None);
            if (addressPieces.Length >= 5)
            {
                bool hasHex = false;
                // Only fields 1 and 2 are checked, and only for a lowercase 0x prefix; a field
                // with an uppercase 0X or a decimal value is left as it is.
                if (addressPieces[1].StartsWith("0x"))
                {
                    hasHex = true;
                    //remove 0x and convert from hex
                    int deviceId = 0;
                    bool isSuccess = Int32.TryParse(
                        addressPieces[1].Substring(2, addressPieces[1].Length - 2),
                        NumberStyles.HexNumber,
                        CultureInfo.InvariantCulture,
                        out deviceId);
                    // If the hex text fails to parse, the field keeps its original text, so that
                    // part of the rejoined string matches the input.
                    if (isSuccess)
                    {
                        addressPieces[1] = deviceId.ToString();
                    }
                }
                if (addressPieces[2].StartsWith("0x"))
                {
                    hasHex = true;
                    //remove 0x and convert from hex
                    int deviceId = 0;
                    bool isSuccess = Int32.TryParse(
                        addressPieces[2].Substring(2, addressPieces[2].Length - 2),
                        NumberStyles.HexNumber,
                        CultureInfo.InvariantCulture,
                        out deviceId);
                    if (isSuccess)
                    {
                        addressPieces[2] = deviceId.ToString();
                    }
                }
                if (hasHex)
                {
                    // The fields are rejoined only when at least one of them had the 0x prefix;
                    // otherwise the input string itself is returned.
                    hexReplacedAddress = String.Join(AddressSeparator, addressPieces);
                }
            }
            return hexReplacedAddress;
        }

        public static string[] FindUsbResouces()
        {
            ArrayList usbrResourceList = new ArrayList();
            int findList = 0;
            try
            {
                int resourceManger = 0;
                // Opens the default VISA resource manager, whose session handle is used by the
                // resource search below.
                VisaInterop.viOpenDefaultRM(ref resourceManger);
                int count = 0;
                System.Text.StringBuilder description = new System.Text.StringBuilder(256);
                // viFindRsrc writes the first match into description and the total number of
                // matches into count. The find-list handle it returns is then walked with
                // viFindNext.
                int status = VisaInterop.viFindRsrc(resourceManger, USBTypeString, ref findList, ref count, description);
                if (VisaInteropUtil.Succeeded(status))
                {
                    StringDictionary resourcesFound = new StringDictionary();
                    string replacedAddress = NoiseFigureExtLOUtil.ReplaceUsbHexString(description.ToString());
                    // Only syntactically valid resource names are kept. StringDictionary keys are
                    // case-insensitive, so names that differ only in letter case count as
                    // duplicates.
                    if (VisaResourceName.IsValid(replacedAddress))
                    {
                        resourcesFound.Add(replacedAddress, null);
                        usbrResourceList.Add(replacedAddress);
                    }
                    // get the rest of the resources
                    for (int n = 1; n < count; ++n)
                    {
                        // The loop starts at 1 because viFindRsrc already supplied the first
                        // match. A failed viFindNext ends the walk, and whatever was collected so
                        // far is kept.
                        if (VisaInteropUtil.Failed(VisaInterop.viFindNext(findList, description)))
                        {
                            break;
                        }
                        string replacedNextAddress = NoiseFigureExtLOUtil.ReplaceUsbHexString(description.ToString());
                        if (VisaResourceName.IsValid(replacedNextAddress) && !resourcesFound.ContainsKey(replacedNextAddress))
                        {
                            resourcesFound.Add(replacedNextAddress, null);
                            usbrResourceList.Add(replacedNextAddress);
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Any exception during the search is swallowed, so the method returns whatever was
                // gathered; the find list is closed only when a handle was obtained.
                if (findList != 0)
                {
                    VisaInterop.viClose(findList);
                }
            }
            // An empty array, not null, is returned when nothing was found or the search failed
            // early.
            return (string[])usbrResourceList.ToArray(typeof(string));
        }
    }
}
