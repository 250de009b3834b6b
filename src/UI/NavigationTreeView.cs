using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Owner-drawn navigation tree of MainForm. Each row shows its view's image, the Title in bold
	/// and the Status and Status2 lines under it; Status is drawn in the alarm colour while the view
	/// reports a failure.
	/// </summary>
	internal class NavigationTreeView : TreeView
	{
		private const int Spacing = 4;

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			base.OnDrawNode(e);

			IDetectorView view = e.Node.Tag as IDetectorView;
			if (view == null)
			{
				e.DrawDefault = true;
				return;
			}

			// The whole row is painted, whatever width the node's own bounds have.
			Rectangle row = new Rectangle(0, e.Bounds.Top, ClientSize.Width, e.Bounds.Height);
			bool selected = e.Node.IsSelected;
			Color textColor = selected ? SystemColors.HighlightText : ForeColor;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, row);

			int x = row.Left + Spacing + e.Node.Level * Indent;
			// A view without an image (no key yet, or a mode without one) keeps the text column.
			if (view.ImageKey != null && ImageList.Images.ContainsKey(view.ImageKey))
			{
				Image image = ImageList.Images[view.ImageKey];
				e.Graphics.DrawImage(image, x, row.Top + (row.Height - image.Height) / 2, image.Width, image.Height);
			}

			x += ImageList.ImageSize.Width + Spacing;

			int lineHeight = Font.Height;
			int y = row.Top + (row.Height - 3 * lineHeight) / 2;
			using (Font boldFont = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, view.Title, boldFont, new Point(x, y), textColor);
			}

			Color statusColor = view.Failure ? UiUtilities.AlarmTextColor : textColor;
			TextRenderer.DrawText(e.Graphics, view.Status, Font, new Point(x, y + lineHeight), statusColor);
			TextRenderer.DrawText(e.Graphics, view.Status2, Font, new Point(x, y + 2 * lineHeight), textColor);
		}
	}
}
