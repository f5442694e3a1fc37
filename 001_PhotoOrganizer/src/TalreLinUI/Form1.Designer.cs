using System.Runtime.CompilerServices;
using System.Windows.Forms;
using IlSXhOvnfwqQDbw2sRav;

namespace TalreLinUI
{
	public class Form1 : cPNagFrom
	{
		private System.ComponentModel.IContainer components;

		public Form1()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)cMultiResButton1).BeginInit();
			((System.ComponentModel.ISupportInitialize)btnCloseFullScreen).BeginInit();
			panelTopBorder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			base.SuspendLayout();
			label23.Location = new System.Drawing.Point(0, 298);
			label23.Size = new System.Drawing.Size(912, 2);
			cMultiResButton1.Location = new System.Drawing.Point(1349, 10);
			lblLeftBorder.Size = new System.Drawing.Size(2, 497);
			lblRightBorder.Location = new System.Drawing.Point(1388, 0);
			lblRightBorder.Size = new System.Drawing.Size(2, 497);
			btnCloseFullScreen.Location = new System.Drawing.Point(1367, 10);
			panelTopBorder.Size = new System.Drawing.Size(1386, 30);
			lblTopOuterBorder.Size = new System.Drawing.Size(1390, 1);
			lblLeftOuterBorder.Size = new System.Drawing.Size(1, 494);
			Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1489117012 ^ 1490296740);
			((System.ComponentModel.ISupportInitialize)cMultiResButton1).EndInit();
			((System.ComponentModel.ISupportInitialize)btnCloseFullScreen).EndInit();
			panelTopBorder.ResumeLayout(performLayout: false);
			panelTopBorder.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(performLayout: false);
		}
	}
}
