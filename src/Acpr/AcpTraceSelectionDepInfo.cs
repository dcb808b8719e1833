/*
 * Four dependency objects gate trace-related parameters on the ACP measurement method. Each
 * follows AcpMethodDepInfo and, in Adjust, reads AcpMeasurementMethod from the shared dictionary
 * and toggles Enabled on its bound parameter or on every element of its bound array. The selected
 * trace is enabled only for Standard and Fast, while the trace type, update and visibility arrays
 * are enabled for Advanced as well. ManualMode and WCS_PCS5MHz disable all of them and attach the
 * common unsupported-setting message. If the method parameter or the bound object is missing or of
 * another type, Adjust does nothing.
 */
using System;
using Common.DR;
using BriroDor.MAC;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Measurements;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    // Disables SimpleTrace1&2, when MeasMethod is neither Standard nor Fast
    internal class AcpTraceSelectionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds to the SelectedTrace integer parameter; if the entry is not an IIntParameter, the
        /// bound object is null and Adjust does nothing.
        /// </summary>
        public AcpTraceSelectionDepInfo(IDataDictionary dic)
            : base((IParameter)(dic.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter),
                    dic, new Type[] { typeof(AcpMethodDepInfo) })
        { }

        public override void Adjust()
        {
            IEnumParameter mm = _data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            IIntParameter traceSelectionParam = _externalObj as IIntParameter;
            if (mm != null && traceSelectionParam != null)
            {
                // A method value outside the five listed cases matches no case, so Enabled keeps
                // whatever it held before.
                switch ((AclrEnum.MeasurementMethod)(mm.Value))
                {
                    case AclrEnum.MeasurementMethod.Standard:
                    case AclrEnum.MeasurementMethod.Fast:
                        {
                            // Standard/Fast Mode: enabled
                            traceSelectionParam.Enabled = true;
                        }
                        break;
                    // Advanced is grouped with the disabled methods here, unlike the three array
                    // classes below, which keep their traces enabled in Advanced.
                    case AclrEnum.MeasurementMethod.Advanced:
                    case AclrEnum.MeasurementMethod.WCS_PCS5MHz:
                    case AclrEnum.MeasurementMethod.ManualMode:
                        {
                            // other MM disabled
                            traceSelectionParam.Enabled = false;
                            // The message is set only when disabling; the enable branch leaves the
                            // previous text as it was.
                            traceSelectionParam.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.DisabledUnsupportedMsg);
                        }
                        break;
                }
            }
        }
    }

    // Disables simpleTrace parameters, when MeasMethod is ManualMode or WCS_PCS5MHz
    internal class AcpTraceTypeDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Binds to the AcpTraceTypeArray enum array; the cast goes through IParameterArray to
        /// match the base constructor.
        /// </summary>
        public AcpTraceTypeDepInfo(IDataDictionary dic)
            : base((IParameterArray)(dic.SafeGet("AcpTraceTypeArray") as IEnumParameterArray),
                    dic, new Type[] { typeof(AcpMethodDepInfo) })
        { }
        public override void Adjust()
        {
            IEnumParameter mm = _data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            IEnumParameterArray simpleTraces = _externalObj as IEnumParameterArray;
            if (mm != null && simpleTraces != null)
            {
                // The integer value is cast to the method enum once and reused for the switch.
                var mmVal = (AclrEnum.MeasurementMethod)(mm.Value);
                switch (mmVal)
                {
                    case AclrEnum.MeasurementMethod.Standard:
                    case AclrEnum.MeasurementMethod.Fast:
                    case AclrEnum.MeasurementMethod.Advanced:
                        {
                            // Standard/Fast/Advanced Mode: enabled
                            foreach (IEnumParameter enumParam in simpleTraces)
                            {
                                // Enabled is set element by element, so an empty array leaves
                                // nothing changed.
                                enumParam.Enabled = true;
                            }
                        }
                        break;
                    case AclrEnum.MeasurementMethod.ManualMode:
                    case AclrEnum.MeasurementMethod.WCS_PCS5MHz:
                        {
                            // other MM disabled
                            foreach (IEnumParameter enumParam in simpleTraces)
                            {
                                enumParam.Enabled = false;
                                // Each element receives the same resource message, looked up again
                                // on every loop pass.
                                enumParam.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.DisabledUnsupportedMsg);
                            }
                        }
                        break;
                }
            }
        }
    }

    // Disables trace update parameters, when MeasMethod is ManualMode or WCS_PCS5MHz
    internal class AcpTraceUpdateDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Binds to the boolean array named by TraceUpdateArray and applies the same method rules
        /// as the trace type array.
        /// </summary>
        public AcpTraceUpdateDepInfo(IDataDictionary dic)
            : base((IParameterArray)(dic.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray),
                    dic, new Type[] { typeof(AcpMethodDepInfo) })
        { }

        public override void Adjust()
        {
            IEnumParameter mm = _data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            IBooleanParameterArray updateList = _externalObj as IBooleanParameterArray;
            // Both lookups use as-casts, so a missing or differently typed entry skips the whole
            // adjustment instead of throwing.
            if (mm != null && updateList != null)
            {
                var mmVal = (AclrEnum.MeasurementMethod)(mm.Value);
                switch (mmVal)
                {
                    case AclrEnum.MeasurementMethod.Standard:
                    case AclrEnum.MeasurementMethod.Fast:
                    case AclrEnum.MeasurementMethod.Advanced:
                        {
                            // Standard/Fast/Advanced Mode: enabled
                            foreach (IBooleanParameter boolParam in updateList)
                            {
                                // The Standard, Fast and Advanced methods re-enable every update
                                // flag on each Adjust, even when the flags are already enabled.
                                boolParam.Enabled = true;
                            }
                        }
                        break;
                    case AclrEnum.MeasurementMethod.ManualMode:
                    case AclrEnum.MeasurementMethod.WCS_PCS5MHz:
                        {
                            // other MM disabled
                            foreach (IBooleanParameter boolParam in updateList)
                            {
                                boolParam.Enabled = false;
                                boolParam.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.DisabledUnsupportedMsg);
                            }
                        }
                        break;
                }
            }
        }
    }

    // Disables simpleTrace visibility parameters, when MeasMethod is ManualMode or WCS_PCS5MHz
    internal class AcpTraceVisibleDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Binds to the boolean array named by TraceVisibleArray; its Adjust mirrors the update
        /// array class, including the element type.
        /// </summary>
        public AcpTraceVisibleDepInfo(IDataDictionary dic)
            : base((IParameterArray)(dic.SafeGet(AcprNameStrings.TraceVisibleArray) as IBooleanParameterArray),
                    dic, new Type[] { typeof(AcpMethodDepInfo) })
        { }

        public override void Adjust()
        {
            IEnumParameter mm = _data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            IBooleanParameterArray visibleList = _externalObj as IBooleanParameterArray;
            if (mm != null && visibleList != null)
            {
                var mmVal = (AclrEnum.MeasurementMethod)(mm.Value);
                // Values outside the five named methods match no case and leave every element
                // unchanged.
                switch (mmVal)
                {
                    case AclrEnum.MeasurementMethod.Standard:
                    case AclrEnum.MeasurementMethod.Fast:
                    case AclrEnum.MeasurementMethod.Advanced:
                        {
                            // Standard/Fast/Advanced Mode: enabled
                            foreach (IBooleanParameter boolParam in visibleList)
                            {
                                boolParam.Enabled = true;
                            }
                        }
                        break;
                    case AclrEnum.MeasurementMethod.ManualMode:
                    case AclrEnum.MeasurementMethod.WCS_PCS5MHz:
                        {
                            // other MM disabled
                            foreach (IBooleanParameter boolParam in visibleList)
                            {
                                // All visibility elements are disabled together, with no per-trace
                                // exception.
                                boolParam.Enabled = false;
                                boolParam.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.DisabledUnsupportedMsg);
                            }
                        }
                        break;
                }
            }
        }
    }
}
