/*
 * Keeps the lower and upper tone auto flags equal. When one is set directly, its value is copied
 * to the other. The superior list is empty, so no other dependency drives it.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class ToneAutoDepInfo : DataObjDepInfo
    {
        static string[] m_sups = new string[]
        {
        };

        IBooleanParameter m_other;

        /// <summary>
        /// myTone names both the watched auto flag and this dependency, and otherTone names the
        /// flag that is kept in step with it.
        /// </summary>
        public ToneAutoDepInfo(IDataDictionary dict, string myTone, string otherTone) :
         base(dict.SafeGet<IParameter>(myTone), m_sups, myTone)
        {
            m_other = dict.SafeGet<IBooleanParameter>(otherTone);
        }

        public override void FirstChange()
        {
            m_other.Value = (bool)_externalObj.Value;
        }
    }
}
