/*
 * Turns one XML element into a settings object plus its SCPI details, in two variants that share
 * InfoBase. ParaInfo finds the Type and Key children, builds the key item first and then the typed
 * parameter. It then routes every other child by name to a Create...Field method, which checks the
 * field against the parameter's value type, records the item in a per-node table and copies its
 * value onto the type item. OtherInfo accepts only Key and Scpi children and asks the translator
 * for an object by element name and key. After Create, both expose the result, its key and the
 * SCPI command, query and string for the helper to register.
 */
using System;
using Keysight.SA.Data;
using System.Xml;


namespace BriroDor.Measurements
{
    class ParaInfo : InfoBase
    {
		/// <summary>
		/// Holds each accepted item under its node name. Hashtable.Add throws ArgumentException on
		/// a repeated key, so a second Min, Max or other field of the same name in one Para node
		/// ends in that exception instead of replacing the first.
		/// </summary>
		private System.Collections.Hashtable _table;
		/// <summary>
		/// Set only once the type item is valid and has built a parameter; otherwise it stays null,
		/// and the helper then adds nothing.
		/// </summary>
		private IParameter _parameter;
		/// <summary>
		/// Built from the Type node. Its Numeric and ValueType decide which field nodes are
		/// accepted, and each accepted field's value is copied onto it.
		/// </summary>
		private ParaTypeParaItem _typeInfo;
		private KeyTypeValueParaItem _keyInfo;
        /// <summary>
        /// Passed to the type item only when the Type text names an enum parameter.
        /// </summary>
        private System.Type[] _enumTypes;
        /// <summary>
        /// Set only from a valid Scpi node and null when there is none, in which case IsScpi
        /// returns false.
        /// </summary>
        private ScpiTypeValueParaItem _scpiInfo;

		public ParaInfo(XmlNode node, AutoStateFactoryTranslater translator) :
            base(node, translator)
        {
			_table = new System.Collections.Hashtable();
        }

        /// <summary>
        /// Chains to the two-argument constructor for the base setup and table, then keeps the enum
        /// type list.
        /// </summary>
        public ParaInfo(XmlNode node, AutoStateFactoryTranslater translator, System.Type[] enumTypes) :
            this(node, translator)
        {
			_table = new System.Collections.Hashtable();
            _enumTypes = enumTypes;
        }

