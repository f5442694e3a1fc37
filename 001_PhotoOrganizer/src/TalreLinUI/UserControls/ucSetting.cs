/*
 * Hosts a two-page settings tab control. On Load it creates the general and exclude child
 * controls, sets localized tab titles, adjusts the font for some languages and places each child
 * on its page. Screen changes from code or from tab clicks all pass through ShowScreen. ShowScreen
 * first checks free disk space and, when the app is not silent, stops with a message before
 * anything changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using QuareRel.Engine.Settings;
using TalreLinUI.PhotoOrganizerUI.UserControls;
using QuareRel.Engine;
using QuareRel.RightBackupClient;
using photo.ClassDictionary;


namespace TalreLinUI.UserControls
{
    [
        System.Runtime.InteropServices.ComVisible(true),
        PermissionSet(SecurityAction.Demand, Name = "FullTrust")
    ]
    public partial class ucSetting : UserControl
    {
        /// <summary>
        /// These values are the ids that ShowScreen takes as sTableIdToShow. idTableSchedule has no
        /// case there, so passing it only updates sSelectedMainTab.
        /// </summary>
        public enum eSettingScreenName
        {
            idTabButtonGenSetting = 1,
            idTableExclude = 2,
            idTableSchedule = 3
        }

        /// <summary>
        /// Both children are null until Load runs InitControl, so callers that use them before Load
        /// see null.
        /// </summary>
        public ucGeneralSettings ucobjGenSet;
        public ucExcludeSettings ucExcludeSet;
       
        public bool bShowSchedule = false;        
        /// <summary>
        /// Holds the last id accepted by ShowScreen after the disk check. It starts at 1, the
        /// general screen.
        /// </summary>
        public int sSelectedMainTab = 1;

        public ucSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call replaces both children with new instances. Load calls it once, before adding
        /// them to the tab pages.
        /// </summary>
        public void InitControl()
        {            
            ucobjGenSet = new ucGeneralSettings();           
            ucExcludeSet = new ucExcludeSettings();
        }

        void wbFeedBackContent_DocumentCompleted(object c, WebBrowserDocumentCompletedEventArgs e)
        {
            LoadEmbeddedHTMLEditor();
        }

        private void SetControlStrings()
        {
            tpgGeneralSet.Text = cResourceManager.LoadString("IDS_GENERAL");
            tpgExcludeSet.Text = cResourceManager.LoadString("IDC_FILE_FILTERS");
        }

        /// <summary>
        /// Loads five strings in order. If a load throws, the error is logged and only the strings
        /// added so far are returned. For example, a failure on the third string returns an array
        /// of two.
        /// </summary>
        public string[] GetStrings()
        {
            List<string> mList = new List<string>();
            try
            {
                mList.Add(cResourceManager.LoadString("idsString1"));
                mList.Add(cResourceManager.LoadString("idsString2"));
                mList.Add(cResourceManager.LoadString("idsString3"));
                mList.Add(cResourceManager.LoadString("idsString4"));
                mList.Add(cResourceManager.LoadString("idsString5"));
            }
            catch(Exception ex)
            {
                ScanEngine.cGlobal.oUtils.WriteToFile(string.Format("Exception in ucSetting.GetStrings: {0}",ex.Message));
            }

            return mList.ToArray();
        }

        void LoadEmbeddedHTMLEditor()
        {
        }
        private void wbFeedBackContent_DocumentCompleted()
        {
        }

        /// <summary>
        /// SelectTabNo is not read. The disk check is skipped in silent mode, so selection goes
        /// ahead even when space is low.
        /// </summary>
        public void ShowScreen(int sTableIdToShow, int SelectTabNo)
        {
            try
            {
                if(!cWin32APIs.IsMinDiskAvalaible() && !ScanEngine.cGlobal.m_bSilentApp)
                {
                    this.UIThread(() =>
                    {
                        MessageBoxEx.Show(this.ParentForm, ScanEngine.cGlobal.ConvertErrorCodeToStr(cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    });
                    return;
                }

                sSelectedMainTab = sTableIdToShow;

                // An id other than 1 or 2 matches no case, so only sSelectedMainTab changes.
                switch ((eSettingScreenName)sTableIdToShow)
                {
                    case eSettingScreenName.idTabButtonGenSetting:
                        TabSetting.SelectedIndex = 0;
                        break;
                    case eSettingScreenName.idTableExclude:
                        TabSetting.selectedIndex1 = 1;
                        break;
                }
            }
            catch(Exception ex)
            {
                ScanEngine.cGlobal.oUtils.WriteToFile(string.Format("ucSetting.ShowScreen Exception:{0}",ex.Message));
            }
        }

        private void AdjustForCulture()
        {           
            // The code is lowercased before it is compared, so "IT" and "Es" also match. A null
            // LanguageCode throws, and Load's handler catches it.
            if (cGlobalSettings.oScanSettings.LanguageCode.ToLower() == "it" || cGlobalSettings.oScanSettings.LanguageCode.ToLower() == "es")
            {
                TabSetting.Font = ScanEngine.cGlobal.gfntSegoeUI13;
            }
        }
        /// <summary>
        /// InitControl must run before the children are added, or the adds get null. Any exception
        /// is logged and skips the remaining steps, which can leave the pages empty. Only the
        /// general child is docked to fill its page.
        /// </summary>
        private void ucSetting_Load(object sender, EventArgs e)
        {
            try
            {
                InitControl();
                // Calls the empty parameterless overload, not the DocumentCompleted event handler.
                wbFeedBackContent_DocumentCompleted();
                SetControlStrings();
                AdjustForCulture();
                ucobjGenSet.Dock = System.Windows.Forms.DockStyle.Fill;
                TabSetting.TabPages[0].Controls.Add(ucobjGenSet);
                TabSetting.TabPages[1].Controls.Add(ucExcludeSet);
                ShowScreen(1, 1);
            }
            catch(Exception ex)
            {
                ScanEngine.cGlobal.oUtils.WriteToFile(string.Format("Exception in ucSetting.ucSetting_Load:{0}",ex.Message));
            }
        }

        public void ShowSettingScreen()
        {
            try
            {
                ShowScreen(1, 1);
            }
            catch(Exception ex)
            {
                ScanEngine.cGlobal.oUtils.WriteToFile(string.Format("Exception in ucSetting.ShowSettingScreen:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Tab index 0 maps to screen id 1 and also reloads the general settings. Index 1 maps to
        /// id 2, and other indexes do nothing. Exceptions here are dropped without logging.
        /// </summary>
        private void TabSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (TabSetting.SelectedIndex)
                {
                    case 0: //General Setting
                        ShowScreen((int)eSettingScreenName.idTabButtonGenSetting, 1);
                        cGlobalSettings.oRegSettings.LoadGeneralSettings();
                        break;
                    case 1: //Exclude Settings
                        ShowScreen((int)eSettingScreenName.idTableExclude, 2);
                        break;
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Wired to the general page's Paint event, so sender is that page. It draws a solid border
        /// in the same gray as tblToolTab1's background around the page's client area.
        /// </summary>
        private void TabSetting_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Control ctrl = sender as Control;
                ControlPaint.DrawBorder(e.Graphics, ctrl.ClientRectangle, Color.FromArgb(201, 201, 201), ButtonBorderStyle.Solid);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucSetting.TabSetting_Paint", ex);
            }
        }
    }
}
