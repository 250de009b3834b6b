/*
 * Swaps the base dialog's track bar for a list box. SetValues keeps the values array and shows one
 * formatted row per value, and Value maps the selected row back to its value, which
 * ParameterForm's closing code then sends. The protected base constructor lays out no controls, so
 * this form builds its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// The parameter dialog for a short list of values, chosen by their formatted text in a list
	/// box. Sending on OK is ParameterForm's.
	/// </summary>
	internal class ParameterListForm : ParameterForm
	{
		/// <summary>
		/// Hides the base field; row i of lstValues shows m_values[i].
		/// </summary>
		private int[] m_values;

		private Label lblCaption;
		private ListBox lstValues;
		private Button btnOk;
		private Button btnCancel;

		public ParameterListForm(Detector detector, DetectorParameterId parameterId)
			: base(detector, parameterId)
		{
			InitializeComponent();
			ApplyUiLanguage(parameterId);
		}

		protected override int Value
		{
			// SetValues must have run before OK, since the selected row indexes m_values.
			get { return m_values[lstValues.SelectedIndex]; }
		}

		/// <summary>
		/// Lists the values by their formatted text. A current value that is not listed selects
		/// the first one.
		/// </summary>
		public override void SetValues(int value, int[] values, IValueFormatter formatter)
		{
			m_values = values;
			lstValues.Items.Clear();
			foreach (int v in values)
			{
				lstValues.Items.Add(formatter.Format(v));
			}
			// With values {0, 1, 2}, a value of 2 selects the third row; a value of 7 gives
			// IndexOf -1, which Math.Max turns into row 0.
			lstValues.SelectedIndex = Math.Max(0, Array.IndexOf(values, value));
		}

		private void ApplyUiLanguage(DetectorParameterId parameterId)
		{
			Text = Resources.SetDetectorParameterTitle;
			lblCaption.Text = ParameterDescription.GetDescription(parameterId);
			btnOk.Text = Resources.Ok;
			btnCancel.Text = Resources.Cancel;
		}

		private void InitializeComponent()
		{
			this.lblCaption = new Label();
			this.lstValues = new ListBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.Location = new Point(12, 15);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new Size(55, 13);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.Text = "Parameter";
			// 
			// lstValues
			// 
			this.lstValues.FormattingEnabled = true;
			this.lstValues.IntegralHeight = false;
			this.lstValues.Location = new Point(12, 36);
			this.lstValues.Name = "lstValues";
			this.lstValues.Size = new Size(198, 121);
			this.lstValues.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(54, 170);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(135, 170);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// ParameterListForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(222, 205);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lstValues);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "ParameterListForm";
			this.Text = "Set detector parameter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
