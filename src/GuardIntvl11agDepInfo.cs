/*
 * Binds guard-interval settings for each WLAN mode and bandwidth to the dependency framework.
 * Every class here is a DataObjDepInfo whose constructor takes one enumerated parameter from the
 * shared IDataDictionary by a fixed key and hands it to the base class. Most classes do nothing
 * more. The five 11ax classes also pass the dictionary and a list of superior dep-info types, and
 * they keep references to their own guard-interval and HE-LTF-size parameters. Their Adjust runs
 * the base adjustment first, then has WlanModeSetupUtilities reconcile the guard interval with the
 * HE-LTF size for the same bandwidth.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Wraps the enumerated parameter stored under GuardIntervalAG and adds no behaviour beyond
    /// what DataObjDepInfo provides.
    /// </summary>
    public class GuardIntvl11agDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The dictionary entry goes through DDUtil.NullCheck and is then cast to IEnumParameter,
        /// so a non-null entry of another type makes the cast throw InvalidCastException during
        /// construction.
        /// </summary>
        public GuardIntvl11agDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAG"))
        {
        }
    }
    public class GuardIntvlDsssOfdmDepInfo : DataObjDepInfo
    {
        public GuardIntvlDsssOfdmDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalGDO"))
        {
        }
    }
    public class GuardIntvl11n20MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11n20MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalN20"))
        {
        }
    }
    public class GuardIntvl11n40MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11n40MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalN40"))
        {
        }
    }
    public class GuardIntvl11ac20MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ac20MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAC20"))
        {
        }
    }
    public class GuardIntvl11ac40MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ac40MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAC40"))
        {
        }
    }
    public class GuardIntvl11ac80MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ac80MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAC80"))
        {
        }
    }
    public class GuardIntvl11ac160MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ac160MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAC160"))
        {
        }
    }
    public class GuardIntvl11acTwo80MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11acTwo80MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalACT80"))
        {
        }
    }
    /// <summary>
    /// Unlike the single-parameter classes above, this class registers a superior type and
    /// overrides Adjust so that the guard interval follows the 20 MHz HE-LTF size.
    /// </summary>
    public class GuardIntvl11ax20MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This array is static and shared by every instance. It names the HE-LTF size dep-info for
        /// the same 20 MHz bandwidth and is given to the base constructor together with the
        /// dictionary.
        /// </summary>
        private static readonly System.Type[] m_superiors = { typeof(HeLtfSize11ax20MDepInfo) };

        /// <summary>
        /// This is the same entry the base constructor received, fetched again with SafeGet so that
        /// Adjust can pass it on.
        /// </summary>
        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize;

        public GuardIntvl11ax20MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX20"), data, m_superiors)
        {
            _guardIntvl = data.SafeGet<IEnumParameter>("GuardIntervalAX20");
            // The HE-LTF key carries the same bandwidth suffix as the guard-interval key, which
            // ties this guard interval to the LTF size of its own bandwidth.
            _heLtfSize = data.SafeGet<IEnumParameter>("HeLtfSizeAX20");
        }

        public override void Adjust()
        {
            // The base adjustment runs first, so AdjustGuardInterval sees both parameters only
            // after the base has acted on them.
            base.Adjust();
            // The argument order is HE-LTF size first, then guard interval, and every 11ax class
            // in this file calls the utility the same way.
            WlanModeSetupUtilities.AdjustGuardInterval(_heLtfSize, _guardIntvl);
        }
    }
    /// <summary>
    /// Follows the same pattern as the 20 MHz class, keyed to the AX40 guard interval and HE-LTF
    /// size.
    /// </summary>
    public class GuardIntvl11ax40MDepInfo : DataObjDepInfo
    {
        private static readonly System.Type[] m_superiors = { typeof(HeLtfSize11ax40MDepInfo) };
        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize;

        public GuardIntvl11ax40MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX40"), data, m_superiors)
        {
            _guardIntvl = data.SafeGet<IEnumParameter>("GuardIntervalAX40");
            _heLtfSize = data.SafeGet<IEnumParameter>("HeLtfSizeAX40");

         }
        public override void Adjust()
        {
            base.Adjust();
            WlanModeSetupUtilities.AdjustGuardInterval(_heLtfSize, _guardIntvl);
        }
    }
    public class GuardIntvl11ax80MDepInfo : DataObjDepInfo
    {
        private static readonly System.Type[] m_superiors = { typeof(HeLtfSize11ax80MDepInfo) };

        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize;

        public GuardIntvl11ax80MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX80"), data, m_superiors)
        {
            _guardIntvl = data.SafeGet<IEnumParameter>("GuardIntervalAX80");
            _heLtfSize = data.SafeGet<IEnumParameter>("HeLtfSizeAX80");
        }

        public override void Adjust()
        {
            base.Adjust();
            WlanModeSetupUtilities.AdjustGuardInterval(_heLtfSize, _guardIntvl);
        }
    }
    /// <summary>
    /// The 160 MHz class pairs GuardIntervalAX160 with HeLtfSizeAX160 and lists
    /// HeLtfSize11ax160MDepInfo as its superior.
    /// </summary>
    public class GuardIntvl11ax160MDepInfo : DataObjDepInfo
    {
        private static readonly System.Type[] m_superiors = { typeof(HeLtfSize11ax160MDepInfo) };

        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize;

        public GuardIntvl11ax160MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAX160"), data, m_superiors)
        {
            _guardIntvl = data.SafeGet<IEnumParameter>("GuardIntervalAX160");
            _heLtfSize = data.SafeGet<IEnumParameter>("HeLtfSizeAX160");
        }

        public override void Adjust()
        {
            base.Adjust();
            WlanModeSetupUtilities.AdjustGuardInterval(_heLtfSize, _guardIntvl);
        }
    }
    /// <summary>
    /// The Two80 variant uses the AXT80 suffix for both of its keys and lists
    /// HeLtfSize11axTwo80MDepInfo as its superior.
    /// </summary>
    public class GuardIntvl11axTwo80MDepInfo : DataObjDepInfo
    {
        private static readonly System.Type[] m_superiors = { typeof(HeLtfSize11axTwo80MDepInfo) };

        private IEnumParameter _guardIntvl;
        private IEnumParameter _heLtfSize;

        public GuardIntvl11axTwo80MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAXT80"), data, m_superiors)
        {
            _guardIntvl = data.SafeGet<IEnumParameter>("GuardIntervalAXT80");
            _heLtfSize = data.SafeGet<IEnumParameter>("HeLtfSizeAXT80");
        }

        public override void Adjust()
        {
            base.Adjust();
            WlanModeSetupUtilities.AdjustGuardInterval(_heLtfSize, _guardIntvl);
        }
    }
    /// <summary>
    /// From here on, the classes go back to the single-argument base constructor, with no
    /// superiors, no cached fields and no Adjust override, so they rely on DataObjDepInfo alone.
    /// </summary>
    public class GuardIntvl11ah1MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ah1MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAH1"))
        {
        }
    }
    public class GuardIntvl11ah2MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ah2MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAH2"))
        {
        }
    }
    public class GuardIntvl11ah4MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ah4MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAH4"))
        {
        }
    }
    public class GuardIntvl11ah8MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ah8MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAH8"))
        {
        }
    }
    public class GuardIntvl11ah16MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11ah16MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAH16"))
        {
        }
    }
    public class GuardIntvl11p10MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The 10 MHz class reads the key GuardIntervalJP10, while the 5 MHz class below reads
        /// GuardIntervalP5. Each string has to match its dictionary entry exactly.
        /// </summary>
        public GuardIntvl11p10MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalJP10"))
        {
        }
    }
    public class GuardIntvl11p5MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11p5MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalP5"))
        {
        }
    }
    public class GuardIntvl11af6MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11af6MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAF6"))
        {
        }
    }
    public class GuardIntvl11af7MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11af7MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAF7"))
        {
        }
    }
    /// <summary>
    /// As with the other 11af classes, the key string is the only thing that differs between
    /// bandwidths.
    /// </summary>
    public class GuardIntvl11af8MDepInfo : DataObjDepInfo
    {
        public GuardIntvl11af8MDepInfo(IDataDictionary data)
            : base((IEnumParameter)DDUtil.NullCheck(data, "GuardIntervalAF8"))
        {
        }
    }
}
