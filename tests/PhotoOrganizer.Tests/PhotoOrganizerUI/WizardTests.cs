using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.Forms;
using PhotoOrganizer.Tests.Engine002;
using Xunit;

namespace PhotoOrganizer.Tests.PhotoOrganizerUI
{
    /// <summary>
    /// Windows Forms under Mono keeps one set of native windows: these tests run by themselves,
    /// not beside other classes that open forms.
    /// </summary>
    [CollectionDefinition("PhotoOrganizerUI", DisableParallelization = true)]
    public class PhotoOrganizerUICollection { }

    /// <summary>
    /// The organize wizard, opened over the main window the program's start sequence builds: it
    /// opens on its first page (where the photos come from), and its custom folder dialog turns
    /// the parts the user gives into the folder path.
    /// </summary>
    [Collection("PhotoOrganizerUI")]
    public class WizardTests : EngineFixture
    {
        private static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void Wizard_OpensOnThePageWherePhotosComeFrom()
        {
            frmWizard wizard = OpenWizard();

            Assert.Same(wizard, AppForms.oWizard);
            Assert.Equal(cClientEnum.eWizardView.eViewImportPhotos, cGlobal.CurrentWizardView);
            Assert.True(wizard.ucWizBorder.pnl_main.Controls.Contains(wizard.oWizardHome));
            Assert.Equal("Select a location", wizard.ucWizProgress.lblSelectLocation.Text);
        }

        // The sources grid's menu: each caption names what its item does (open the location, tick
        // every source, untick every source, remove the row, remove every row).
        [Fact]
        public void SourcesMenu_CaptionsNameTheirActions()
        {
            frmWizard wizard = OpenWizard();
            ContextMenuStrip menu = Field<ContextMenuStrip>(wizard.oWizardHome, "contextMenuFileFolder");

            Assert.Equal(new[] { "Open Location", "Include All", "Exclude All", "Delete", "Clear All" },
                menu.Items.OfType<ToolStripMenuItem>().Select(x => x.Text));
        }

        [Fact]
        public void CustomFolder_PartsBecomeTheFolderPath()
        {
            frmWizard wizard = OpenWizard();
            using (frmWizardCustomFolder dialog = new frmWizardCustomFolder())
            {
                wizard.oWizCustomFolder = dialog;
                dialog.Show();
                Application.DoEvents();

                // A picked part and a typed part: the year the photo was taken (entry 1 of the
                // list), then the text "Trips" (trimmed).
                Field<ComboBox>(dialog, "cb1_customFolder1").SelectedIndex = 1;
                Field<ComboBox>(dialog, "cb2_customFolder1").Text = " Trips ";

                Assert.Equal(1, wizard.localOrganizeSettings.CustomFolder1.Option1.OptionNumber);
                Assert.Equal(" Trips ", wizard.localOrganizeSettings.CustomFolder1.Option2.Customtext);
                Assert.Equal(DateTime.Now.ToString("yyyy") + "Trips", Field<Label>(dialog, "lblCustom1").Text);
                dialog.Close();
            }
        }

        // The close's wait dialog, when its task comes late (after the wizard has closed), is not
        // shown: nothing would close it and the main window would stay behind "Please wait...".
        [Fact]
        public void Close_WaitDialogAfterTheClose_IsNotLeftOpen()
        {
            OpenWizard();
            frmWizard wizard = new frmWizard();
            bool bWaitShown = false;
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // The wizard's close, as the task of its Close button ends it; then any wait dialog.
                if (wizard.Visible)
                    typeof(frmWizard).GetMethod("CloseWaitAndWizard", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
                foreach (Form oWait in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "frmWait" && f.Visible).ToList())
                {
                    bWaitShown = true;
                    oWait.Close();
                }
            };
            // Shown as the main window shows it: a dialog, whose close keeps the form.
            oTimer.Start();
            AppForms.oOptions.Progress_Show(wizard, true, true, true);
            typeof(frmWizard).GetMethod("ShowWaitDialog", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
            oTimer.Stop();

            Assert.False(bWaitShown);
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr pName);
        [DllImport("libX11")] private static extern int XSetInputFocus(IntPtr pDisplay, IntPtr pWindow, int nRevertTo, IntPtr nTime);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr pDisplay);

