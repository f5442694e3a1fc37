/*
 * A borderless, rounded popup menu of actions on the photos selected in the result grid, which
 * takes mouse capture once shown so that the next click anywhere reaches it. CaptureWatcher sees
 * the form's capture-change and mouse-up messages and calls HandleCaptureChangedOnce, which
 * screens out re-entry and disposal before HandleCaptureChanged decides what to do. A pointer
 * outside the form closes the menu; a pointer inside retakes capture and runs the handler of the
 * button under the cursor. Each handler runs a ResultViewActions handler and closes the menu.
 */
using System;

using System.Windows.Forms;
using System.Linq;



using Manina.Windows.Forms;

using System.Windows;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using photo.ClassDictionary;


namespace PhotoOrganizer.Forms
{
	public class frmOptionsMenu : Form
	{
		public delegate void CaptureChanged();

		
		public CaptureChanged OnCaptureChanged;

		/// <summary>
		/// Listens on the form's own handle: it raises OnChanged first and then passes every
		/// message on, so the form still processes each one normally.
		/// </summary>
		private class CaptureWatcher : NativeWindow
		{
			public frmOptionsMenu.CaptureChanged OnChanged;

			protected override void WndProc(ref Message b)
			{
				int msg = b.Msg;
				// 533 is WM_CAPTURECHANGED; the form loses mouse capture when the user clicks, so
				// this is where clicks inside and outside the menu are detected. Under Mono a mouse-up
				// (514, 517) comes here after the form has released the capture, which Mono does not
				// always report; on Windows it comes before.
				if (msg == 533 || msg == 514 || msg == 517)
				{
					this.OnChanged();
				}
				base.WndProc(ref b);
			}
			public CaptureWatcher()
			{
			}

		}
		private CaptureWatcher captureWatcher;
		[DllImport("Gdi32.dll")]
		private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

		private ImageListViewItem selectedItem;
		private IContainer components;
		private System.Windows.Forms.cMultiResButton btnFitImage;
		private Label lblTitle;
		private Panel pnlOptionTitle;
		private Panel pnlOption;
		private System.Windows.Forms.cMultiResButton btnOpenFolder;
		private System.Windows.Forms.cMultiResButton btnOpenWith;
		private System.Windows.Forms.cMultiResButton btnProperties;
		private Label lblOption;
		public frmOptionsMenu(ImageListViewItem item)
		{
			this.InitializeComponent();
			this.selectedItem = item;
			this.captureWatcher = new CaptureWatcher();
			// Reading Handle creates the window handle if needed, so this must follow
			// InitializeComponent.
			this.captureWatcher.AssignHandle(base.Handle);
			this.captureWatcher.OnChanged += new CaptureChanged(this.HandleCaptureChangedOnce);
			this.FormBorderStyle = FormBorderStyle.None;
			// The region uses the form size at this point; resizing later does not update the
			// rounded corners.
			// Without GDI (not on Windows) the window keeps its square corners.
			try { base.Region = Region.FromHrgn(frmOptionsMenu.CreateRoundRectRgn(0, 0, base.Width, base.Height, 12, 6)); }
			catch (DllNotFoundException) { }
			this.btnFitImage.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
			this.btnOpenFolder.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
			this.btnOpenWith.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
			this.btnProperties.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI13);
		}

