/*
 * Hosts detector views on tab pages, one view per page, and is itself a view, so a parent can
 * drive it like a single view. Only the view on the selected tab is activated, and the timer
 * reaches it only while this control is active; changing tabs deactivates the previous view first.
 * Model initialization goes to every added view, hidden or shown. Views can be hidden and shown
 * again by moving their pages to and from a side list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DetectorControlPanel.Model;

using IDetectorView = DetectorControlPanel.Model.IDetectorView;

namespace DetectorControlPanel.UI
{
	class TabViewCtrl : TabControl, IDetectorView
	{
		/// <summary>
		/// The view stored in the Tag of the last selected page.
		/// </summary>
		private IDetectorView m_activeView;
		private readonly List<IDetectorView> m_views;
		private bool m_isActivated;
		private string m_status;
		private string m_status2;
		private bool m_failure;
		private string m_imageKey;
		public event EventHandler StatusChanged;
		/// <summary>
		/// Pages taken out by ShowView(view, false), kept so they can be added back.
		/// </summary>
		private List<TabPage> m_hiddenTabPages;

		public TabViewCtrl()
		{
			m_activeView = null;
			m_views = new List<IDetectorView>();
			m_isActivated = false;
			m_hiddenTabPages = new List<TabPage>();
		}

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
				// Unlike the other status properties, Failure raises StatusChanged only when its
				// value actually changes.
				if (m_failure != value)
				{
					m_failure = value;
					StatusChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public string ImageKey
		{
			get { return m_imageKey; }

			set
			{
				m_imageKey = value;
				StatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IReadOnlyCollection<IDetectorView> Views
		{
			get { return m_views.AsReadOnly(); }
		}

		public void AddView(DetectorViewCtrl view)
		{
			TabPage page = new TabPage(view.Title);
			page.SuspendLayout();

			page.Controls.Add(view);
			view.Dock = DockStyle.Fill;
			view.Padding = new Padding(3);

			// OnTabPageSelected finds the view through this Tag.
			page.Tag = view;
			page.UseVisualStyleBackColor = true;
			page.ResumeLayout();

			TabPages.Add(page);

			m_views.Add(view);
		}

		public void ShowView(IDetectorView view, bool show)
		{
			if (show)
			{
				// A page matches when its only control is the view. Returning right after Remove
				// keeps the loop from going on over a changed list. A reshown page is added at the
				// end, not at its old position.
				foreach (TabPage page in m_hiddenTabPages)
				{
					if ((page.Controls.Count == 1) && (page.Controls[0] == view))
					{
						// insert tab
						TabPages.Add(page);
						m_hiddenTabPages.Remove(page);

						// done
						return;
					}
				}
			}
			else
			{
				foreach (TabPage page in TabPages)
				{
					if ((page.Controls.Count == 1) && (page.Controls[0] == view))
					{
						// remove the tab
						TabPages.Remove(page);
						m_hiddenTabPages.Add(page);

						// done
						return;
					}
				}
			}
		}

		public virtual void InitializeModel()
		{
			foreach (IDetectorView view in m_views)
				view.InitializeModel();
		}

		public virtual void UninitializeModel()
		{
			foreach (IDetectorView view in m_views)
				view.UninitializeModel();
		}

		public void Activate()
		{
			m_isActivated = true;
			// On first activation no view is active yet, so the view of the selected tab is
			// activated.
			if (m_activeView == null)
			{
				OnTabPageSelected(SelectedTab);
			}
			else
			{
				m_activeView.Activate();
			}
		}

		public void Deactivate()
		{
			m_isActivated = false;
			m_activeView?.Deactivate();
		}

		public void OnTimer()
		{
			if (!m_isActivated)
				return;

			// Ticks are dropped while this control is deactivated.
			m_activeView?.OnTimer();
		}

		protected override void OnSelected(TabControlEventArgs e)
		{
			base.OnSelected(e);
			OnTabPageSelected(e.TabPage);
		}

		private void OnTabPageSelected(TabPage page)
		{
			// The old view is deactivated even when no new page is given.
			m_activeView?.Deactivate();

			if (page == null)
				return;

			m_activeView = page.Tag as IDetectorView;
			m_activeView?.Activate();
		}
	}
}
