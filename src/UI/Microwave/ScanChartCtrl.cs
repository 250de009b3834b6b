namespace DetectorControlPanel.UI.Microwave
{
    using DetectorControlPanel.Model.Microwave;

    /// <summary>
    /// Show the microwave scan data in a bar chart
    /// </summary>
    internal class ScanChartCtrl : SpectrumChartBaseCtrl
    {
        /// <summary>
        /// The detector.
        /// </summary>
        private MicrowaveDetector m_detector = null;

        /// <summary>
        /// Determines whether the specified level is valid.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>
        ///   <c>true</c> if the specified level is valid; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsValidLevel(ushort level)
        {
            // Invalid levels are static value of 65535
            return level < ushort.MaxValue && 0 < level;
        }

        /// <summary>
        /// Gets the name of the label text X.
        /// Implemented by the derived type to parse the id value and return the text for the X label.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Label as string</returns>
        protected override string GetLabelTextX(int id)
        {
            // X-axis labels use the same UnitId description as the Unit ID row of the info
            // control.
            return UnitId.GetDescription(id);
        }

        /// <summary>
        /// Determines whether the label specified by id is selected.
        /// Implemented by the derived type to parse the id value and return if the value is the same as the selected task.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>true if selected, else false.</returns>
        protected override bool IsLabelSelectedX(int id)
        {
            // Before InitializeModel or after UninitializeModel, no bar is highlighted.
            if (m_detector == null)
            {
                return false;
            }

            // The unit id is read on every call, so the highlight follows the current unit without
            // any change subscription.
            return id == m_detector.Parameters.UnitId.Value;
        }

        /// <summary>
        /// Initializes the model.
        /// </summary>
        /// <param name="detector">The detector.</param>
        public void InitializeModel(MicrowaveDetector detector)
        {
            // Only the reference is kept. No events are subscribed, so there is nothing to undo
            // except clearing it.
            m_detector = detector;
        }

        /// <summary>
        /// Uninitializes the model.
        /// </summary>
        public void UninitializeModel()
        {
            m_detector = null;
        }
    }
}