        // The close while the wait dialog is up and the wizard has the keyboard focus (as a click in
        // it gives it, to type): the dialog and the wizard both end, freeing the main window.
        [Fact]
        public void Close_WaitDialogUpWhileTheWizardHasTheFocus_EndsBoth()
        {
            OpenWizard();
            frmWizard wizard = new frmWizard();
            Action<string> Call = sName => typeof(frmWizard).GetMethod(sName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
            bool bHung = false, bClosing = false;
            wizard.FormClosing += (s, e) => bClosing = true;
            Timer oShow = new Timer { Interval = 200 }, oClose = new Timer { Interval = 500 }, oWatch = new Timer { Interval = 8000 };
            oShow.Tick += (s, e) => { oShow.Stop(); oClose.Start(); oWatch.Start(); Call("ShowWaitDialog"); };
            oClose.Tick += (s, e) =>
            {
                oClose.Stop();
                IntPtr pDisplay = XOpenDisplay(IntPtr.Zero);
                XSetInputFocus(pDisplay, wizard.Handle, 1, IntPtr.Zero);
                XCloseDisplay(pDisplay);
                Call("CloseWaitAndWizard");
            };
            // Left open, both are hidden (which ends their dialogs) so that the test ends.
            oWatch.Tick += (s, e) => { oWatch.Stop(); bHung = true; AppForms.oOptions.oWait.Hide(); wizard.Hide(); };
            oShow.Start();
            AppForms.oOptions.Progress_Show(wizard, true, true, true);
            oWatch.Stop();

            Assert.False(bHung);
            Assert.True(bClosing);
        }

        // Organized again with the prefix-and-counter names: the prompt for each photo already there,
        // answered with "Remember my choice" ticked, is asked once; OK renames all three and the library
        // holds them under their new names, Cancel keeps the names; the wizard is usable after it.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OrganizeAgainWithNewNames_RememberedAnswer_RenamesOrKeepsAll(bool bOk)
        {
            for (int i = 0; i < 3; i++)
                MakeJpeg(Path.Combine(sPhotos, "p" + i + ".jpg"), 32, new DateTime(2019, 3, 4, 10, 11, i), i + 1);
            int nScanId, nAsked = 0;
            Assert.Equal(3, RunWizard(out nScanId));
            oSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.PrefixNumber;
            oSettings.FileName.FilePrefix = "ff";
            Timer oTimer = new Timer { Interval = 100 };
            oTimer.Tick += (s, e) =>
            {
                foreach (frmCustomMessageBox oPrompt in Application.OpenForms.OfType<frmCustomMessageBox>().Where(f => f.Visible).ToList())
                {
                    nAsked++;
                    ((CheckBox)oPrompt.Controls.Find("checkBox", true)[0]).Checked = true;
                    (bOk ? oPrompt.btn_ok : oPrompt.btn_cancel).PerformClick();
                }
            };
            oTimer.Start();
            RunWizard(out nScanId);
            oTimer.Stop();

            Assert.Equal(1, nAsked);
            Assert.True(AppForms.oWizard.Enabled);
            string[] arrNames = Directory.GetFiles(oSettings.Folder.Destination, "*.jpg", SearchOption.AllDirectories);
            Assert.Equal(3, arrNames.Count(x => Path.GetFileName(x).StartsWith(bOk ? "ff" : "p")));
            cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false, 0);
            Assert.Equal(arrNames.OrderBy(x => x), cGlobal.listImageFileInfo.Values.Select(x => x.fileItem.FullPath).OrderBy(x => x));
        }

        // A checked folder whose only recorded file is gone, with one subfolder: the subfolder
        // keeps the folder's check, so the tri-state folder tree shows the folder partial.
        [Fact]
        public void FolderTree_CheckedFolderWithOneSubfolder_IsShownPartial()
        {
            MyTriStateTreeView tree = new MyTriStateTreeView { CheckBoxes = true };
            MyNode node = new MyNode("photos") { Tag = new TreeNodeTagData() };
            tree.Nodes.Add(node);
            node.AddVisibleNode(new MyNode("2019") { Tag = new TreeNodeTagData() });
            string sDir = "photos" + Path.DirectorySeparatorChar;
            tree.DirectoryStateIndex = new Dictionary<string, TreeNodeDirectoryData> { { sDir, new TreeNodeDirectoryData { Checked = true } } };
            tree.FilesStateIndex = new Dictionary<string, QuareRel.SerializableDictionary<string, bool>> { { sDir, new QuareRel.SerializableDictionary<string, bool> { { "gone.jpg", true } } } };

            tree.OnTreeNodeAddedWithDisabledTreeNodeClickEvent(node, null, sDir);

            Assert.Equal(2, node.StateImageIndex);
            Assert.True(node.Checked);
            Assert.True(tree.bHasSubDirectories(node));
        }
    }
}
