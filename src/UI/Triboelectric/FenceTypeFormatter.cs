/*
 * Formats an integer fence-type value as display text by passing it, with the fence-type presets
 * stored at construction, to a shared naming helper.
 */
using DetectorControlPanel.Model.Triboelectric.Presets;

namespace DetectorControlPanel.UI.Triboelectric
{
    class FenceTypeFormatter : IValueFormatter
    {
        readonly FenceTypePresets m_presets;

        public FenceTypeFormatter(FenceTypePresets presets)
        {
            m_presets = presets;
        }

        public string Format(int v)
        {
            return UiUtilities.GetFenceTypeName(v, m_presets);
        }
    }
}
