/*
 * Loads fence-type presets from an XML file, validates the file against a schema embedded in the
 * assembly, and keys the presets by fence-type id. Every schema message is collected through the
 * Validator callback and thrown together as one PresetValidationException. The dictionary is then
 * built, and cleared again if any element fails, so a failed load leaves no presets. Callers look
 * up a preset by exact id or by the nearest id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using DetectorControlPanel.Properties;
namespace DetectorControlPanel.Model.Triboelectric.Presets
{
	internal class FenceTypePresets
	{
		private readonly StringCollection m_errors;

		private readonly Dictionary<int, FenceType> m_presets;

		public FenceTypePresets()
		{
			m_errors = new StringCollection();
			m_presets = new Dictionary<int, FenceType>();
		}

		public IReadOnlyCollection<int> Identifiers
		{
			get
			{
				return m_presets.Keys;
			}
		}

		public bool TryGetFenceType(int typeId, out FenceType fenceType)
		{
			return m_presets.TryGetValue(typeId, out fenceType);
		}

		public FenceType GetNearestFenceType(int rawFenceTypeId)
		{
			// Picks the key with the smallest absolute difference, keeping the first one found on
			// ties. For example, with keys 10 and 20, raw id 14 gives 10 and raw id 16 gives 20.
			// With no presets, nearestId stays 0 and the lookup below throws KeyNotFoundException.
			int nearestId = 0;
			int minDiff = int.MaxValue;
			foreach (int fenceTypeId in m_presets.Keys)
			{
				int diff = Math.Abs(fenceTypeId - rawFenceTypeId);
				if (diff < minDiff)
				{
					minDiff = diff;
					nearestId = fenceTypeId;
				}
			}
			return m_presets[nearestId];
		}

		public void Load(string fileName)
		{
			// Clearing first means that a failure at any later step, including doc.Load, leaves
			// the set empty rather than holding the old presets.
			m_presets.Clear();
			m_errors.Clear();
			XmlDocument doc = new XmlDocument();
			// No external resources such as DTDs or entities are fetched while the file is loaded.
			doc.XmlResolver = null;
			doc.Load(fileName);
			XmlSchema schema = GetSchema();
			doc.Schemas.Add(schema);
			// With a handler, Validate reports problems to Validator instead of throwing.
			// Validator records warnings as well as errors, so either one fails the load.
			doc.Validate(Validator);
			if (m_errors.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				foreach (string error in m_errors)
				{
					sb.AppendLine(error);
				}
				throw new PresetValidationException(sb.ToString());
			}
			try
			{
				// The root element must be FenceTypes. Comments and whitespace nodes under it are
				// skipped by the element test.
				XmlNode root = doc.SelectSingleNode("FenceTypes");
				foreach (XmlNode child in root.ChildNodes)
				{
					if (!(child is XmlElement node))
					{
						continue;
					}
					FenceType fenceType = FenceType.FromXml(node);
					try
					{
						m_presets.Add(fenceType.FenceTypeId, fenceType);
					}
					catch (ArgumentException)
					{
						// Dictionary.Add throws ArgumentException on a repeated id; the exception
						// is turned into an error that names the fence type.
						throw new PresetValidationException($"Duplicated presets for fence type '{fenceType.Name}'");
					}
				}
			}
			catch (Exception)
			{
				// Drops the partly built set, then rethrows the original exception with its stack
				// trace.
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
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The resource name is built from this class's namespace, so moving the class to
			// another namespace changes the name that is looked up.
			string resourceName = $"{GetType().Namespace}.FenceTypes.xsd";
			XmlSchema schema;
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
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
