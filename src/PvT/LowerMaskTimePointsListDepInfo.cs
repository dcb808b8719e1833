/*
 * Checks the lower mask time points for the -1 and 1 entries and warns through the instrument
 * message service when either is absent. The list itself is never modified, so the warning is
 * advisory only.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using InstrConf = BriroDor.InstConfInterfaces;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// When *PvT_LowerMaskTimePointsList* changes, posts an advisory message unless it contains both -1 and 1.
    /// </summary>
    public class LowerMaskTimePointsListDepInfo : global::Common.DR.DataObjDepInfo
    {
        public LowerMaskTimePointsListDepInfo(
            IDataDictionary data) :
            base(data.SafeGet<IListParameter>("PvT_LowerMaskTimePointsList"),
            data)
        {
        }

        public override void FirstChange()
        {
            // The parameter is fetched again from _data. If it is missing or not an
            // IListParameter, `as` yields null and no check or message happens.
            var listparam = _data["PvT_LowerMaskTimePointsList"] as IListParameter;

            if (listparam != null)
            {
                bool containsNeg = false;
                bool containsPos = false;
                // The loop stops as soon as both markers have been seen.
                for (int i = 0; i < listparam.Value.Length && !(containsNeg & containsPos); ++i)
                {
                    // The cast unboxes, so entries are expected to be boxed doubles. Matching is
                    // exact, so a value such as -0.999 does not count.
                    if ((double)listparam.Value[i] == -1.0)
                        containsNeg = true;
                    if ((double)listparam.Value[i] == 1.0)
                        containsPos = true;
                }

                // Examples: {-1, 0, 1} posts nothing, while {0, 0.5, 1} or an empty list posts the
                // advisory.
                if (!containsNeg || !containsPos)
                {
                    IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                    message.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.SemComplianceRes_TimePointNotComplete));
                }
            }

        }
    }
}
