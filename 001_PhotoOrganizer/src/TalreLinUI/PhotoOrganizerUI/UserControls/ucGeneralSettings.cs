/*
 * Backs a general-settings page that edits the shared cGlobal.oOrganizeSettings object. The
 * constructor loads localized text and shared fonts, Load copies two flags into the checkboxes,
 * and each checkbox change writes its flag back and saves the whole settings object to XML. The
 * link buttons pass their work to the options form.
 */
using PhotoOrganizerCore;
using System;
using System.Windows.Forms;
using XmlOperations = PhotoOrganizer.csXmlOperations;
using cGlobalSettings = PhotoOrganizerCore.cGlobalSettings;
using cGlobal = PhotoOrganizer.cGlobal;
using QuareRel.Engine;
using System.Drawing;
using cMessageBox = System.Windows.Forms.MessageBoxEx;
using TalreLinUI.Properties;
using System.IO;

namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    public partial class ucGeneralSettings : UserControl
    {
        public ucGeneralSettings()
        {
            InitializeComponent();
            LoadResources();

        }

        private void LoadResources()
        {
            // The heading joins two resource strings with one space between them.
            lblName.Text = cResourceManager.LoadString(Resources.ucGeneralSettings_lblName_Text) + " " + cResourceManager.LoadString(Resources.ucGeneralSettings_ProductFeatures);
            lblInfo.Text = cResourceManager.LoadString(Resources.ucGeneralSettings_lblInfo_Text);
            chk_AlwaysBackup.Text = cResourceManager.LoadString(Resources.ucGeneralSettings_chk_AlwaysBackup_Text);
            btnResetOrganizeSettings.Text = cResourceManager.LoadString(Resources.ucGeneralSettings_btnResetOrganizeSettings_Text);
            btnViewOrganizeLog.Text = cResourceManager.LoadString(Resources.ucGeneralSettings_btnViewOrganizeLog_Text);
            btnViewRevertLog.Text = cResourceManager.LoadString(Resources.ucGeneralSettings_btnViewOrganizeRevertLog_Text);
            lblName.Font = cGlobal.gfntSegoeUI22;
            lblInfo.Font = cGlobal.gfntSegoeUI12;
            chk_AlwaysBackup.Font = cGlobal.gfntSegoeUI14;
            chkDeleteConfirm.Font = cGlobal.gfntSegoeUI14;
            // The chained assignment gives these three link buttons the same underlined font.
            // btnRefresh keeps its designer font.
            btnViewRevertLog.Font = btnViewOrganizeLog.Font = btnResetOrganizeSettings.Font = cGlobal.gfntSegoeUIUL13;
        }

        private void ucGeneralSettings_Load(object sender, EventArgs e)
        {
            // Assigning Checked raises CheckedChanged only when the value changes. For example,
            // the designer starts this box checked, so a stored false fires the handler and saves
            // the unchanged settings once.
            chk_AlwaysBackup.Checked = cGlobal.oOrganizeSettings.IsAutoStartBackup;
            // The box is worded as "don't ask", so it shows the inverse of IsConfirmDelete. Stored
            // true gives an unchecked box.
            chkDeleteConfirm.Checked = !cGlobal.oOrganizeSettings.IsConfirmDelete;
        }

        private void chk_AlwaysBackup_CheckedChanged(object sender, EventArgs e)
        {
            // Changes are not batched: every toggle updates the shared object and rewrites the
            // settings XML at once.
            cGlobal.oOrganizeSettings.IsAutoStartBackup = chk_AlwaysBackup.Checked;
            XmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
        }

        private void chkDeleteConfirm_CheckedChanged(object sender, EventArgs e)
        {
            // This is inverted back, so that checking the box stores IsConfirmDelete = false.
            cGlobal.oOrganizeSettings.IsConfirmDelete = !chkDeleteConfirm.Checked;
            XmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
        }

        private void btnViewOrganizeLog_Click(object sender, EventArgs e)
        {
            try
            {
                PhotoOrganizer.AppForms.oOptions.ViewOrganizeLog();
            }
            catch (Exception ex)
            {
                // Failures are logged rather than shown, so the click ends silently.
                cGlobalSettings.oLogger.WriteLogException(Resources.ucGeneral_ViewOrgLogErr, ex, false);
            }
        }

        private void btnViewRevertLog_Click(object sender, EventArgs e)
        {
            try
            {
                PhotoOrganizer.AppForms.oOptions.ViewRevertLog();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(Resources.ucGeneral_ViewRevLogErr, ex, false);
            }
        }

        private void btnResetOrganizeSettings_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.Windows.Forms.MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString(Resources.ucGeneral_frmMainResetSettingsMsg),
                    cGlobal.GetProductName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    // The delete and rebuild happen only when the settings file exists. If it is
                    // missing, an OK does nothing and no second message appears.
                    if (File.Exists(cGlobalSettings.xmlOrganizeSettings))
                    {
                        File.Delete(cGlobalSettings.xmlOrganizeSettings);
                        // The settings object is passed by ref, so the rebuild can replace the
                        // shared cGlobal.oOrganizeSettings instance.
                        XmlOperations.createSettingsXmLDocument(ref cGlobal.oOrganizeSettings);
                        System.Windows.Forms.MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString(Resources.ucGeneral_frmMainResetSettings),
                            cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(Resources.ucGeneralSettings_btnResetOrganizeSettings_Exception, ex, false);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // There is no try/catch here, unlike the log buttons, so exceptions from the options
            // form propagate to the caller.
            PhotoOrganizer.AppForms.oOptions.RefreshOrganizedPhotos();
        }
    }
}
