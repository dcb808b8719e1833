/*
 * Base for state factories that register measurement parameters and actions as SCPI commands. The
 * constructors capture the SCPI extender, data dictionary and platform table from a VSA
 * measurement, a plain measurement or an application. The node properties build command prefixes
 * from the measurement's SCPI name. The My* helpers append a command to a node and register it,
 * skipping empty commands so that callers can pass "" to give an item no command.
 */
namespace BriroDor.Measurements.VSA
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    [DesignerCategory("")]
    public class VsaStateFactoryBase : StateFactoryBase
    {
        protected MeasurementBase _meas;
        protected VsaMeasurementSuper _vsaMeas;
        /// <summary>
        /// The shared SENSe prefix without a measurement name, unlike SENSE below.
        /// </summary>
        protected readonly static string SENSEshared = "[:SENSe]";

        protected IDataDictionary _data;
        protected Hashtable _platform;

        public VsaStateFactoryBase(VsaMeasurementSuper meas, string factoryName)
            : base(factoryName)
        {
            // A null measurement leaves the SCPI extender, dictionary and platform table unset, as
            // does the name-only constructor.
            if ((_vsaMeas = meas) != null)
            {
                _meas = _vsaMeas;
                _scpiExtender = _vsaMeas.ScpiExtender;
                _data = _vsaMeas.DataDictionary;
                // Fetches the same PlatformDatabase table as the other constructors, but through
                // SafeGet rather than a cast.
                _platform = _data.SafeGet<Hashtable>("PlatformDatabase");
            }
        }

        public VsaStateFactoryBase(MeasurementBase meas, string factoryName)
            : base(factoryName)
        {
            if ((_meas = meas) != null)
            {
                _scpiExtender = _meas.ScpiExtender;
                _data = _meas.DataDictionary;
                _platform = (Hashtable)_data["PlatformDatabase"];
            }
        }
        public VsaStateFactoryBase(ApplicationBase app, string factoryName)
            : base(factoryName)
        {
            // This path leaves _meas null, so the node properties below, which read
            // _meas.ScpiName, need one of the measurement constructors.
            if (app != null)
            {
                _scpiExtender = app.ScpiExtender;
                _data = app.DataDictionary;
                _platform = (Hashtable)_data["PlatformDatabase"];
            }
        }
        public VsaStateFactoryBase(string factoryName)
            : base(factoryName)
        {
        }

        protected string SENSE
        {
            get
            {
                // With a measurement SCPI name of VECT this gives "[:SENSe]:VECT", and CALC below
                // gives ":CALCulate:VECT".
                return string.Format("[:SENSe]:{0}", _meas.ScpiName);
            }
        }

        protected string CALC
        {
            get
            {
                return string.Format(":CALCulate:{0}", _meas.ScpiName);
            }
        }

        protected string DISP
        {
            get
            {
                return string.Format(":DISPlay:{0}", _meas.ScpiName);
            }
        }

        protected string TRIG
        {
            get
            {
                return string.Format(":TRIGger:{0}", _meas.ScpiName);
            }
        }

        protected string DIAG
        {
            get
            {
                return string.Format(":DIAGnostic:{0}", _meas.ScpiName);
            }
        }

        protected string DUMMY
        {
            get
            {
                return string.Format(":VSADummy:{0}", _meas.ScpiName);
            }
        }

        protected void MyScpiAlias(IParameter obj, string node, string cmd)
        {
            // Node and command are joined with no separator added, so cmd must begin with its own
            // colon.
            if (cmd == "")
                return;
            SetScpiCommandAlias(obj, node + cmd, true, true);
        }

        protected void MyScpiAlias(IParameterArray obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            SetScpiCommandAlias(obj, node + cmd, true, true, false);
        }

        protected void MyScpiCommand(IParameter obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            SetScpiCommand(obj, node + cmd);
        }

        /// <summary>
        /// Registers obj under node with a command made from its key: the part after the key's
        /// first dot, with its other dots as colons. Key "Trace2.Mkr.Carrier" under node
        /// ":DIAGnostic:VECT:TRACe2" gives ":DIAGnostic:VECT:TRACe2:Mkr:Carrier".
        /// </summary>
        protected void MyScpiCommand(IParameter obj, string node)
        {
            string key = obj.Key;
            // A key with no dot gives IndexOf −1, so the whole key becomes the command.
            MyScpiCommand(obj, node, ":" + key.Substring(key.IndexOf('.') + 1).Replace('.', ':'));
        }

        protected void MyScpiCommand(IParameterArray obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            SetScpiCommand(obj, node + cmd, false);
        }

        protected void MyScpiCommand(ImmediateAction obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            // Actions are registered directly on the SCPI extender rather than through the base
            // class helpers used for parameters.
            _scpiExtender.SetImmediateActionCommand(obj, node + cmd);
        }

        protected void MyScpiCommandOnly(IParameter obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            // Registered as command-only; the array overloads of the command-only and query forms
            // also pass isQueryable false.
            SetScpiCommand(obj, node + cmd, isCmdOnly: true, isQueryOnly: false);
        }

        protected void MyScpiCommandOnly(IParameterArray obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            SetScpiCommand(obj, node + cmd, isCmdOnly: true, isQueryOnly: false, isQueryable: false);
        }

        protected void MyScpiQuery(IParameter obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            SetScpiCommand(obj, node + cmd, isCmdOnly: false, isQueryOnly: true);
        }

        protected void MyScpiQuery(IParameterArray obj, string node, string cmd)
        {
            if (cmd == "")
                return;

            SetScpiCommand(obj, node + cmd, isCmdOnly: false, isQueryOnly: true, isQueryable: false);
        }

        // cannot call "Share" because a SFB there by the same name already cals ShareBase
        protected static void MyShare(NameValueCollection col, string name, string node, string cmd)
        {
            // NameValueCollection.Add appends under an existing name rather than replacing it, so
            // sharing the same name twice keeps both commands.
            if (cmd == "")
                return;
            col.Add(name, node + cmd);
        }

        /// <summary>
        /// Variant for a command that already includes its node.
        /// </summary>
        protected static void MyShare(NameValueCollection col, string name, string cmd)
        {
            if (cmd == "")
                return;
            col.Add(name, cmd);
        }
    }


}