        protected override void Create(XmlNode node)
        {
			XmlNode typeNode = null;
			XmlNode keyNode = null;

            // Store type node and key node.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // The scan keeps overwriting until both kinds have been seen. For children Type,
                // Type, Key the second Type is used; for Key, Type, Type the first Type is used
                // because the loop stops once both are found.
                XmlNode subNode = node.ChildNodes[i];

                if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaTypeNodeName, StringComparison.OrdinalIgnoreCase))
                {
                    typeNode = subNode;
                }
                else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaKeyNodeName, StringComparison.OrdinalIgnoreCase))
                {
                    keyNode = subNode;
                }

                if (typeNode != null && keyNode != null)
                {
                    break;
                }
            }

			// Need 1 type node and 1 key node. 
			if (typeNode == null)
			{
                // Nothing is built without both a Type and a Key node: _parameter stays null and
                // the table stays empty.
                FireException("No TYPE for this parameter.", node, false);

				return;
			}

			if (keyNode == null)
			{
                FireException("No KEY for this parameter.", node, false);

				return;
			}

			// Create key node: this field should be the first. 
			CreateKeyField(keyNode);

			// The key must be valid before the type item is made, because the type item and every
			// field item are constructed with _keyInfo.Key.
			if (!_keyInfo.Valid)
			{
                FireException("Invalid key.", keyNode);

				return;
			}

            // Create type node. 
            if (typeNode.InnerText.Trim().Equals("EnumParameter", StringComparison.OrdinalIgnoreCase) ||
                typeNode.InnerText.Trim().Equals("IEnumParameter", StringComparison.OrdinalIgnoreCase))
            {
                _typeInfo = new ParaTypeParaItem(typeNode, _keyInfo.Key, _translator, _enumTypes);
            }
            else
            {
                _typeInfo = new ParaTypeParaItem(typeNode, _keyInfo.Key, _translator);
            }

			// A type item that is valid but built no parameter is rejected as well.
			if (!_typeInfo.Valid || _typeInfo.Para == null)
			{
                FireException("Invalid type.", typeNode);

				return;
			}

			// Nothing enters the table until both Type and Key have passed their checks.
			_table.Add(AutoStateFactoryNodeStrings.ParaTypeNodeName, _typeInfo);
			_parameter = _typeInfo.Para;

			// Create Key Node. 
			_table.Add(AutoStateFactoryNodeStrings.ParaKeyNodeName, _keyInfo);
            _typeInfo.Key = _keyInfo.Key;

            // Process other nodes.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // Every Type and Key child is skipped here, repeated ones included, so the rest
                // are fields, applied in their XML order.
                XmlNode subNode = node.ChildNodes[i];

                if (subNode.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaTypeNodeName, StringComparison.OrdinalIgnoreCase) ||
                    subNode.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaKeyNodeName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                CreateParaField(subNode);
            }
        }

		/// <summary>
		/// The key item is built from the node and translator alone; Create calls this before the
		/// type item exists because every later item needs the key.
		/// </summary>
		private void CreateKeyField(XmlNode subNode) // Key node.
        {
			_keyInfo = new KeyTypeValueParaItem(subNode, _translator);
		}

		private void CreateDefaultValueField(XmlNode subNode) // Def node.
		{
			ParaItem paraItem = null;
            AutoStateFactoryParsingErrorEventArgs e = null;

			// The default's item follows the value type. INT32 and DOUBLE parse through
			// CreateNumericField, BOOLEAN uses a true/false item, and ENUM resolves against the
			// type item's enum type. Any other value type is refused.
			if (_typeInfo.Numeric) // Numeric types.
            {
				paraItem = CreateNumericField(subNode, AutoStateFactoryNodeStrings.ParaDefaultNodeName);
            }
			else if (_typeInfo.ValueType == ParaTypeParaItem.ParaValueTypeEnum.BOOLEAN) // Boolean types. 
			{
				paraItem = new TrueFalseParaItem(subNode);
			}
			else if (_typeInfo.ValueType == ParaTypeParaItem.ParaValueTypeEnum.ENUM) // enum.
			{
				paraItem = new EnumValueParaItem(subNode, _keyInfo.Key, _typeInfo.EnumType, _translator, AutoStateFactoryNodeStrings.ParaDefaultNodeName);
			}
            else
            {
                FireException("DefValue don't apply to non-numeric and non-boolean parameter.", subNode, false);

                return;
            }
				
			// Only a valid item is stored in the table and copied to the type item as
			// DefaultValue.
			if (!paraItem.Valid)
            {
				e = FireException("Invalid Default Value.", subNode);

                return;
            }

			_table.Add(AutoStateFactoryNodeStrings.ParaDefaultNodeName, paraItem);
            _typeInfo.DefaultValue = paraItem.Value;
		}

		private void CreateMinValueField(XmlNode subNode) // Min node.
		{
			NumericTypeValueParaItem paraItem = null;
            AutoStateFactoryParsingErrorEventArgs e = null;

			// Min and Max accept only numeric parameters and parse with the parameter's own
			// numeric type, so for an INT32 parameter a value such as 2.5 is handed to the int
			// item.
			if (!_typeInfo.Numeric)
			{
                FireException("MinValue don't apply to non-numeric parameter.", subNode, false);

				return;
			}

			paraItem = CreateNumericField(subNode, AutoStateFactoryNodeStrings.ParaMinValueNodeName);

            if (!paraItem.Valid)
            {
				e = FireException("Invalid min value.", subNode);

                return;
            }

			_table.Add(AutoStateFactoryNodeStrings.ParaMinValueNodeName, paraItem);
            _typeInfo.MinValue = paraItem.Value;
		}

		private void CreateMaxValueField(XmlNode subNode) // Max node.
        {
			NumericTypeValueParaItem paraItem = null;
            AutoStateFactoryParsingErrorEventArgs e = null;

			if (!_typeInfo.Numeric)
			{
                FireException("MaxValue don't apply to non-numeric parameter.", subNode, false);

				return;
			}

			paraItem = CreateNumericField(subNode, AutoStateFactoryNodeStrings.ParaMaxValueNodeName);

            if (!paraItem.Valid)
            {
				e = FireException("Invalid max value.", subNode);

                return;
            }

			_table.Add(AutoStateFactoryNodeStrings.ParaMaxValueNodeName, paraItem);
            _typeInfo.MaxValue = paraItem.Value;
		}

		private void CreateNanField(XmlNode subNode) // Nan node.
		{
            AutoStateFactoryParsingErrorEventArgs e = null;
			YesNoParaItem paraItem = null;

			// NaN and Accuracy need a DOUBLE parameter; an INT32 parameter is refused even though
			// it is numeric.
			if (!_typeInfo.Numeric || _typeInfo.ValueType != ParaTypeParaItem.ParaValueTypeEnum.DOUBLE)
			{
                FireException("Nan don't apply to non-double parameter.", subNode, false);

				return;
			}

			paraItem = new YesNoParaItem(subNode);

			if (!paraItem.Valid)
            {
				e = FireException("Invalid nan valuer.", subNode);

                return;
            }

			_table.Add(AutoStateFactoryNodeStrings.ParaNanNodeName, paraItem);
            _typeInfo.NanAllowed = paraItem.Value;
		}

		private void CreatePresetField(XmlNode subNode) // Preset node.
		{
			// Preset has no value-type check, so it is accepted for any parameter kind, boolean
			// and enum included.
			PresetParaItem paraItem = new PresetParaItem(subNode);

			if (!paraItem.Valid)
			{
				AutoStateFactoryParsingErrorEventArgs e = FireException("Invalid preset mode value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaPresetNodeName, paraItem);
            _typeInfo.Preset = paraItem.Value;
		}

		private void CreateAccuracyField(XmlNode subNode) // Accuracy node..
		{
			AutoStateFactoryParsingErrorEventArgs e = null;
			AccuracyTypeValueParaItem paraItem = null;

			if (!_typeInfo.Numeric || _typeInfo.ValueType != ParaTypeParaItem.ParaValueTypeEnum.DOUBLE)
			{
                FireException("Accuracy don't apply to non-double parameter.", subNode, false);

				return;
			}

			paraItem = new AccuracyTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaAccuracyNodeName);

			if (!paraItem.Valid)
			{
				e = FireException("Invalid accuracy value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaAccuracyNodeName, paraItem);
            _typeInfo.Accuracy = paraItem.Value;			
		}

		private void CreateUnitField(XmlNode subNode) // Unit node.
		{
			AutoStateFactoryParsingErrorEventArgs e = null;
			UnitTypeValueParaItem paraItem = null;

			// Unit, Format, StepProvider, RpgProvider and RpgTicks all require a numeric parameter
			// but accept both INT32 and DOUBLE.
			if (!_typeInfo.Numeric)
			{
				FireException("Unit don't apply to non-numeric parameter.", subNode, false);

				return;
			}

			paraItem = new UnitTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaUnitNodeName);

			if (!paraItem.Valid)
			{
				e = FireException("Invalid unit value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaUnitNodeName, paraItem);
            _typeInfo.Unit = paraItem.Unit;	
		}

		private void CreateFormatField(XmlNode subNode) // Format node.
		{
			AutoStateFactoryParsingErrorEventArgs e = null;
			FormatTypeValueParaItem paraItem = null;

			if (!_typeInfo.Numeric)
			{
                FireException("Format don't apply to non-numeric parameter.", subNode, false);

				return;
			}

			paraItem = new FormatTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaFormatNodeName);

			if (!paraItem.Valid)
			{
				e = FireException("Invalid format value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaFormatNodeName, paraItem);
            _typeInfo.Format = paraItem.Format;	
		}

        private void CreateDisplayNameField(XmlNode subNode) // DisplayName node.
        {
            AutoStateFactoryParsingErrorEventArgs e = null;
            DisplayNameTypeValueParaItem paraItem = null;

            // DisplayName has no type check; any parameter kind may carry one.
            paraItem = new DisplayNameTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaDisplayNameNodeName);

            if (!paraItem.Valid)
            {
                e = FireException("Invalid display name value.", subNode);

                return;
            }

            _table.Add(AutoStateFactoryNodeStrings.ParaDisplayNameNodeName, paraItem);
            _typeInfo.DisplayName = paraItem.DisplayName;
        }

		private void CreateStepProviderField(XmlNode subNode) // StepProvider node.
		{
			AutoStateFactoryParsingErrorEventArgs e = null;
            StepTypeValueParaItem paraItem = null;

			if (!_typeInfo.Numeric)
			{
                FireException("StepProvider don't apply to non-numeric parameter.", subNode, false);

				return;
			}

            // The item is built with the StepProvider field name, and it is stored in the table under
            // the same name.
            paraItem = new StepTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaStepProviderNodeName); 

			if (!paraItem.Valid)
			{
				e = FireException("Invalid StepProvider value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaStepProviderNodeName, paraItem);
            _typeInfo.StepProvider = paraItem.Value;	
		}

		private void CreateRpgProviderField(XmlNode subNode) // RpgProvider node.
		{
			AutoStateFactoryParsingErrorEventArgs e = null;
            StepTypeValueParaItem paraItem = null;

			if (!_typeInfo.Numeric)
			{
                FireException("RpgProvider don't apply to non-numeric parameter.", subNode, false);

				return;
			}

			// Uses the same item class as StepProvider; only the field name, the table key and the
			// target property differ.
			paraItem = new StepTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaRpgProviderNodeName);

			if (!paraItem.Valid)
			{
				e = FireException("Invalid RpgProvider value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaRpgProviderNodeName, paraItem);
            _typeInfo.RpgProvider = paraItem.Value;	
		}

		private void CreateMemberInfoField(XmlNode subNode) // MemberInfo node.
		{
			AutoStateFactoryParsingErrorEventArgs e = null;
			EnumMemberInfoParaItem paraItem = null;

			// MemberInfo applies only to ENUM parameters and is resolved against the enum type
			// chosen by the type item.
			if (_typeInfo.ValueType != ParaTypeParaItem.ParaValueTypeEnum.ENUM)
			{
                FireException("MemberInfo don't apply to non-enum parameter.", subNode, false);

				return;
			}

			paraItem = new EnumMemberInfoParaItem(subNode, _keyInfo.Key, _typeInfo.EnumType, _translator, AutoStateFactoryNodeStrings.ParaMemberNodeName);

			if (!paraItem.Valid)
			{
				e = FireException("Invalid MemberInfo value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaMemberNodeName, paraItem);
			_typeInfo.MemberInfoFromParaItem = paraItem;	
		}

		private void CreateScpiField(XmlNode subNode) // Scpi node.
		{
			ScpiTypeValueParaItem paraItem = null;

			// SCPI data is not checked against the value type. When the item is invalid, _scpiInfo
			// keeps any earlier valid item, so a lone invalid Scpi node leaves IsScpi false.
			paraItem = new ScpiTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaScpiNodeName);

			if (!paraItem.Valid)
			{
                FireException("Invalid Scpi value.", subNode);

				return;
			}

			_table.Add(AutoStateFactoryNodeStrings.ParaScpiNodeName, paraItem);
            _scpiInfo = paraItem;
		}

		private void CreateRpgTicksField(XmlNode subNode)
		{
            IntTypeValueParaItem paraItem = null;
            AutoStateFactoryParsingErrorEventArgs e = null;

			if (!_typeInfo.Numeric)
			{
                FireException("RpgTicks don't apply to non-numeric parameter.", subNode, false);

				return;
			}

            // RpgTicks is always parsed as an int, even for a DOUBLE parameter.
            paraItem = new IntTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaRpgTicksNodeName);

            if (!paraItem.Valid)
            {
				e = FireException("Invalid RpgTicks Value.", subNode);

                return;
            }

            _table.Add(AutoStateFactoryNodeStrings.ParaRpgTicksNodeName, paraItem);
            _typeInfo.RpgTicks = paraItem.Value;
		}

        /// <summary>
        /// Names are matched ignoring case but untrimmed, unlike the trimmed skip test in Create.
        /// An unknown child name is reported as unsupported rather than ignored.
        /// </summary>
        private void CreateParaField(XmlNode subNode)
		{
			// Don't support the 2nd key node.
			if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaKeyNodeName, StringComparison.OrdinalIgnoreCase))
			{
                FireException("More than one key fields.", subNode, false);

				return;
			}

            if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaDefaultNodeName, StringComparison.OrdinalIgnoreCase))
			{
                CreateDefaultValueField(subNode);
			}
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaMinValueNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateMinValueField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaMaxValueNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateMaxValueField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaNanNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateNanField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaPresetNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreatePresetField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaAccuracyNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateAccuracyField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaUnitNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateUnitField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaFormatNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateFormatField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaStepProviderNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateStepProviderField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaRpgProviderNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateRpgProviderField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaMemberNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateMemberInfoField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaScpiNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateScpiField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaRpgTicksNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateRpgTicksField(subNode);
            }
            else if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaDisplayNameNodeName, StringComparison.OrdinalIgnoreCase))
            {
                CreateDisplayNameField(subNode);
            }
			else
			{
                FireException("Unsupported para node.", subNode, false);
			}
		}

		/// <summary>
		/// Picks the int or double item from the parameter's ValueType; for any other value type it
		/// reports the problem and returns null. An invalid item is reported but still returned,
		/// and each caller checks Valid again with its own message.
		/// </summary>
		private NumericTypeValueParaItem CreateNumericField(XmlNode node, string field)
		{
			NumericTypeValueParaItem paraItem = null;

			if (_typeInfo.ValueType == ParaTypeParaItem.ParaValueTypeEnum.INT32)
            {
				paraItem = new IntTypeValueParaItem(node, _keyInfo.Key, _translator, field);
            }
            else if (_typeInfo.ValueType == ParaTypeParaItem.ParaValueTypeEnum.DOUBLE)
            {
				paraItem = new DoubleTypeValueParaItem(node, _keyInfo.Key, _translator, field);
            }
            else
            {
                FireException("Invalid numeric type.", node, false);

				return null;
            }

			if (!paraItem.Valid)
			{
                FireException("Invalid numeric value.", node, false);
			}

			return paraItem;
		}

		/// <summary>
		/// The built parameter, or null when the Type or Key node is missing or invalid, or the
		/// type item built none.
		/// </summary>
		public IParameter Para
		{
			get
			{
				return _parameter;
			}
		}
		
        /// <summary>
        /// True only when a valid Scpi item sets a command flag, a query flag or both; with neither
        /// flag set the helper binds nothing.
        /// </summary>
        public bool IsScpi
		{
			get
			{
				if (_scpiInfo != null && _scpiInfo.Valid)
				{
                    if (_scpiInfo.Command || _scpiInfo.Query)
                    {
                        return true;
                    }
				}

				return false;
			}
		}
		/// <summary>
		/// Reads the SCPI item directly, so it needs _scpiInfo to be set; the helper reads it only
		/// after IsScpi returned true.
		/// </summary>
		public bool Command
		{
			get
			{
				return _scpiInfo.Command;
			}
		}
		public bool Query
		{
			get
			{
				return _scpiInfo.Query;
			}
		}
		public string Scpi
		{
			get
			{
				return _scpiInfo.Scpi;
			}
		}
    }

    /// <summary>
    /// Builds a non-parameter object from an element with a Key child and optional Scpi children.
    /// The element's own name, trimmed, selects the object through the translator.
    /// </summary>
    class OtherInfo : InfoBase
    {
        protected OtherInfo()
        {
        }

        private object _data;
        private KeyTypeValueParaItem _keyInfo;
		private ScpiTypeValueParaItem _scpiInfo;

        public OtherInfo(XmlNode node, AutoStateFactoryTranslater translator) : 
            base(node, translator)
        {
        }

        protected override void Create(XmlNode node)
        {
            XmlNode keyNode = null;

            // Store key note.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // Stops at the first Key child; later Key children are skipped in the second loop
                // and never checked.
                XmlNode subNode = node.ChildNodes[i];

                if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaKeyNodeName, StringComparison.OrdinalIgnoreCase))
                {
                    keyNode = subNode;
                }

                if (keyNode != null)
                {
                    break;
                }
            }

            // Need 1 key node. 
            if (keyNode == null)
            {
                FireException("No KEY for this object.", node, false);

                return;
            }

            // Create key node: this field should be the first. 
            _keyInfo = new KeyTypeValueParaItem(keyNode, _translator);

            if (!_keyInfo.Valid)
            {
                FireException("Invalid key.", keyNode);

                return;
            }

            // Create the object.
            if (_translator != null)
            {
                // GetObject receives the trimmed element name and the key. With a null translator
                // no call is made, _data stays null, and that is reported as no object created.
                _data = _translator.GetObject(node.Name.Trim(), _keyInfo.Key);
            }

            if (_data == null)
            {
                FireException("No object created.", node);

                return;
            }

            // Process other nodes.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode subNode = node.ChildNodes[i];

                if (subNode.Name.Trim().Equals(AutoStateFactoryNodeStrings.ParaKeyNodeName, StringComparison.OrdinalIgnoreCase))
                {    
                    continue;
                }

                // Besides Key, only Scpi children are allowed; anything else is reported against
                // the parent element, not the offending child.
                if (subNode.Name.Equals(AutoStateFactoryNodeStrings.ParaScpiNodeName, StringComparison.OrdinalIgnoreCase))
                {
                    CreateScpiField(subNode);
                }
                else
                {
                    FireException("Invalid subnode.", node);
                }
            }
        }

		/// <summary>
		/// There is no field table here, so a second valid Scpi node replaces the first instead of
		/// throwing.
		/// </summary>
		private void CreateScpiField(XmlNode subNode) // Scpi node.
		{
			ScpiTypeValueParaItem paraItem = null;

			paraItem = new ScpiTypeValueParaItem(subNode, _keyInfo.Key, _translator, AutoStateFactoryNodeStrings.ParaScpiNodeName); 

			if (!paraItem.Valid)
			{
                FireException("Invalid Scpi value.", subNode);

				return;
			}

            _scpiInfo = paraItem;
		}
      
        /// <summary>
        /// Reads _keyInfo directly; the helper reads it only when Data is non-null, and that needs
        /// a valid key.
        /// </summary>
        public string Key
        {
            get
            {
                return _keyInfo.Key;
            }
        }

        public object Data
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Same rule as ParaInfo.IsScpi: a stored item must set the command flag, the query flag or
        /// both.
        /// </summary>
        public bool IsScpi
        {
            get
            {
                if (_scpiInfo != null && _scpiInfo.Valid)
                {
                    if (_scpiInfo.Command || _scpiInfo.Query)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Like ParaInfo.Command, meaningful only after IsScpi returned true.
        /// </summary>
        public bool Command
        {
            get
            {
                return _scpiInfo.Command;
            }
        }
        public bool Query
        {
            get
            {
                return _scpiInfo.Query;
            }
        }
        public string Scpi
        {
            get
            {
                return _scpiInfo.Scpi;
            }
        }
    }
}
