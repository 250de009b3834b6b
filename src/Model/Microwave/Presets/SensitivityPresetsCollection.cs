/*
 * Loads every detector's presets from an XML file into a map keyed by model name. Load first
 * validates the whole document against a schema embedded in the assembly, gathers every schema
 * message, and throws them together as one error. It then builds a SensitivityPresets for each
 * element under MicrowaveDetectors. Any failure while building empties the map before rethrowing,
 * so a failed load leaves IsLoaded false.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace DetectorControlPanel.Model.Microwave.Presets
{
	internal class SensitivityPresetsCollection
	{
		private readonly Dictionary<string, SensitivityPresets> m_presets;
		private readonly StringCollection m_errors;

		public SensitivityPresetsCollection()
		{
			m_presets = new Dictionary<string, SensitivityPresets>();
			m_errors = new StringCollection();
		}

		/// <summary>
		/// An unknown model name throws KeyNotFoundException.
		/// </summary>
		public SensitivityPresets this[string detectorModel] => m_presets[detectorModel];

		public bool IsLoaded => (m_presets.Count > 0);

		public void Load(string fileName)
		{
			m_presets.Clear();
			m_errors.Clear();

			var doc = new XmlDocument();
			doc.Load(fileName);

			var schema = GetSchema();
			doc.Schemas.Add(schema);
			// Problems are reported through the callback instead of stopping at the first one, so
			// all messages are collected.
			doc.Validate(Validator);
			if (m_errors.Count > 0)
			{
				var sb = new StringBuilder();
				foreach (string e in m_errors)
				{
					sb.AppendLine(e);
				}
				throw new PresetValidationException(sb.ToString());
			}

			try
			{
				foreach (XmlNode child in doc.SelectSingleNode("MicrowaveDetectors").ChildNodes)
				{
					var detectorNode = child as XmlElement;
					if (detectorNode != null)
					{
						var presets = SensitivityPresets.FromXml(detectorNode);
						try
						{
							// A second element with the same model name makes Add throw, and this
							// is turned into a validation error that names the model.
							m_presets.Add(presets.DetectorModelName, presets);
						}
						catch (ArgumentException)
						{
							throw new PresetValidationException(string.Format(
								"Duplicated presets for detector '{0}'", presets.DetectorModelName));
						}
					}
				}
			}
			catch (Exception)
			{
				m_presets.Clear();
				throw;
			}
		}

		private void Validator(object sender, ValidationEventArgs e)
		{
			m_errors.Add(e.Message);
		}

		private XmlSchema GetSchema()
		{
			var asm = Assembly.GetExecutingAssembly();
			XmlSchema schema;
			// The resource name is built from this type's namespace, giving
			// "DetectorControlPanel.Model.Microwave.Presets.MicrowaveDetectors.xsd".
			string resource = string.Format("{0}.MicrowaveDetectors.xsd", GetType().Namespace);
			using (var stream = asm.GetManifestResourceStream(resource))
			{
				if (stream == null)
				{
					throw new PresetValidationException("Can't find schema");
				}

				schema = XmlSchema.Read(stream, null);
			}
			return schema;
		}
	}
}
