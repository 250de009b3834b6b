using System;
using System.Windows.Forms;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Base of every detector view. Derived views subscribe in OnInitializeModel, unsubscribe in
	/// OnUninitializeModel and refresh their controls in OnUpdateViewOnTimer.
	/// </summary>
	internal class DetectorViewCtrl : UserControl, IDetectorView
	{
		private string m_status;
		private string m_status2;
		private bool m_failure;
		private string m_imageKey;
		private bool m_isModelInitialized;

		public event EventHandler StatusChanged;

		public string Title { get; set; }

		public string Status
		{
			get { return m_status; }
			set
			{
				m_status = value;
				StatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public string Status2
		{
			get { return m_status2; }
			set
			{
				m_status2 = value;
				StatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool Failure
		{
			get { return m_failure; }
			set
			{
				m_failure = value;
				StatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public virtual string ImageKey
		{
			get { return m_imageKey; }
			set
			{
				m_imageKey = value;
				StatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void InitializeModel()
		{
			OnInitializeModel();
			m_isModelInitialized = true;
		}

		public void UninitializeModel()
		{
			m_isModelInitialized = false;
			OnUninitializeModel();
		}

		public void Activate()
		{
			OnActivate();
		}

		public void Deactivate()
		{
			OnDeactivate();
		}

		/// <summary>
		/// Ticks reach OnUpdateViewOnTimer only between InitializeModel and UninitializeModel,
		/// whether or not the view is active.
		/// </summary>
		public void OnTimer()
		{
			if (m_isModelInitialized)
			{
				OnUpdateViewOnTimer();
			}
		}

		protected virtual void OnInitializeModel()
		{
		}

		protected virtual void OnUninitializeModel()
		{
		}

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		protected virtual void OnUpdateViewOnTimer()
		{
		}
	}
}
