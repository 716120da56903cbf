/*
 * Converts the three kinds of sync settings (provision, deprovision and update) to and from XML.
 * On reading, the public ReadXml looks for one of three root element names. It then passes a new
 * settings object and the matching private overload to XmlTools.ReadInOuterScope, and that
 * overload fills the object's collections and rules from child elements. On writing, the public
 * WriteXml picks an overload from the settings' Type. Each overload writes a root element with
 * optional sections, leaving out empty collections, filters with no conditions and null rules. The
 * reader therefore accepts sections in any order, or none at all.
 */
using System;
using System.Xml;





namespace JalneBex.ServiceModel.Internal
{
	using JalneBex.UnifiedConnectorModel.Internal;
	


    static class SyncSettingsSerializer
    {
		/// <summary>
		/// The element and attribute names below are used by both the reading and the writing code,
		/// so changing one changes the XML format in both directions.
		/// </summary>
		private const string provisionSyncSettingsTag = "provisionSyncSettings";
        private const string deprovisionSyncSettingsTag = "deprovisionSyncSettings";
        private const string updateSyncSettingsTag = "updateSyncSettings";
        private const string containersConditionTag = "containersCondition";
        private const string filterConditionTag = "filterCondition";
        private const string targetContainerTag = "targetContainer";
        private const string nameGenerationRulesTag = "nameGenerationRules";
        private const string attributeRulesTag = "attributeRules";
        private const string initialPasswordTag = "initialPassword";

        private const string accountControlOptionsTag = "accountControlOptions";
        private const string criteriaAttributeName = "criteria";
        private const string actionAttributeName = "action";
        private const string accountIsDisabledAttributeName = "accountIsDisabled";
        private const string cannotChangePasswordAttributeName = "cannotChangePassword";
        private const string changePasswordAtNextLogonAttributeName = "changePasswordAtNextLogon";
        private const string passwordNeverExpiresAttributeName = "passwordNeverExpires";



