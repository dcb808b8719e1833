/*
 * Adds an IFPath command and query under SENSe in a SCPI tree, and translates between the SCPI
 * width enumeration and the IF path mode held in a shared enum parameter. The constructor takes
 * that parameter and the platform database hashtable from the data dictionary. AddScpi then
 * registers the node only when the database marks the IF path as selectable. A command maps the
 * SCPI value to an IFPathMode, may reject it against the installed wideband IF or raise it to the
 * wideband path, then writes the parameter. A query maps the parameter back, resolving Hwp140 from
 * hardware capabilities.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements
{
    public class IFPathScpi
    {
        BriroDor.InstInterfaces.IDataDictionary m_data;
        private Hashtable _platformDatabase;
        private IEnumParameter _ifPathParameter;

        public IFPathScpi(IDataDictionary dataDictionary)
        {
            // m_data is kept for the IFPathStateHelpers calls that take the data dictionary, while
            // the hashtable serves the helpers that read platform flags.
            m_data = dataDictionary;

            _ifPathParameter = dataDictionary.SafeGet<IEnumParameter>("IFPathMode");
            _platformDatabase = dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
        }

        public void AddScpi(ScpiTree scpiTree)
        {
            // When the platform does not mark the IF path as selectable, the node is never created
            // and the tree is left untouched.
            if (!_platformDatabase.SafeGet<bool>("IfPathSelectable"))
            {
                return;
            }

            var scpiRoot = scpiTree.Root;
            // An existing SENSe node is reused so IFPath sits beside any SENSe commands already in
            // the tree; a new SENSe node is added only when the lookup finds none.
            var scpiNodeSENSe = scpiRoot.FindChild(@"SENSe");
            if (scpiNodeSENSe == null)
            {
                scpiNodeSENSe = scpiRoot.AddChild(@"SENSe");
            }

            var scpiNode = CreateScpiNode();
            scpiNodeSENSe.AddChild(scpiNode);
        }

        private ScpiNode CreateScpiNode()
        {
            // One element instance is shared by the parameter declaration, the command action and
            // the query action, so all three work on IFPathModeScpi values.
            var enumDataElement = new EnumDataElement(IFPathModeScpi.B10M);

            var enumParameter = new EnumParameter(enumDataElement);     // Used to declare the parameter type for commands and queries

            var scpiCommand = new ScpiCommand(
                new ScpiParameter[] {enumParameter},
                new CommandUIAction(
                    (Action<IFPathModeScpi>) SetScpiValue,
                    null,
                    enumDataElement));

            var scpiQuery = new ScpiQuery(
                null,
                new QueryUIAction(
                    (Func<IFPathModeScpi>) GetScpiValue,
                    enumDataElement),
                    new ScpiParameter[] {enumParameter});

            var scpiNode = new ScpiNode(@"IFPath", scpiCommand, scpiQuery)
                {   
                    CustomerVisible = _platformDatabase.SafeGet<bool>("IfPathSelectable")
                };

            return scpiNode;
        }

        private void SetScpiValue(IFPathModeScpi scpiValue)
        {
            // Convert SCPI value to corresponded value of IIFPath.
            IFPathMode newValue;
            // Several SCPI widths collapse into one mode: B85M, B125M and B140M all become Hwp140.
            // Any value without a case, such as B10M, becomes Invalid.
            switch (scpiValue)
            {
                case IFPathModeScpi.B25M:
                    newValue = IFPathMode.Hwp25;
                    break;

                case IFPathModeScpi.B40M:
                    newValue = IFPathMode.Hwp40;
                    break;

                case IFPathModeScpi.B85M:
                case IFPathModeScpi.B125M:
                case IFPathModeScpi.B140M:
                    // The width check runs only when WBDIFAvailable is set and IsWBDIF255MHz is
                    // false. Otherwise these three values go straight to Hwp140 without
                    // validation.
                    if (Has140MHzIF()) // there is a parameter checking rule about this
                    {
                        if (!IsValidUnextendedWBIFPath(scpiValue))
                        {
                            return; // do not set new IFPath. do not write log
                        }
                    }
                    newValue = IFPathMode.Hwp140;
                    break;

                case IFPathModeScpi.B160M:
                    newValue = IFPathMode.Hwp160;
                    break;

                case IFPathModeScpi.B255M:
                    newValue = IFPathMode.Hwp255;
                    break;

                case IFPathModeScpi.B510M:
                    newValue = IFPathMode.Hwp510;
                    break;

                case IFPathModeScpi.B1G:
                    newValue = IFPathMode.Hwp1000;
                    break;

                case IFPathModeScpi.B2G:
                    newValue = IFPathMode.Hwp2000Ghz;
                    break;

                case IFPathModeScpi.EXT:
                    newValue = IFPathMode.Hwp100;
                    break;

                default:
                    newValue = IFPathMode.Invalid;
                    break;
            }

            // When a wideband IF is present, requests ranked strictly between B40M and B1G in the
            // enumeration are raised to the mode GetWBDIF_IFPathMode reports, if that mode ranks
            // higher. Requests of B40M and narrower, or B1G and wider, pass unchanged.
            if (IFPathStateHelpers.IsWBDIFAvailable(m_data) &&
                (scpiValue > IFPathModeScpi.B40M) &&
                (scpiValue < IFPathModeScpi.B1G))
            {
                var wbdifPath = IFPathStateHelpers.GetWBDIF_IFPathMode(m_data);
                if (newValue < wbdifPath)
                {
                    newValue = wbdifPath;
                }
            }
            // Assigning the parameter is the only effect of an accepted command; a rejected
            // request returns earlier and leaves the previous mode in place.
            _ifPathParameter.Value = newValue;
        }

        private IFPathModeScpi GetScpiValue()
        {
            // This mapping is not the exact inverse of SetScpiValue. Hwp140 is reported from
            // hardware capabilities, so sending B85M may read back as another width, and Invalid
            // or unknown modes read as B10M.
            switch ((IFPathMode)_ifPathParameter.Value)
            {
                case IFPathMode.Invalid:
                    return IFPathModeScpi.B10M; // default

                case IFPathMode.Hwp25:
                    return IFPathModeScpi.B25M;

                case IFPathMode.Hwp40:
                    return IFPathModeScpi.B40M;

                case IFPathMode.Hwp140:
                    return GetUnextendedWBIFPath();

                case IFPathMode.Hwp160:
                    return IFPathModeScpi.B160M;

                case IFPathMode.Hwp255:
                    return IFPathModeScpi.B255M;

                case IFPathMode.Hwp510:
                    return IFPathModeScpi.B510M;

                case IFPathMode.Hwp1000:
                    return IFPathModeScpi.B1G;

                case IFPathMode.Hwp2000Ghz:
                    return IFPathModeScpi.B2G;

                case IFPathMode.Hwp100:
                    return IFPathModeScpi.EXT;

                default:
                    return IFPathModeScpi.B10M; // default
            }
        }

        private IFPathModeScpi GetUnextendedWBIFPath()
        {
            // Checks run in a fixed priority order and the first match wins. The 85 and 125 checks
            // read the platform database, the rest read the data dictionary, and B10M is returned
            // when none match.
            var ret = IFPathModeScpi.B10M;

            if (IFPathStateHelpers.IsWBDIF85MHz(_platformDatabase))
            {
                ret = IFPathModeScpi.B85M;
            }
            else if (IFPathStateHelpers.IsWBDIF125MHz(_platformDatabase))
            {
                ret = IFPathModeScpi.B125M;
            }
            else if (IFPathStateHelpers.IsWBDIF140or160MHz(m_data))
            {
                ret = IFPathModeScpi.B140M;
            }
            else if (IFPathStateHelpers.IsWBDIF255MHz(m_data))
            {
                ret = IFPathModeScpi.B255M;
            }
            else if (IFPathStateHelpers.IsWBDIF510MHz(m_data))
            {
                ret = IFPathModeScpi.B510M;
            }
            else if (IFPathStateHelpers.IsWBDIF2100MHz(m_data))
            {
                ret = IFPathModeScpi.B2G;
            }


            return ret;
        }

        private bool IsValidUnextendedWBIFPath(IFPathModeScpi newIFPath)
        {
            bool ret = true;
            var maxP = GetUnextendedWBIFPath();
            // The comparison follows the declaration order of IFPathModeScpi, so a request is
            // refused only when it ranks above the installed unextended width. The missing-option
            // error is posted before false is returned.
            if (newIFPath > maxP)
            {
                ret = false;
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
            }

            return ret;
        }

        private bool Has140MHzIF()
        {
            // !IsWBDIF255MHz is 140MHz path
            return (
                (bool)_platformDatabase[@"WBDIFAvailable"]
                && (!IFPathStateHelpers.IsWBDIF255MHz(_platformDatabase)));
        }
    }
}
