using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void MainForm_IsCreatedWithItsResourcesAndTreeImages()
		{
			using (var form = new MainForm2())
			{
				var tree = (TreeView)form.Controls.Find("navigationTreeView1", true)[0];

				Assert.NotNull(form.Icon);
				Assert.Equal(new Size(32, 32), tree.ImageList.ImageSize);
				Assert.Equal(7, tree.ImageList.Images.Count);
			}
		}
	}
}
