/*
 * Builds settings objects from an XML description and adds them to a data dictionary, registering
 * SCPI commands and queries along the way. Parse loads the stored string and checks for a single
 * root. It then walks each parameter or other-object section and turns each child node into a
 * ParaInfo or OtherInfo, whose result is added under its key. Parsing errors reported by those
 * info objects are relayed through this class's ParsingError event, while structural problems
 * throw AutoStateFactoryHelperException. Parse adds to the shared dictionary, so a second Parse on
 * the same instance throws a duplicate error at the first entry that is already present.
 */
using System;
using System.Xml;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;

namespace BriroDor.Measurements
{
    public class AutoStateFactoryHelper
    {
        /// <summary>
        /// Destination for every created parameter and object, keyed by setting key; entries are
        /// only added here, never removed or replaced.
        /// </summary>
        protected IDataDictionary _data;
        protected ScpiExtender _scpiExtender;
        /// <summary>
        /// Set by ParseXmlString and passed to the root-level exceptions so they carry the whole
        /// document.
        /// </summary>
        protected XmlDocument _xmlDoc;

        /// <summary>
        /// May be null, since the shorter constructors pass null; it is handed unchanged to every
        /// ParaInfo and OtherInfo.
        /// </summary>
        protected AutoStateFactoryTranslater _translator;
        /// <summary>
        /// Type list handed to each ParaInfo, which uses it only for enum-typed parameters; null
        /// when a shorter constructor is used.
        /// </summary>
        protected Type[] _enumTypes;

        protected string _xmlString;

        /// <summary>
        /// Relays parsing errors reported by the ParaInfo and OtherInfo objects; with no subscriber
        /// attached they are dropped.
        /// </summary>
        public event AutoStateFactoryParsingErrorEventHandler ParsingError;

        /// <summary>
        /// Both shorter constructors chain to the full one with null for the missing translator and
        /// enum types. No constructor parses, so Parse must be called afterwards.
        /// </summary>
        public AutoStateFactoryHelper(string xmlString, IDataDictionary data, ScpiExtender scpiExtender)
            : this(xmlString, data, scpiExtender, null)
        {

        }

        public AutoStateFactoryHelper(string xmlString, IDataDictionary data, ScpiExtender scpiExtender, AutoStateFactoryTranslater translator)
            : this(xmlString, data, scpiExtender, translator, null)
        {

        }

        public AutoStateFactoryHelper(string xmlString, IDataDictionary data, ScpiExtender scpiExtender, AutoStateFactoryTranslater translator, System.Type[] enumTypes)
        {
            _data = data;
            _scpiExtender = scpiExtender;
            _translator = translator;
            _enumTypes = enumTypes;
            _xmlString = xmlString;
        }

        public void Parse()
        {
            ParseXmlString(_xmlString);
        }

