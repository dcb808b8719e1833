/*
 * Keeps the CpmIndexUI parameter, which adds an Auto choice, in step with the CpmIndex value and
 * the CpmIndexAuto flag. FirstChange pushes the UI setting down into those two parameters, and
 * Adjust pulls them back up into the UI setting.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DemodDig
{
    public class CpmIndexUIDepInfo : VsaDepInfoBase
    {
        public CpmIndexUIDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        {
        }

        public override void FirstChange()
        {
            IEnumParameter cpmIndexUi = ExternalObject as IEnumParameter;
            // SuperiorList is read by position: index 0 must be the CpmIndex key and index 1 the
            // CpmIndexAuto key, the order DemodDigMeasurement registers them in. If any entry is
            // missing or of the wrong type, both methods return without change.
            IEnumParameter cpmIndex = _data[SuperiorList[0]] as IEnumParameter;
            IBooleanParameter cpmAuto = _data[SuperiorList[1]] as IBooleanParameter;

            if (cpmIndexUi == null || cpmIndex == null || cpmAuto == null)
            {
                return;
            }

            if (((CpmIndexUI)cpmIndexUi.Value) == (CpmIndexUI.Auto))
            {
                cpmAuto.Value = true; // no change at UI side, but change the pass thru to 'Auto'
            }
            else
            {
                if (cpmAuto.Value) // the UI value is 'manual' but the internal value is 'auto'
                {
                    cpmAuto.Value = false;
                }
                if ((CpmIndex)cpmIndex.Value != (CpmIndex)cpmIndexUi.Value)
                {
                    // Enum casts map members by numeric value, so each non-Auto CpmIndexUI member
                    // must share its number with the matching CpmIndex member.
                    cpmIndex.Value = (CpmIndex)(CpmIndexUI)cpmIndexUi.Value;
                }
            }
        }

        public override void Adjust()
        {
            IEnumParameter cpmIndexUi = ExternalObject as IEnumParameter;
            IEnumParameter cpmIndex = _data[SuperiorList[0]] as IEnumParameter;
            IBooleanParameter cpmAuto = _data[SuperiorList[1]] as IBooleanParameter;

            if (cpmIndexUi == null || cpmIndex == null || cpmAuto == null)
            {
                return;
            }

            if (cpmAuto.Value)
            {
                cpmIndexUi.Value = CpmIndexUI.Auto;
            }
            else
            {
                if ((CpmIndexUI)cpmIndexUi.Value != (CpmIndexUI)cpmIndex.Value)
                {
                    cpmIndexUi.Value = (CpmIndexUI)cpmIndex.Value;
                }
            }
        }
    }
}
