/*
 * Shows a wizard page with a move-or-copy radio pair and a delete-duplicates checkbox, and keeps
 * them in step with the wizard's shared organize settings. On load the controls are set from those
 * settings. After that, each change event writes the control state straight back, and the restore
 * button resets both values. Every handler first checks that the global current wizard view is
 * this page and returns otherwise, so control changes made while another view is current leave the
 * settings untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PhotoOrganizerCore;

namespace PhotoOrganizer.UserControls.Wizard
{
    /// <summary>
    /// This wizard page edits the copy/move and duplicate options in AppForms.oWizard.localOrganizeSettings.
    /// Changes take effect at once and are not applied later.
    /// </summary>
    public class ucWizardMoveSettings : UserControl
    {
        private IContainer components;
        private DataGridViewTextBoxColumn FilePath;
        private Button btnRestoreDefaults;
        private CheckBox cbxDeleteDuplicates;
        private RadioButton rbCopyPhotos;
        private RadioButton rbMovePhotos;
        private Label lblMoveFiles;
        private Label lblSettings;
        private Label label6;

        public ucWizardMoveSettings()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the localized strings and shared fonts
            // replace the text and fonts set in the designer.
            InitUndoLayout();
        }


        private void InitUndoLayout()
        {
            lblMoveFiles.Text = QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.lblMoveFiles");
            lblSettings.Text = QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.lblSettings");
            cbxDeleteDuplicates.Text = QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.cbxDeleteDuplicates");
            rbMovePhotos.Text = QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.rbMove");
            rbCopyPhotos.Text = QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.rbCopy");
            label6.Text = QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.label6");

            cbxDeleteDuplicates.Font = PhotoOrganizer.cGlobal.gfntSegoeUI13;
            lblMoveFiles.Font = PhotoOrganizer.cGlobal.gfntSegoeUI12;
            lblSettings.Font = PhotoOrganizer.cGlobal.gfntSegoeUI12;
            rbMovePhotos.Font = PhotoOrganizer.cGlobal.gfntSegoeUI13;
            rbCopyPhotos.Font = PhotoOrganizer.cGlobal.gfntSegoeUI13;
            label6.Font = PhotoOrganizer.cGlobal.gfntSegoeUI11;
        }

        /// <summary>
        /// Only rbMovePhotos has this handler. Both radio buttons sit in the same container, so
        /// checking copy unchecks move, and this handler then records the copy choice as
        /// IsMovePhotos = false.
        /// </summary>
        private void rbMovePhotos_CheckedChanged(object sender, EventArgs e)
        {
            if (PhotoOrganizer.cGlobal.CurrentWizardView != PhotoOrganizer.cClientEnum.eWizardView.eViewOrganizeMoveSettings)
                return;
            try
            {
                PhotoOrganizer.AppForms.oWizard.localOrganizeSettings.IsMovePhotos = rbMovePhotos.Checked;

                // The message box appears only when move becomes checked, not when it is cleared.
                if (rbMovePhotos.Checked == true)
                {
                    MessageBoxEx.Show(QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.msg1"), QuareRel.Engine.cResourceManager.LoadString("ucWizardMoveSettings.msg2"));
                }
            }
            catch (Exception err)
            { cGlobalSettings.oLogger.WriteLogException("ucWizardMoveSettings.rbCopyPhotos_CheckedChanged", err, false); }
        }

        private void cbxDuplicates_CheckedChanged(object sender, EventArgs e)
        {
            if (PhotoOrganizer.cGlobal.CurrentWizardView != PhotoOrganizer.cClientEnum.eWizardView.eViewOrganizeMoveSettings)
                return;
            try
            {
                PhotoOrganizer.AppForms.oWizard.localOrganizeSettings.IsDeleteDuplicates = cbxDeleteDuplicates.Checked;
            }
            catch (Exception err)
            { cGlobalSettings.oLogger.WriteLogException("ucWizardMoveSettings.cbxDuplicates_CheckedChanged", err, false); }
        }

        /// <summary>
        /// Setting a control to the value it already holds raises no CheckedChanged. With the
        /// designer default of move checked and IsMovePhotos true, no message box appears on load.
        /// </summary>
        private void ucWizardSettings_Load(object sender, EventArgs e)
        {

            if (PhotoOrganizer.cGlobal.CurrentWizardView != PhotoOrganizer.cClientEnum.eWizardView.eViewOrganizeMoveSettings)
                return;
            try
            {
                // When IsMovePhotos is false, checking copy unchecks move. That fires the move
                // handler, which writes false back and leaves the setting as it was.
                if (PhotoOrganizer.AppForms.oWizard.localOrganizeSettings.IsMovePhotos == true)
                    rbMovePhotos.Checked = true;
                else
                    rbCopyPhotos.Checked = true;

                if (PhotoOrganizer.AppForms.oWizard.localOrganizeSettings.IsDeleteDuplicates == true)
                    cbxDeleteDuplicates.Checked = true;
                else
                    cbxDeleteDuplicates.Checked = false;
            }
            catch (Exception err)
            { cGlobalSettings.oLogger.WriteLogException("ucWizardMoveSettings.ucWizardSettings", err, false); }
        }

        private void btnRestoreDefaults_Click(object sender, EventArgs e)
        {
            if (PhotoOrganizer.cGlobal.CurrentWizardView != PhotoOrganizer.cClientEnum.eWizardView.eViewOrganizeMoveSettings)
                return;

            try
            {
                // Controls whose value actually changes raise their handlers, which write these
                // same defaults to the settings.
                cbxDeleteDuplicates.Checked = false;
                rbCopyPhotos.Checked = true;
                rbMovePhotos.Checked = false;

                // Writing the settings directly keeps them at the defaults even when the controls
                // already held those values and no change event fired.
                PhotoOrganizer.AppForms.oWizard.localOrganizeSettings.IsMovePhotos = false;
                PhotoOrganizer.AppForms.oWizard.localOrganizeSettings.IsDeleteDuplicates = false;
            }
            catch (Exception err)
            { cGlobalSettings.oLogger.WriteLogException("ucWizardMoveSettings.cbxBrightness_CheckedChanged", err, false); }
        }


        /// <summary>
        /// Disposes the designer container only when called from Dispose() rather than a finalizer.
        /// Base.Dispose then releases the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbMovePhotos starts checked. Only it and the checkbox get CheckedChanged handlers, and
        /// the Load handler is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRestoreDefaults = new System.Windows.Forms.Button();
            this.cbxDeleteDuplicates = new System.Windows.Forms.CheckBox();
            this.rbCopyPhotos = new System.Windows.Forms.RadioButton();
            this.rbMovePhotos = new System.Windows.Forms.RadioButton();
            this.lblMoveFiles = new System.Windows.Forms.Label();
            this.lblSettings = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // btnRestoreDefaults
            // 
            this.btnRestoreDefaults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.btnRestoreDefaults.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(174)))), ((int)(((byte)(174)))));
            this.btnRestoreDefaults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreDefaults.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRestoreDefaults.Location = new System.Drawing.Point(29, 303);
            this.btnRestoreDefaults.Name = "btnRestoreDefaults";
            this.btnRestoreDefaults.Size = new System.Drawing.Size(137, 31);
            this.btnRestoreDefaults.TabIndex = 44;
            this.btnRestoreDefaults.Text = "Restore defaults";
            this.btnRestoreDefaults.UseVisualStyleBackColor = false;
            this.btnRestoreDefaults.Click += new System.EventHandler(this.btnRestoreDefaults_Click);
            // 
            // cbxDeleteDuplicates
            // 
            this.cbxDeleteDuplicates.AutoSize = true;
            this.cbxDeleteDuplicates.Location = new System.Drawing.Point(28, 213);
            this.cbxDeleteDuplicates.Name = "cbxDeleteDuplicates";
            this.cbxDeleteDuplicates.Size = new System.Drawing.Size(233, 17);
            this.cbxDeleteDuplicates.TabIndex = 43;
            this.cbxDeleteDuplicates.Text = "Delete duplicates automatically";
            this.cbxDeleteDuplicates.UseVisualStyleBackColor = true;
            this.cbxDeleteDuplicates.CheckedChanged += new System.EventHandler(this.cbxDuplicates_CheckedChanged);
            // 
            // rbCopyPhotos
            // 
            this.rbCopyPhotos.AutoSize = true;
            this.rbCopyPhotos.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.rbCopyPhotos.ForeColor = System.Drawing.Color.Black;
            this.rbCopyPhotos.Location = new System.Drawing.Point(28, 128);
            this.rbCopyPhotos.Name = "rbCopyPhotos";
            this.rbCopyPhotos.Size = new System.Drawing.Size(222, 21);
            this.rbCopyPhotos.TabIndex = 40;
            this.rbCopyPhotos.Text = "Copy found photos to new location";
            this.rbCopyPhotos.UseVisualStyleBackColor = true;
            // 
            // rbMovePhotos
            // 
            this.rbMovePhotos.AutoSize = true;
            this.rbMovePhotos.Checked = true;
            this.rbMovePhotos.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.rbMovePhotos.ForeColor = System.Drawing.Color.Black;
            this.rbMovePhotos.Location = new System.Drawing.Point(28, 53);
            this.rbMovePhotos.Name = "rbMovePhotos";
            this.rbMovePhotos.Size = new System.Drawing.Size(225, 21);
            this.rbMovePhotos.TabIndex = 39;
            this.rbMovePhotos.TabStop = true;
            this.rbMovePhotos.Text = "Move found photos to new location";
            this.rbMovePhotos.UseVisualStyleBackColor = true;
            this.rbMovePhotos.CheckedChanged += new System.EventHandler(this.rbMovePhotos_CheckedChanged);
            // 
            // lblMoveFiles
            // 
            this.lblMoveFiles.AutoSize = true;
            this.lblMoveFiles.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblMoveFiles.ForeColor = System.Drawing.Color.Black;
            this.lblMoveFiles.Location = new System.Drawing.Point(44, 160);
            this.lblMoveFiles.Margin = new System.Windows.Forms.Padding(3);
            this.lblMoveFiles.MaximumSize = new System.Drawing.Size(675, 70);
            this.lblMoveFiles.Name = "lblMoveFiles";
            this.lblMoveFiles.Size = new System.Drawing.Size(56, 15);
            this.lblMoveFiles.TabIndex = 42;
            this.lblMoveFiles.Text = "lblMoveFiles";
            this.lblMoveFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSettings
            // 
            this.lblSettings.AutoSize = true;
            this.lblSettings.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblSettings.ForeColor = System.Drawing.Color.Black;
            this.lblSettings.Location = new System.Drawing.Point(44, 85);
            this.lblSettings.Margin = new System.Windows.Forms.Padding(3);
            this.lblSettings.MaximumSize = new System.Drawing.Size(450, 70);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new System.Drawing.Size(58, 15);
            this.lblSettings.TabIndex = 41;
            this.lblSettings.Text = "lblSettings";
            this.lblSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(44, 243);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.MaximumSize = new System.Drawing.Size(675, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(598, 13);
            this.label6.TabIndex = 45;
            this.label6.Text = @"Note: If you duplicate the photos or decide to move photos after their initial organization, a new PhotoOrganizer June folder will be recreated.";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FilePath
            // 
            this.FilePath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FilePath.HeaderText = "FilePath";
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            this.FilePath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.FilePath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ucWizardMoveSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblMoveFiles);
            this.Controls.Add(this.lblSettings);
            this.Controls.Add(this.btnRestoreDefaults);
            this.Controls.Add(this.cbxDeleteDuplicates);
            this.Controls.Add(this.rbCopyPhotos);
            this.Controls.Add(this.rbMovePhotos);
            this.Name = "ucWizardMoveSettings";
            this.Size = new System.Drawing.Size(750, 365);
            this.Load += new System.EventHandler(this.ucWizardSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
