/*
 * Derives the input count and the display name from the triboelectric model code. Code 1 gives two
 * inputs and code 2 gives four. Both are named from a culture-dependent prefix and the input
 * count. Any other code gives zero inputs and an "Unknown" name with the code.
 */
using System.Globalization;
using DetectorControlPanel.Globalization;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal sealed class TriboelectricDetectorModelInfo : DetectorModelInfo
	{
		private readonly int m_modelCode;

		public TriboelectricDetectorModelInfo(int modelCode)
			: base(OperatingTypeId.Triboelectric)
		{
			m_modelCode = modelCode;
			switch (modelCode)
			{
			case 1:
				NumberOfInputs = 2;
				break;
			case 2:
				NumberOfInputs = 4;
				break;
			default:
				NumberOfInputs = 0;
				break;
			}
		}

		public override string ModelName
		{
			get
			{
				return GetTriboelectricModel(m_modelCode);
			}
		}

		public int NumberOfInputs { get; }

		private string GetTriboelectricModel(int modelCode)
		{
			if (modelCode == 1 || modelCode == 2)
			{
				return GetModelName();
			}
			return string.Format("Unknown {0}", modelCode);
		}

		private string GetModelName()
		{
			string text = (CultureManager.IsCyrillicCultureSelectedAndLoaded() ? "Габарит" : "Gabarit");
			// The count is formatted with the invariant culture. For example, code 2 outside
			// Cyrillic cultures gives "Gabarit-4".
			return string.Format("{0}-{1}", text, NumberOfInputs.ToString(CultureInfo.InvariantCulture));
		}
	}
}