		/// <summary>
		/// Reads until the reader is exhausted and returns the settings built for the last
		/// recognised root element. It returns null when none of the three root names appears, and
		/// elements with other names are ignored.
		/// </summary>
		public static SyncSettingsBase ReadXml(XmlReader reader)
		{
			SyncSettingsBase syncSettingsBase = null;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case provisionSyncSettingsTag:
							// The method group ReadXml binds to the private overload whose second
							// parameter is ProvisionSyncSettings, so each case fills its own
							// concrete type.
							syncSettingsBase = XmlTools.ReadInOuterScope<ProvisionSyncSettings>(reader, new ProvisionSyncSettings(), ReadXml);
							break;
						case deprovisionSyncSettingsTag:
							syncSettingsBase = XmlTools.ReadInOuterScope<DeprovisionSyncSettings>(reader, new DeprovisionSyncSettings(), ReadXml);
							break;
						case updateSyncSettingsTag:
							syncSettingsBase = XmlTools.ReadInOuterScope<UpdateSyncSettings>(reader, new UpdateSyncSettings(), ReadXml);
							break;
					}
				}
			}
			return syncSettingsBase;
		}

		/// <summary>
		/// Walks every element after the current position and matches it by name. Each section adds
		/// to or sets members of the supplied object, so a section that appears twice adds its
		/// items twice.
		/// </summary>
		private static void ReadXml(XmlReader reader, ProvisionSyncSettings syncSettings)
		{
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
					switch (reader.Name)
					{
						// The root element is listed only so that it matches without effect,
						// because the provision root carries no attributes.
						case provisionSyncSettingsTag:
							break;
						case containersConditionTag:
							// A self-closing section has no children and no end tag. Calling Read
							// here would move onto the next section and treat it as a child.
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								// IsStartElement skips whitespace and returns false at the
								// section's end tag, which ends the loop. Each CreateFromReader
								// call must leave the reader past the child it consumed, or the
								// loop would not advance.
								while (reader.IsStartElement())
								{
									syncSettings.ProvisionFromContainers.Add(XmlTools.CreateFromReader<ContainerNode>(reader));
								}
							}
							break;
						
						case filterConditionTag:
							// The && chain stops early: an empty element, the end of input, or no
							// child start element all leave ProvisionCondition as it was.
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								// The existing Filter owned by the settings object is filled in
								// place rather than replaced.
								XmlTools.ReadInOuterScope<Filter>(reader, syncSettings.ProvisionCondition, (r, f) => f.ReadXml(r));
							}
							break;
						
						case targetContainerTag:
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								syncSettings.TargetContainer = XmlTools.CreateFromReader<ContainerRule>(reader);
							}
							break;
						
						case nameGenerationRulesTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while(reader.IsStartElement())
								{
									syncSettings.NameGenerationRules.Add(XmlTools.CreateFromReader<ValueGenerationRule>(reader));
								}
							}
							break;
						
						case attributeRulesTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while (reader.IsStartElement())
								{
									syncSettings.InitialPopulationRules.Add(XmlTools.CreateFromReader<AttributeGenerationRule>(reader));
								}
							}
							break;
						
						case initialPasswordTag:
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								syncSettings.InitialPasswordRule = XmlTools.CreateFromReader<ValueGenerationRule>(reader);
							}
							break;
						
						case accountControlOptionsTag:
							// MoveToAttribute returns false for a missing attribute, so that flag
							// keeps its current value. The reader stays on the attribute, and the
							// loop's next Read moves past the element.
							if (reader.MoveToAttribute(accountIsDisabledAttributeName))
							{
								// ReadContentAsBoolean accepts the xs:boolean forms "true",
								// "false", "1" and "0"; other text throws.
								syncSettings.AccountControl.AccountIsDisabled = reader.ReadContentAsBoolean();
							}
							if (reader.MoveToAttribute(cannotChangePasswordAttributeName))
							{
								syncSettings.AccountControl.CannotChangePassword = reader.ReadContentAsBoolean();
							}
							if (reader.MoveToAttribute(changePasswordAtNextLogonAttributeName))
							{
								syncSettings.AccountControl.ChangePasswordAtNextLogon = reader.ReadContentAsBoolean();
							}
							if (reader.MoveToAttribute(passwordNeverExpiresAttributeName))
							{
								syncSettings.AccountControl.PasswordNeverExpires = reader.ReadContentAsBoolean();
							}
							break;
					}
                }
            }
		}

		/// <summary>
		/// Same section handling as the provision overload, except that it fills the deprovision
		/// collections. It also reads criteria and action from the root element itself, and it has
		/// no initial password or account control sections.
		/// </summary>
		private static void ReadXml(
			XmlReader reader,
			DeprovisionSyncSettings syncSettings)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case deprovisionSyncSettingsTag:
							// Both attributes are optional; a missing one leaves the current
							// Criteria or Action unchanged.
							if (reader.MoveToAttribute(criteriaAttributeName))
							{
								// Enum.Parse here is case-sensitive and throws ArgumentException
								// for a name the enum does not define. It reads back the names
								// that Criteria.ToString writes.
								syncSettings.Criteria = (DeprovisionCriteria)Enum.Parse(typeof(DeprovisionCriteria), reader.ReadContentAsString());
							}
							if (reader.MoveToAttribute(actionAttributeName))
							{
								syncSettings.Action = (DeprovisionAction)Enum.Parse(typeof(DeprovisionAction), reader.ReadContentAsString());
							}
							break;
						case containersConditionTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while (reader.IsStartElement())
								{
									syncSettings.DeprovisionFromContainers.Add(XmlTools.CreateFromReader<ContainerNode>(reader));
								}
							}
							break;
						
						case filterConditionTag:
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								XmlTools.ReadInOuterScope<Filter>(reader, syncSettings.DeprovisionCondition, (r, f) => f.ReadXml(r));
							}
							break;
						
						case targetContainerTag:
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								syncSettings.TargetContainer = XmlTools.CreateFromReader<ContainerRule>(reader);
							}
							break;
						
						case nameGenerationRulesTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while(reader.IsStartElement())
								{
									syncSettings.NameGenerationRules.Add(XmlTools.CreateFromReader<ValueGenerationRule>(reader));
								}
							}
							break;
						
						case attributeRulesTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while (reader.IsStartElement())
								{
									syncSettings.DeprovisionRules.Add(XmlTools.CreateFromReader<AttributeGenerationRule>(reader));
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Same structure as the other overloads, but it fills UpdateFromContainers,
		/// UpdateCondition and UpdateRules. It has no root attributes, initial password or account
		/// control.
		/// </summary>
		private static void ReadXml(
			XmlReader reader,
			UpdateSyncSettings syncSettings)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case updateSyncSettingsTag:
							break;
						case containersConditionTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while (reader.IsStartElement())
								{
									syncSettings.UpdateFromContainers.Add(XmlTools.CreateFromReader<ContainerNode>(reader));
								}
							}
							break;
						
						case filterConditionTag:
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								XmlTools.ReadInOuterScope<Filter>(reader, syncSettings.UpdateCondition, (r, f) => f.ReadXml(r));
							}
							break;
						
						case targetContainerTag:
							if (!reader.IsEmptyElement && reader.Read() && reader.IsStartElement())
							{
								// The UpdateSyncSettings.TargetContainer setter throws
								// ArgumentException when the rule read does not report
								// IsConfigured, so a bad targetContainer section stops the whole
								// read.
								syncSettings.TargetContainer = XmlTools.CreateFromReader<ContainerRule>(reader);
							}
							break;
						
						case nameGenerationRulesTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while(reader.IsStartElement())
								{
									syncSettings.NameGenerationRules.Add(XmlTools.CreateFromReader<ValueGenerationRule>(reader));
								}
							}
							break;
						
						case attributeRulesTag:
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								while (reader.IsStartElement())
								{
									syncSettings.UpdateRules.Add(XmlTools.CreateFromReader<AttributeGenerationRule>(reader));
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// A null syncSettings throws NullReferenceException when Type is read. The chosen overload
		/// writes a complete root element, including its end tag.
		/// </summary>
		public static void WriteXml(XmlWriter writer, SyncSettingsBase syncSettings)
		{
			switch (syncSettings.Type)
			{
				case SyncSettingsType.Provision:
					// The as cast gives the call the concrete compile-time type, so it binds to
					// the private overload instead of this method. Type must agree with the
					// object's class, or the overload receives null.
					WriteXml(writer, syncSettings as ProvisionSyncSettings);
					break;
				case SyncSettingsType.Deprovision:
					WriteXml(writer, syncSettings as DeprovisionSyncSettings);
					break;
				case SyncSettingsType.Update:
					WriteXml(writer, syncSettings as UpdateSyncSettings);
					break;
				default:
					// Any Type value other than the three known ones throws, so nothing is written
					// for it.
					throw new InvalidOperationException("Unknown sync settings type");
			}
		}

		/// <summary>
		/// Writes the root and then the optional sections in a fixed order. The reader matches
		/// sections by name, so the order only keeps the output stable.
		/// </summary>
		private static void WriteXml(XmlWriter writer, ProvisionSyncSettings syncSettings)
        {
            writer.WriteStartElement(provisionSyncSettingsTag);


            if (syncSettings.ProvisionFromContainers.Count != 0)
            {
                writer.WriteStartElement(containersConditionTag);
                foreach (ContainerNode containerNode in syncSettings.ProvisionFromContainers)
                {
                    containerNode.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
             

            // The filter section is written when the condition has entries or either explicit
            // anchor list is non-empty. If it is omitted, the reader leaves the object's default
            // Filter untouched.
            if (syncSettings.ProvisionCondition.Count != 0 ||
                syncSettings.ProvisionCondition.ExplExcludeAnchors.Count != 0 ||
                syncSettings.ProvisionCondition.ExplIncludeAnchors.Count != 0)
            {
                writer.WriteStartElement(filterConditionTag);
                syncSettings.ProvisionCondition.WriteXml(writer);
                writer.WriteEndElement();
            }
             

            if (syncSettings.TargetContainer != null)
            {
                writer.WriteStartElement(targetContainerTag);
                syncSettings.TargetContainer.WriteXml(writer);
                writer.WriteEndElement();
            }
             

            if (syncSettings.NameGenerationRules.Count != 0)
            {
                writer.WriteStartElement(nameGenerationRulesTag);
                foreach (ValueGenerationRule valueGenerationRule in syncSettings.NameGenerationRules)
                {
                    valueGenerationRule.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
             

            if (syncSettings.InitialPopulationRules.Count != 0)
            {
                writer.WriteStartElement(attributeRulesTag);
                foreach (AttributeGenerationRule attributeGenerationRule in syncSettings.InitialPopulationRules)
                {
                    attributeGenerationRule.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
             

            if (syncSettings.InitialPasswordRule != null)
            {
                writer.WriteStartElement(initialPasswordTag);
                syncSettings.InitialPasswordRule.WriteXml(writer);
                writer.WriteEndElement();
            }


            // Account control is always written, with all four attributes. XmlConvert.ToString
            // produces lowercase "true" or "false", which ReadContentAsBoolean reads back.
            writer.WriteStartElement(accountControlOptionsTag);
            writer.WriteAttributeString(accountIsDisabledAttributeName, XmlConvert.ToString(syncSettings.AccountControl.AccountIsDisabled));
            writer.WriteAttributeString(cannotChangePasswordAttributeName, XmlConvert.ToString(syncSettings.AccountControl.CannotChangePassword));
            writer.WriteAttributeString(changePasswordAtNextLogonAttributeName, XmlConvert.ToString(syncSettings.AccountControl.ChangePasswordAtNextLogon));
            writer.WriteAttributeString(passwordNeverExpiresAttributeName, XmlConvert.ToString(syncSettings.AccountControl.PasswordNeverExpires));
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

		private static void WriteXml(XmlWriter writer, DeprovisionSyncSettings syncSettings)
		{
			writer.WriteStartElement(deprovisionSyncSettingsTag);


			// XmlWriter accepts attributes only before any child content of the element, so
			// criteria and action must be written ahead of every section. Enum ToString produces
			// the names that Enum.Parse expects on reading.
			writer.WriteAttributeString(criteriaAttributeName, syncSettings.Criteria.ToString());
			writer.WriteAttributeString(actionAttributeName, syncSettings.Action.ToString());

			if (syncSettings.DeprovisionFromContainers.Count != 0)
			{
				writer.WriteStartElement(containersConditionTag);
				foreach (ContainerNode containerNode in syncSettings.DeprovisionFromContainers)
				{
					containerNode.WriteXml(writer);
				}
				writer.WriteEndElement();
			}


			if (syncSettings.DeprovisionCondition.Count != 0 ||
				syncSettings.DeprovisionCondition.ExplExcludeAnchors.Count != 0 ||
				syncSettings.DeprovisionCondition.ExplIncludeAnchors.Count != 0)
			{
				writer.WriteStartElement(filterConditionTag);
				syncSettings.DeprovisionCondition.WriteXml(writer);
				writer.WriteEndElement();
			}


			if (syncSettings.TargetContainer != null)
			{
				writer.WriteStartElement(targetContainerTag);
				syncSettings.TargetContainer.WriteXml(writer);
				writer.WriteEndElement();
			}


			if (syncSettings.NameGenerationRules.Count != 0)
			{
				writer.WriteStartElement(nameGenerationRulesTag);
				foreach (ValueGenerationRule valueGenerationRule in syncSettings.NameGenerationRules)
				{
					valueGenerationRule.WriteXml(writer);
				}
				writer.WriteEndElement();
			}


			if (syncSettings.DeprovisionRules.Count != 0)
			{
				writer.WriteStartElement(attributeRulesTag);
				foreach (AttributeGenerationRule attributeGenerationRule in syncSettings.DeprovisionRules)
				{
					attributeGenerationRule.WriteXml(writer);
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		private static void WriteXml(XmlWriter writer, UpdateSyncSettings syncSettings)
		{
			// Update settings have no initial password or account control, so only the container,
			// filter, target, name and attribute sections can appear.
			writer.WriteStartElement(updateSyncSettingsTag);


			if (syncSettings.UpdateFromContainers.Count != 0)
			{
				writer.WriteStartElement(containersConditionTag);
				foreach (ContainerNode containerNode in syncSettings.UpdateFromContainers)
				{
					containerNode.WriteXml(writer);
				}
				writer.WriteEndElement();
			}


			if (syncSettings.UpdateCondition.Count != 0 ||
				syncSettings.UpdateCondition.ExplExcludeAnchors.Count != 0 ||
				syncSettings.UpdateCondition.ExplIncludeAnchors.Count != 0)
			{
				writer.WriteStartElement(filterConditionTag);
				syncSettings.UpdateCondition.WriteXml(writer);
				writer.WriteEndElement();
			}


			if (syncSettings.TargetContainer != null)
			{
				writer.WriteStartElement(targetContainerTag);
				syncSettings.TargetContainer.WriteXml(writer);
				writer.WriteEndElement();
			}


			if (syncSettings.NameGenerationRules.Count != 0)
			{
				writer.WriteStartElement(nameGenerationRulesTag);
				foreach (ValueGenerationRule valueGenerationRule in syncSettings.NameGenerationRules)
				{
					valueGenerationRule.WriteXml(writer);
				}
				writer.WriteEndElement();
			}


			if (syncSettings.UpdateRules.Count != 0)
			{
				writer.WriteStartElement(attributeRulesTag);
				foreach (AttributeGenerationRule attributeGenerationRule in syncSettings.UpdateRules)
				{
					attributeGenerationRule.WriteXml(writer);
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
    }
}
