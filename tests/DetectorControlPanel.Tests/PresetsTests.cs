using System;
using System.IO;
using System.Linq;
using System.Xml;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Model.Triboelectric.Presets;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class PresetsTests
	{
		/// <summary>
		/// Loads a copy of the shipped presets file, changed by edit, from a temporary file.
		/// </summary>
		private static void LoadEdited(string fileName, Action<XmlDocument> edit, Action<string> load)
		{
			var doc = new XmlDocument();
			doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Presets", fileName));
			edit(doc);
			string path = Path.GetTempFileName();
			try
			{
				doc.Save(path);
				load(path);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ShippedFiles_LoadEveryModelAndFenceType()
		{
			var microwave = TestSupport.MicrowavePresets();
			var fences = TestSupport.FencePresets();

			foreach (var model in new[] { "Type1", "Type10", "Type24" })
			{
				var presets = microwave[model];
				Assert.NotNull(presets.Thresholds.GetThresholds(presets.ZoneSensitivities.GetZoneSensitivity(30)));
			}
			Assert.Equal(new[] { 1, 2, 3, 4 }, fences.Identifiers.OrderBy(id => id));
		}

		/// <summary>
		/// The second model breaks a rule, so the first, already read, is dropped too.
		/// </summary>
		[Theory]
		[InlineData("Zones/Zone[@length='30']", "sensitivity", "20")]
		[InlineData("SensitivityThresholds/Thresholds[@sensitivity='65']", "PL", "41")]
		[InlineData("SensitivityThresholds/Thresholds[@sensitivity='65']", null, null)]
		public void MicrowaveFileBreakingARule_IsRefusedAndLeavesNothingLoaded(string xpath, string attribute, string value)
		{
			var presets = new SensitivityPresetsCollection();

			LoadEdited("MicrowaveDetectors.xml", doc =>
			{
				var node = (XmlElement)doc.SelectSingleNode("MicrowaveDetectors/*[@type='Type10']/" + xpath);
				if (attribute == null)
				{
					node.ParentNode.RemoveChild(node);
				}
				else
				{
					node.SetAttribute(attribute, value);
				}
			}, path => Assert.Contains("[Type10]", Assert.Throws<PresetValidationException>(() => presets.Load(path)).Message));

			Assert.False(presets.IsLoaded);
		}

		[Fact]
		public void FenceFileWithADuplicatedId_IsRefusedAndLeavesNothingLoaded()
		{
			var presets = new FenceTypePresets();

			LoadEdited("FenceTypes.xml",
				doc => ((XmlElement)doc.SelectSingleNode("FenceTypes/*[@Name='Concertina']")).SetAttribute("Id", "1"),
				path => Assert.Contains("Concertina", Assert.Throws<PresetValidationException>(() => presets.Load(path)).Message));

			Assert.Empty(presets.Identifiers);
		}
	}
}