		protected virtual void ParseXmlString(string xmlString)
		{
			_xmlDoc = new XmlDocument();
			_xmlDoc.LoadXml(xmlString);

            // XmlDocument counts an XML declaration or a comment before the root as child nodes,
            // so the string must hold the root element alone; the root name match ignores case.
            if (_xmlDoc.ChildNodes.Count != 1 ||
			    !_xmlDoc.ChildNodes[0].Name.Equals(AutoStateFactoryNodeStrings.RootName, StringComparison.OrdinalIgnoreCase))
            {
                throw new AutoStateFactoryHelperException("Invalid root node.", _xmlDoc);
            }

			XmlNode root = _xmlDoc.ChildNodes[0];

			// Process 2 subnodes: Parameter node and Other node
			for (int i = 0; i < root.ChildNodes.Count; i++)
			{
				// Sections are handled in document order, and the loop accepts any number of
				// either kind. An XML comment here has no children, so it throws "No value nodes."
				// before its name is checked.
				XmlNode subNode = root.ChildNodes[i];

				if (subNode.ChildNodes.Count <= 0)
				{
                    throw new AutoStateFactoryHelperException("No value nodes.", _xmlDoc);
				}

				if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParameterRootName, StringComparison.OrdinalIgnoreCase))
				{
					ProcessParameterNode(subNode);
				} 
				else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.OtherRootName, StringComparison.OrdinalIgnoreCase))
				{
					ProcessOtherNode(subNode);
				}
				else
				{
					throw new AutoStateFactoryHelperException("Invalid node name.", _xmlDoc);
				}
			}
		}

		protected virtual void ProcessParameterNode(XmlNode paraNode)
		{
			// Process every para node. 
			for (int i = 0; i < paraNode.ChildNodes.Count; i++)
			{
				// Each child must be a Para node; anything else, including an XML comment, makes
				// ParseParaNode throw.
				XmlNode paraSubNode = paraNode.ChildNodes[i];

				this.ParseParaNode(paraSubNode);
			}
		}

		protected virtual void ProcessOtherNode(XmlNode otherNode)
		{
			// Process every other node. 
			for (int i = 0; i < otherNode.ChildNodes.Count; i++)
			{
				XmlNode otherSubNode = otherNode.ChildNodes[i];

				this.ParseOtherNode(otherSubNode);
			}
		}

        protected virtual void ParseParaNode(XmlNode node)
        {
			ParaInfo info;

			// skip starts false, so a node without the enable attribute is built. The attribute
			// name and value are trimmed and compared ignoring case, and the last matching
			// attribute decides.
			bool skip = false;

			// Check paragraph attribute about skiping parameter.
			if (!node.Name.Equals(AutoStateFactoryNodeStrings.ParaNodeName, StringComparison.OrdinalIgnoreCase))
			{
				throw new AutoStateFactoryHelperException("Invalid Para Node Name " + node.Name, node);
			}

			for (int i = 0; i < node.Attributes.Count; i++)
			{
				XmlAttribute attribute = node.Attributes[i];

				if (attribute.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaEnableAttibuteName, StringComparison.OrdinalIgnoreCase))
				{
					if (attribute.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
					{
						skip = true;
					}
					else if (attribute.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
					{
						skip = false;
					}
					else
					{
						throw new AutoStateFactoryHelperException("Invalid Skip Attribute.", node);
					}
				}
			}

			// A disabled node is neither checked for children nor built, so an empty but disabled
			// Para node passes silently.
			if (skip)
			{
				return;
			}

			// Empty node.
			if (node.ChildNodes.Count <= 0)
			{
				throw new AutoStateFactoryHelperException("Empty Para Node.", node);
			}

            // Create the parameter
			info = new ParaInfo(node, _translator, _enumTypes);
			// The handler is attached before Execute so that ParsingError events raised from
			// Execute onward reach this helper's subscribers.
			info.ParsingError += new AutoStateFactoryParsingErrorEventHandler(ParsingErrorEventHandler);

			info.Execute();

			// A null Para means the info object produced no parameter; the node then adds nothing
			// to the dictionary.
			if (info.Para != null)
			{
				// Command, Query and Scpi read the SCPI item directly, so they are consulted only
				// after IsScpi reports one is present.
				if (info.IsScpi)
				{
					if (info.Command)
					{
						_scpiExtender.SetScpiCommand(info.Para, info.Scpi);
					}

					if (info.Query)
					{
						_scpiExtender.SetScpiQuery(info.Para, info.Scpi);
					}
				}

				// The parameter is cast to ISetting for its key, so an IParameter that is not an
				// ISetting throws InvalidCastException here.
				if (_data.Contains(((ISetting)info.Para).Key))
				{
					throw new AutoStateFactoryHelperException("Duplicated parameter.", node);
				}

                _data.Add(((ISetting)info.Para).Key, info.Para);
			}
        }

        protected virtual void ParseOtherNode(XmlNode node)
		{
			// Check paragraph attribute about skiping parameter.
			bool skip = false;
			OtherInfo info;

			// Uses the same enable-attribute rule as ParseParaNode, but the element name is not
			// checked here; OtherInfo uses that name to choose the object.
			for (int i = 0; i < node.Attributes.Count; i++)
			{
				XmlAttribute attribute = node.Attributes[i];

				if (attribute.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaEnableAttibuteName, StringComparison.OrdinalIgnoreCase))
				{
					if (attribute.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeNoValue, StringComparison.OrdinalIgnoreCase))
					{
						skip = true;
					}
					else if (attribute.Value.Trim().Equals(AutoStateFactoryNodeStrings.ParaValueAttributeYesValue, StringComparison.OrdinalIgnoreCase))
					{
						skip = false;
					}
					else
					{
						throw new AutoStateFactoryHelperException("Invalid Skip Attribute.", node);
					}
				}
			}

			if (skip)
			{
				return;
			}

			// Empty node.
			if (node.ChildNodes.Count <= 0)
			{
				throw new AutoStateFactoryHelperException("Empty Object Node.", node);
			}

			info = new OtherInfo(node, _translator);
            info.ParsingError += new AutoStateFactoryParsingErrorEventHandler(ParsingErrorEventHandler);
			info.Execute();

			if (info.Data != null)
			{
				if (info.IsScpi)
				{
					if (info.Command)
					{
                        // A command is bound only for an IParameter or an ImmediateAction; data of
                        // any other type gets no SCPI binding even when IsScpi is true.
                        if (info.Data is IParameter)
                        {
                            _scpiExtender.SetScpiCommand(info.Data as IParameter, info.Scpi);
                        }
                        else if (info.Data is ImmediateAction)
                        {
                            _scpiExtender.SetImmediateActionCommand(info.Data as ImmediateAction, info.Scpi);
                        }
					}

					if (info.Query)
					{
                        // Queries are bound only for IParameter data, so an ImmediateAction with a
                        // query flag gets no query binding.
                        if (info.Data is IParameter)
                        {
                            _scpiExtender.SetScpiQuery(info.Data as IParameter, info.Scpi);
                        }
					}
				}

				// The key comes straight from OtherInfo rather than from an ISetting cast as on
				// the parameter path.
				if (_data.Contains(info.Key))
				{
					throw new AutoStateFactoryHelperException("Duplicated Object.", node);
				}

                _data.Add(info.Key, info.Data);
			}
		}

        /// <summary>
        /// Re-raises with the original sender and arguments, so subscribers can tell which info
        /// object reported the error.
        /// </summary>
        private void ParsingErrorEventHandler(object sender, AutoStateFactoryParsingErrorEventArgs e)
        {
            if (ParsingError != null)
            {
                ParsingError.Invoke(sender, e);
            }
        }
    }
}