		private void HandleCaptureChanged()
		{
			
			
			
			// While capture is still held, nothing happens; on Windows the mouse-up arrives before
			// the capture is released, so the later capture change does the work.
			if (!base.Capture)
			{
				
				
				// Cursor.Position is in screen coordinates, so the form's display rectangle is
				// mapped to the screen before the test.
				if (!base.RectangleToScreen(base.DisplayRectangle).Contains(Cursor.Position))
				{
					
					
					
					Action action = this.CloseMenu;
					
					AppForms.oOptions.UIThread(action);
				}
				else
				{
					// Capture is retaken before the action runs so that a click that leaves the
					// menu open is still routed here. The button rectangles are relative to
					// pnlOption, which sits at client y 39 with buttons at 0, 38, 76 and 114.
					// Example: a cursor at client y 60 is at panel y 21, which falls inside
					// btnFitImage.
					base.Capture = true;
					
					if (this.pnlOption.RectangleToScreen(new System.Drawing.Rectangle(this.btnFitImage.Location, this.btnFitImage.Size)).Contains(Cursor.Position))
					{
						
						
						
						// Each handler checks its button's Enabled itself, so a click on a
						// disabled button leaves the menu open.
						this.btnFitImage_Click(null, null);
					}
					
					else if (this.pnlOption.RectangleToScreen(new System.Drawing.Rectangle(this.btnOpenWith.Location, this.btnOpenWith.Size)).Contains(Cursor.Position))
					{
						
						
						
						this.btnOpenWith_Click(null, null);
					}
					
					else if (this.pnlOption.RectangleToScreen(new System.Drawing.Rectangle(this.btnProperties.Location, this.btnProperties.Size)).Contains(Cursor.Position))
					{
						
						
						
						this.btnProperties_Click(null, null);
					}
					
					else if (this.pnlOption.RectangleToScreen(new System.Drawing.Rectangle(this.btnOpenFolder.Location, this.btnOpenFolder.Size)).Contains(Cursor.Position))
					{
						
						
						
						this.btnOpenFolder_Click(null, null);
					}
				}
			}
		}

		/// <summary>
		/// A click is handled once: the capture changes that its own action brings (a message box,
		/// Close and Dispose release the capture) are no new click, nor is any change once the
		/// menu is closing or disposed.
		/// </summary>
		private void HandleCaptureChangedOnce()
		{
			if (this.bInCaptureChanged || base.Disposing || base.IsDisposed)
			{
				return;
			}
			this.bInCaptureChanged = true;
			try { this.HandleCaptureChanged(); }
			finally { this.bInCaptureChanged = false; }
		}

		private bool bInCaptureChanged;

		private void btnFitImage_Click(object b, EventArgs e)
		{
			if (this.btnFitImage.Enabled)
			{
				PhotoOrganizer.ResultViewActions.mnuShow_Click(null, null);
				this.Close();
			}
		}

		private void btnOpenFolder_Click(object b, EventArgs e)
		{
			this.Close();
			PhotoOrganizer.ResultViewActions.mnuOpen_Click(null, null);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Taking capture once shown routes the next mouse click to this form wherever it
			// lands. It is taken once the click that opened the menu is done: under Mono the photo
			// grid releases the pointer grab at the end of that click, whoever holds it.
			base.BeginInvoke((Action)(() => base.Capture = true));
		}

		private void btnOpenWith_Click(object b, EventArgs e)
		{
			if (this.btnOpenWith.Enabled)
			{
				PhotoOrganizer.ResultViewActions.mnuShow_Click(null, null);
				this.Close();
			}
		}
		
		private void btnProperties_Click(object b, EventArgs e)
		{
			if (this.btnProperties.Enabled)
			{
				PhotoOrganizer.ResultViewActions.mnuProperties_Click(null, null);
				this.Close();
			}
		}
		
		private void frmOptionsMenu_Shown(object b, EventArgs e)
		{
			// Brings the borderless window to the front when it first appears.
			base.Activate();
		}
		
