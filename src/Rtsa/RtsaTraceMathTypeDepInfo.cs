/*
 * Extends the GPSA trace math dependency so that trace 1's math type is forced to Normal and
 * locked while spectrogram conditions hold. The rule runs again after the base logic in both
 * ElementFirstChanged and Adjust, so it takes precedence over whatever the base set.
 */
using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.Utils;

using DR = Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    public class RtsaTraceMathTypeDepInfo : GPSA.Deps.TraceMathTypeDepInfo
    {
        /// <summary>
        /// These superiors are merged with the ones the caller passes to the constructor.
        /// </summary>
        private static string[] s_sups = new string[] { typeof(RtsaViewMenuDepInfo).Name,
                                                        typeof(SelectedTraceDepInfo).Name,
                                                        "WpfSimpleViewSwitchDepInfo" };

        protected IIntParameter _selectedTrace;
        
        public RtsaTraceMathTypeDepInfo(IDataDictionary info, string[] superiors)
            : base(info, DR.DependencyInfo.GenerateMergedSuperiors<string>(s_sups, superiors))
        {
            _selectedTrace = info.SafeGet<IIntParameter>("SelectedTrace");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            ConfigureForSpectrogramTrace(_selectedTrace.Value);
        }

        public override void Adjust()
        {
            base.Adjust();

            ConfigureForSpectrogramTrace(_selectedTrace.Value);
        }

        /// <summary>
        /// index is the one-based selected trace, and only trace 1 (math type element 0) is
        /// handled. Outside a user view, a spectrogram-related view triggers the lock; inside a
        /// user view, the spectrogram result state does. When neither holds, the element is enabled
        /// again but keeps its current value.
        /// </summary>
        protected void ConfigureForSpectrogramTrace(int index)
        {
            if (index == 1)
            {
                bool userView = ViewUtil.IsUserView();
                if ((RtsaCommon.IsSpectrogramRelatedView(_data) && !userView) ||
                    (userView                           && 
                     RtsaCommon.IsSpectrogramResultOn(_data)))
                {
                    (_mathType[index - 1] as IEnumParameter).Value = (int)TraceMathType.Normal;
                    (_mathType[index - 1] as IEnumParameter).Enabled = false;
                }
                else
                {
                    (_mathType[index - 1] as IEnumParameter).Enabled = true;
                }
            }
        }
    }
}