		private void frmOptionsMenu_Load(object b, EventArgs e)
		{
			// With more than one photo selected, only Open containing folder stays enabled. Count
			// enumerates the selection to get this number.
			if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count<ImageListViewItem>() > 1)
			{
				this.btnFitImage.Enabled = false;
				this.btnProperties.Enabled = false;
				this.btnOpenWith.Enabled = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The designer layout puts a 41-pixel title panel docked at the top over an option panel
		/// at y 39. That panel holds four 38-pixel buttons docked to the top, in a 184 by 193
		/// client area.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmOptionsMenu));
			this.pnlOptionTitle = new System.Windows.Forms.Panel();
			this.lblOption = new System.Windows.Forms.Label();
			this.pnlOption = new System.Windows.Forms.Panel();
			this.btnProperties = new System.Windows.Forms.cMultiResButton();
			this.btnOpenFolder = new System.Windows.Forms.cMultiResButton();
			this.btnOpenWith = new System.Windows.Forms.cMultiResButton();
			this.btnFitImage = new System.Windows.Forms.cMultiResButton();
			this.pnlOptionTitle.SuspendLayout();
			this.pnlOption.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this.btnProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOpenFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOpenWith)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFitImage)).BeginInit();
			base.SuspendLayout();
			
			
			
			this.pnlOptionTitle.Controls.Add(this.lblOption);
			this.pnlOptionTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlOptionTitle.Location = new System.Drawing.Point(0, 0);
			this.pnlOptionTitle.Name = "pnlOptionTitle";
			this.pnlOptionTitle.Size = new System.Drawing.Size(184, 41);
			this.pnlOptionTitle.TabIndex = 2;
			
			
			
			
			this.lblOption.BackColor = System.Drawing.Color.White;
			this.lblOption.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblOption.ForeColor = System.Drawing.Color.FromArgb(162, 160, 161);
			this.lblOption.Location = new System.Drawing.Point(0, 0);
			this.lblOption.Name = "lblOption";
			this.lblOption.Size = new System.Drawing.Size(184, 38);
			this.lblOption.TabIndex = 0;
			this.lblOption.Text = "Options";
			this.lblOption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			
			
			this.pnlOption.AutoSize = true;
			this.pnlOption.Controls.Add(this.btnProperties);
			this.pnlOption.Controls.Add(this.btnOpenFolder);
			this.pnlOption.Controls.Add(this.btnOpenWith);
			this.pnlOption.Controls.Add(this.btnFitImage);
			this.pnlOption.Location = new System.Drawing.Point(0, 39);
			this.pnlOption.Name = "pnlOption";
			this.pnlOption.Size = new System.Drawing.Size(184, 152);
			this.pnlOption.TabIndex = 3;
			
			
			
			this.btnProperties.BackColor = System.Drawing.Color.White;
			this.btnProperties.DecreaseFontSizeAccordingToContent = true;
			this.btnProperties.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnProperties.DisabledFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnProperties.DisabledForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.btnProperties.DisabledIcon = global::TalreLinUI.Properties.Resources.properties_disabled;
			this.btnProperties.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnProperties.DownFont = null;
			this.btnProperties.DownForeColor = System.Drawing.Color.Empty;
			this.btnProperties.DownIcon = null;
			this.btnProperties.HoverFont = null;
			this.btnProperties.HoverForeColor = System.Drawing.Color.Empty;
			this.btnProperties.HoverIcon = null;
			this.btnProperties.IconLeft = 12F;
			this.btnProperties.IconTop = 0F;
			this.btnProperties.ImageContainsDisableImage = false;
			this.btnProperties.LeftImage = null;
			this.btnProperties.Location = new System.Drawing.Point(0, 114);
			this.btnProperties.MiddleImage = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeState2Icon.MiddleImage")));
			this.btnProperties.MinimumFontSize = 7F;
			this.btnProperties.Name = "btnThreeState2Icon";
			this.btnProperties.NormalFont = null;
			this.btnProperties.NormalForeColor = System.Drawing.Color.Empty;
			this.btnProperties.NormalIcon = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeState2Icon.NormalIcon")));
			this.btnProperties.RightImage = null;
			this.btnProperties.Size = new System.Drawing.Size(184, 38);
			this.btnProperties.TabIndex = 4;
			this.btnProperties.TabStop = false;
			this.btnProperties.Text = "Properties";
			this.btnProperties.TextLeft = 40F;
			this.btnProperties.TextTop = 0F;
			this.btnProperties.ThreePartImage = true;
			this.btnProperties.UseIconLeft = true;
			this.btnProperties.UseIconTop = false;
			this.btnProperties.UseTextLeft = true;
			this.btnProperties.UseTextTop = false;
			this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
			
			
			
			this.btnOpenFolder.BackColor = System.Drawing.Color.White;
			this.btnOpenFolder.DecreaseFontSizeAccordingToContent = true;
			this.btnOpenFolder.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOpenFolder.DisabledFont = null;
			this.btnOpenFolder.DisabledForeColor = System.Drawing.Color.Empty;
			this.btnOpenFolder.DisabledIcon = null;
			this.btnOpenFolder.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnOpenFolder.DownFont = null;
			this.btnOpenFolder.DownForeColor = System.Drawing.Color.Empty;
			this.btnOpenFolder.DownIcon = null;
			this.btnOpenFolder.HoverFont = null;
			this.btnOpenFolder.HoverForeColor = System.Drawing.Color.Empty;
			this.btnOpenFolder.HoverIcon = null;
			this.btnOpenFolder.IconLeft = 12F;
			this.btnOpenFolder.IconTop = 0F;
			this.btnOpenFolder.ImageContainsDisableImage = false;
			this.btnOpenFolder.LeftImage = null;
			this.btnOpenFolder.Location = new System.Drawing.Point(0, 76);
			this.btnOpenFolder.MiddleImage = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeState1Icon.MiddleImage")));
			this.btnOpenFolder.MinimumFontSize = 7F;
			this.btnOpenFolder.Name = "btnThreeState1Icon";
			this.btnOpenFolder.NormalFont = null;
			this.btnOpenFolder.NormalForeColor = System.Drawing.Color.Empty;
			this.btnOpenFolder.NormalIcon = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeState1Icon.NormalIcon")));
			this.btnOpenFolder.RightImage = null;
			this.btnOpenFolder.Size = new System.Drawing.Size(184, 38);
			this.btnOpenFolder.TabIndex = 3;
			this.btnOpenFolder.TabStop = false;
			this.btnOpenFolder.Text = "Open containing folder";
			this.btnOpenFolder.TextLeft = 40F;
			this.btnOpenFolder.TextTop = 0F;
			this.btnOpenFolder.ThreePartImage = true;
			this.btnOpenFolder.UseIconLeft = true;
			this.btnOpenFolder.UseIconTop = false;
			this.btnOpenFolder.UseTextLeft = true;
			this.btnOpenFolder.UseTextTop = false;
			this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
			
			
			
			this.btnOpenWith.BackColor = System.Drawing.Color.White;
			this.btnOpenWith.DecreaseFontSizeAccordingToContent = true;
			this.btnOpenWith.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOpenWith.DisabledFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOpenWith.DisabledForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.btnOpenWith.DisabledIcon = global::TalreLinUI.Properties.Resources.open_disabled;
			this.btnOpenWith.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnOpenWith.DownFont = null;
			this.btnOpenWith.DownForeColor = System.Drawing.Color.Empty;
			this.btnOpenWith.DownIcon = null;
			this.btnOpenWith.HoverFont = null;
			this.btnOpenWith.HoverForeColor = System.Drawing.Color.Empty;
			this.btnOpenWith.HoverIcon = null;
			this.btnOpenWith.IconLeft = 12F;
			this.btnOpenWith.IconTop = 0F;
			this.btnOpenWith.ImageContainsDisableImage = false;
			this.btnOpenWith.LeftImage = null;
			this.btnOpenWith.Location = new System.Drawing.Point(0, 38);
			this.btnOpenWith.MiddleImage = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeState3Icon.MiddleImage")));
			this.btnOpenWith.MinimumFontSize = 7F;
			this.btnOpenWith.Name = "btnThreeState3Icon";
			this.btnOpenWith.NormalFont = null;
			this.btnOpenWith.NormalForeColor = System.Drawing.Color.Empty;
			this.btnOpenWith.NormalIcon = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeState3Icon.NormalIcon")));
			this.btnOpenWith.RightImage = null;
			this.btnOpenWith.Size = new System.Drawing.Size(184, 38);
			this.btnOpenWith.TabIndex = 1;
			this.btnOpenWith.TabStop = false;
			this.btnOpenWith.Text = "Open with program";
			this.btnOpenWith.TextLeft = 40F;
			this.btnOpenWith.TextTop = 0F;
			this.btnOpenWith.ThreePartImage = true;
			this.btnOpenWith.UseIconLeft = true;
			this.btnOpenWith.UseIconTop = false;
			this.btnOpenWith.UseTextLeft = true;
			this.btnOpenWith.UseTextTop = false;
			this.btnOpenWith.Click += new System.EventHandler(this.btnOpenWith_Click);
			
			
			
			this.btnFitImage.BackColor = System.Drawing.Color.White;
			this.btnFitImage.DecreaseFontSizeAccordingToContent = true;
			this.btnFitImage.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnFitImage.DisabledFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnFitImage.DisabledForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.btnFitImage.DisabledIcon = global::TalreLinUI.Properties.Resources.preview_disabled;
			this.btnFitImage.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnFitImage.DownFont = null;
			this.btnFitImage.DownForeColor = System.Drawing.Color.Empty;
			this.btnFitImage.DownIcon = null;
			this.btnFitImage.DownShiftToBottom = 0;
			this.btnFitImage.DownShiftToRight = 0;
			this.btnFitImage.HoverFont = null;
			this.btnFitImage.HoverForeColor = System.Drawing.Color.Empty;
			this.btnFitImage.HoverIcon = null;
			this.btnFitImage.IconLeft = 12F;
			this.btnFitImage.IconTop = 0F;
			this.btnFitImage.ImageContainsDisableImage = false;
			this.btnFitImage.LeftImage = global::TalreLinUI.Properties.Resources.option_hover;
			this.btnFitImage.Location = new System.Drawing.Point(0, 0);
			this.btnFitImage.MiddleImage = global::TalreLinUI.Properties.Resources.option_norm_mid;
			this.btnFitImage.MinimumFontSize = 7F;
			this.btnFitImage.Name = "btnThreeStateIcon";
			this.btnFitImage.NormalFont = null;
			this.btnFitImage.NormalForeColor = System.Drawing.Color.Empty;
			this.btnFitImage.NormalIcon = ((System.Drawing.Image)(componentResourceManager.GetObject("btnThreeStateIcon.NormalIcon")));
			this.btnFitImage.RightImage = null;
			this.btnFitImage.Size = new System.Drawing.Size(184, 38);
			this.btnFitImage.TabIndex = 0;
			this.btnFitImage.TabStop = false;
			this.btnFitImage.Text = "Fit image to screen";
			this.btnFitImage.TextLeft = 40F;
			this.btnFitImage.TextTop = 0F;
			this.btnFitImage.ThreePartImage = true;
			this.btnFitImage.UseIconLeft = true;
			this.btnFitImage.UseIconTop = false;
			this.btnFitImage.UseTextLeft = true;
			this.btnFitImage.UseTextTop = false;
			this.btnFitImage.Click += new System.EventHandler(this.btnFitImage_Click);
			
			
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(184, 193);
			this.Controls.Add(this.pnlOption);
			this.Controls.Add(this.pnlOptionTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ContextMenuFrom";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "OptionForm";
			this.Load += new System.EventHandler(this.frmOptionsMenu_Load);
			this.Shown += new System.EventHandler(this.frmOptionsMenu_Shown);
			this.pnlOptionTitle.ResumeLayout(false);
			this.pnlOption.ResumeLayout(false);

			((System.ComponentModel.ISupportInitialize)(this.btnProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOpenFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOpenWith)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFitImage)).EndInit();
			base.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Wraps Close as an Action so HandleCaptureChanged can pass it to UIThread.
		/// </summary>
		private void CloseMenu()
		{
			
			this.Close();
		}
	}
}
