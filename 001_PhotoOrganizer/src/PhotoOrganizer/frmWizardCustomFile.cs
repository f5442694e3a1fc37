/*
 * Lets the user edit three custom file-name patterns, one per tab, each built from six combo boxes
 * that either pick one of twelve resource-loaded entries or hold typed text. Each box edit is
 * written into the wizard's local settings (AppForms.oWizard.localOrganizeSettings), and the tab's
 * preview label is then rebuilt from that copy. The global settings in cGlobal.oOrganizeSettings
 * supply the starting values on Load and receive the edited patterns only when OK clones the local
 * patterns over them and saves them to XML. Cancel, and a close with reason UserClosing, copy the
 * global patterns back over the local ones. OK also rebuilds the wizard's file-name drop-down from
 * six fixed names plus each non-empty custom pattern. Several checks read the selected tab's
 * Controls[0], which is its preview label because the designer adds that label to each page first.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using QuareRel.Engine;
using System.Linq;
using QuareRel;
using ResourceStringResolver = Codec.ResourceStringResolver;

namespace PhotoOrganizer
{
    public partial class frmWizardCustomFile : Form
    {
        #region <variables>

        /// <summary>
        /// One menu instance, with no items added in this form, that loadDropdownVlaues assigns to
        /// all eighteen combo boxes.
        /// </summary>
        private ContextMenu contextMenu1;
        /// <summary>
        /// Six fixed file-name choices, loaded through cResourceManager when the form object is
        /// created, before the constructor body runs. ok() puts them back into the wizard's
        /// cb_FileName as entries 0 to 5, ahead of any custom patterns. Its loop bound of 6 matches
        /// this array's length, so adding or removing an entry here needs the same change there.
        /// </summary>
        private String[] OrganizeFileName = new String[] { cResourceManager.LoadString(ResourceStringResolver.Resolve(-1364213779 ^ -1364261525)), cResourceManager.LoadString(ResourceStringResolver.Resolve(1388418382 << 1 ^ -1518104530)), cResourceManager.LoadString(ResourceStringResolver.Resolve(1601202701 ^ 1601229035)), cResourceManager.LoadString(ResourceStringResolver.Resolve(-1570055150 ^ -1570085068)), cResourceManager.LoadString(ResourceStringResolver.Resolve(-1227527185 + -668662762 ^ -1896166559)), cResourceManager.LoadString(ResourceStringResolver.Resolve(-656849174 ^ -328172587 ^ 883525277)) };
        /// <summary>
        /// Snapshot of the wizard's cb_FileName selection, taken in the constructor before any edit
        /// in this dialog rebuilds that list.
        /// </summary>
        private int CustomFileSelectedIndex;
        /// <summary>
        /// Starts false and is only ever set to true, by resetCustomFile1; ok() reads it for tab
        /// index 0.
        /// </summary>
        private bool bTab1HadPattern;
        /// <summary>
        /// Counterpart for pattern 2 and tab index 1, set by resetCustomFile2.
        /// </summary>
        private bool bTab2HadPattern;
        /// <summary>
        /// Counterpart for pattern 3 and tab index 2, set by resetCustomFile3.
        /// </summary>
        private bool bTab3HadPattern;

        #endregion

        #region <constructor>

        /// <summary>
        /// Initializes a new instance of the <see cref="frmWizardCustomFile" /> class.
        /// </summary>
        public frmWizardCustomFile()
        {
            // Must run first: every combo box, label and tab page that the following calls touch
            // is created here.
            InitializeComponent();
            // Created before loadDropdownVlaues, which hands this instance to every combo box;
            // with the two calls swapped, each box would be given a null menu.
            contextMenu1 = new ContextMenu();

            // Reads the wizard's live drop-down without a null check. AppForms.oWizard and its
            // oWizardOrganizeSettings must therefore exist before this dialog is constructed, or
            // the exception leaves the constructor.
            CustomFileSelectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.SelectedIndex;
            // Fills the lists before Load runs, because Load assigns SelectedIndex values taken
            // from the saved options, and those must be valid indexes into these twelve items.
            loadDropdownVlaues();
            // Runs after the lists are filled; it only touches labels and tab captions.
            doTranslations();
        }

        #endregion

        #region <methods>

        #region <general>

        /// <summary>
        /// Does the translations.
        /// </summary>
        private void doTranslations()
        {
            // All three preview labels get the same translated text. Load clears them again
            // through resetCustomFileSettings1 to 3 before the real previews are built.
            lblCustomFile1.Text = lblCustomFile2.Text = lblCustomFile3.Text = cResourceManager.LoadString(ResourceStringResolver.Resolve(~-1888191518 ^ 1888174017));
            // Captions are set by position 0 to 2, which follows the order in which the designer
            // adds tabPage1 to tabPage3 to tabCtrl_file.
            tabCtrl_file.TabPages[0].Text = cResourceManager.LoadString(ResourceStringResolver.Resolve(-1306704102 ^ -1306658036));
            tabCtrl_file.TabPages[1].Text = cResourceManager.LoadString(ResourceStringResolver.Resolve(183257185 ^ 183301213));
            tabCtrl_file.TabPages[2].Text = cResourceManager.LoadString(ResourceStringResolver.Resolve(-244844632 * 2 ^ -489729230));
            // The designer sets lblError.Visible to false. Only hideMaxLengthError changes its
            // visibility afterwards, so this sets the wording and not whether it shows.
            lblError.Text = cResourceManager.LoadString(ResourceStringResolver.Resolve(-300414715 - -1778502838 ^ 1478060339));
        }

        /// <summary>
        /// Handles the Load event of the frmWizardCustomFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void frmWizardCustomFile_Load(object sender, EventArgs e)
        {
            // All eighteen boxes and the three previews are emptied before any saved value is
            // loaded. Each value set afterwards then starts from empty text, and any value that
            // differs from empty raises TextChanged, whose handler writes it into the wizard's
            // local pattern.
            resetCustomFileSettings1();
            resetCustomFileSettings2();
            resetCustomFileSettings3();
            // Each tab loads in its own method with its own try, so a failure while loading one
            // pattern is logged there and the other tabs still load.
            resetCustomFile1();
            resetCustomFile2();
            resetCustomFile3();

            // The union yields each of the eighteen boxes once, since every box sits on exactly
            // one page. The subscription is made after loading, so loading itself never triggers
            // it.
            foreach (ComboBox cb in tabPage1.Controls.OfType<ComboBox>().Union(tabPage2.Controls.OfType<ComboBox>().Union(tabPage3.Controls.OfType<ComboBox>())))
            {
                // Focus alone can show or hide the shared error label, so moving into a box that
                // is already 40 characters long shows the warning without any typing.
                cb.GotFocus += hidetextChanged;
            }
        }

        /// <summary>
        /// Loads the combo box.
        /// </summary>
        private void loadDropdownVlaues()
        {
            // Twelve entries, in this order, form the index space of the saved option numbers.
            // OptionNumber 0 selects the first string and 11 the last, while -1 means the box
            // holds typed text instead. Reordering this array changes what every saved pattern
            // means.
            String[] ss = new string[]
            {
                cResourceManager.LoadString(ResourceStringResolver.Resolve(1542269827 ^ 1542297399)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(160668280 >> 5 ^ 4988987)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(unchecked(-673227954 - 1811582361) ^ 1810133167)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(-780905049 ^ -780867351)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(-1214220368 ^ -1214199090)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(-1306704102 ^ -1306658134)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(~-1057013504 ^ 1056965405)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(~-412214631 ^ 412179316)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(unchecked(1532969012 - -1470783657) ^ -1291247969)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(509000362 ^ 508953796)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(-1257782943 ^ -1257799697)),
                cResourceManager.LoadString(ResourceStringResolver.Resolve(~-1277554614 ^ 1277513995))
            };

            // Each box receives the same twelve entries, so an OptionNumber means the same choice
            // in every position and on every tab.
            foreach (ComboBox cb in tabPage1.Controls.OfType<ComboBox>().Union(tabPage2.Controls.OfType<ComboBox>().Union(tabPage3.Controls.OfType<ComboBox>())))
            {
                cb.Items.AddRange(ss);
                // The same menu object is shared by all boxes.
                cb.ContextMenu = contextMenu1;
            }
        }

        #endregion

        #region <Tab1>

        private void resetCustomFile1()
        {
            // The whole load shares one try. An error on any box stops the remaining boxes and the
            // preview of this tab from loading, and the exception is only logged.
            try
            {
                // A missing pattern 1 is created in the global settings, with all six options set
                // to -1, the typed-text state, so the reads below have objects to use. This change
                // to the global settings is made before the user confirms anything.
                if (cGlobal.oOrganizeSettings.CustomFile1 == null)
                {
                    cGlobal.oOrganizeSettings.CustomFile1 = new ClassDictionary.cCustomFile();
                    cGlobal.oOrganizeSettings.CustomFile1.Option1 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile1.Option2 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile1.Option3 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile1.Option4 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile1.Option5 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile1.Option6 = new ClassDictionary.cOption() { OptionNumber = -1 };
                }

                // The saved OptionNumber goes straight into SelectedIndex. Values 0 to 11 pick a
                // list entry and -1 clears the selection. Any other value makes the ComboBox throw
                // ArgumentOutOfRangeException, which the catch logs, leaving the later boxes
                // unloaded. Example: OptionNumber 3 shows the fourth entry, while OptionNumber -1
                // with Customtext Trip shows the text Trip.
                cb1_customFile1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile1.Option1.OptionNumber;
                // Typed text is restored only when no entry is selected. This mirrors the
                // handlers, which keep Customtext only for index -1.
                if (cb1_customFile1.SelectedIndex == -1)
                {
                    cb1_customFile1.Text = cGlobal.oOrganizeSettings.CustomFile1.Option1.Customtext;
                }
                
                // Options 2 to 6 follow the same rule for their own boxes, in the same order as
                // their tab stops.
                cb2_customFile1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile1.Option2.OptionNumber;
                if (cb2_customFile1.SelectedIndex == -1)
                {
                    cb2_customFile1.Text = cGlobal.oOrganizeSettings.CustomFile1.Option2.Customtext;
                }
                
                cb3_customFile1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile1.Option3.OptionNumber;
                if (cb3_customFile1.SelectedIndex == -1)
                {
                    cb3_customFile1.Text = cGlobal.oOrganizeSettings.CustomFile1.Option3.Customtext;
                }
                
                cb4_customFile1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile1.Option4.OptionNumber;
                if (cb4_customFile1.SelectedIndex == -1)
                {
                    cb4_customFile1.Text = cGlobal.oOrganizeSettings.CustomFile1.Option4.Customtext;
                }
                
                cb5_customFile1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile1.Option5.OptionNumber;
                if (cb5_customFile1.SelectedIndex == -1)
                {
                    cb5_customFile1.Text = cGlobal.oOrganizeSettings.CustomFile1.Option5.Customtext;
                }
                
                cb6_customFile1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile1.Option6.OptionNumber;
                if (cb6_customFile1.SelectedIndex == -1)
                {
                    cb6_customFile1.Text = cGlobal.oOrganizeSettings.CustomFile1.Option6.Customtext;
                }
                
                // The preview is built from the global pattern 1, with the wizard's local settings
                // as the second argument. The values 4 and 1 are passed unchanged to every preview
                // call in this form.
                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(cGlobal.oOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
            
                // bTab1HadPattern records that the saved pattern produced a preview when the dialog
                // loaded. It is never set back to false. ok() therefore accepts an empty preview
                // on this tab later, for example after the clear button, while a tab that started
                // empty needs a non-empty preview.
                if (!string.IsNullOrEmpty(lblCustomFile1.Text)){
                    bTab1HadPattern = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the dialog still opens, showing
                // whatever this tab loaded before the failure.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(487295272 ^ 487274432), ex, false);
            }
        }

        #endregion

        #region <Tab2>

        private void resetCustomFile2()
        {
            try
            {
                // Same loading rules as resetCustomFile1, applied to pattern 2, its boxes and
                // bTab2HadPattern.
                if (cGlobal.oOrganizeSettings.CustomFile2 == null)
                {
                    // Creates the missing global pattern 2 in the same typed-text state as pattern
                    // 1.
                    cGlobal.oOrganizeSettings.CustomFile2 = new ClassDictionary.cCustomFile();
                    cGlobal.oOrganizeSettings.CustomFile2.Option1 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile2.Option2 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile2.Option3 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile2.Option4 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile2.Option5 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile2.Option6 = new ClassDictionary.cOption() { OptionNumber = -1 };
                }

                // Loads the six saved options of pattern 2, with the same range rule for
                // SelectedIndex as tab 1.
                cb1_customFile2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile2.Option1.OptionNumber;
                if (cb1_customFile2.SelectedIndex == -1)
                {
                    cb1_customFile2.Text = cGlobal.oOrganizeSettings.CustomFile2.Option1.Customtext;
                }
                
                cb2_customFile2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile2.Option2.OptionNumber;
                if (cb2_customFile2.SelectedIndex == -1)
                {
                    cb2_customFile2.Text = cGlobal.oOrganizeSettings.CustomFile2.Option2.Customtext;
                }
                
                cb3_customFile2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile2.Option3.OptionNumber;
                if (cb3_customFile2.SelectedIndex == -1)
                {
                    cb3_customFile2.Text = cGlobal.oOrganizeSettings.CustomFile2.Option3.Customtext;
                }
                
                cb4_customFile2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile2.Option4.OptionNumber;
                if (cb4_customFile2.SelectedIndex == -1)
                {
                    cb4_customFile2.Text = cGlobal.oOrganizeSettings.CustomFile2.Option4.Customtext;
                }
                
                cb5_customFile2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile2.Option5.OptionNumber;
                if (cb5_customFile2.SelectedIndex == -1)
                {
                    cb5_customFile2.Text = cGlobal.oOrganizeSettings.CustomFile2.Option5.Customtext;
                }
                
                cb6_customFile2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile2.Option6.OptionNumber;
                if (cb6_customFile2.SelectedIndex == -1)
                {
                    cb6_customFile2.Text = cGlobal.oOrganizeSettings.CustomFile2.Option6.Customtext;
                }
                

                // The preview comes from the global pattern 2, with the same preview arguments as
                // tab 1.
                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(cGlobal.oOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                if (!string.IsNullOrEmpty(lblCustomFile2.Text)){
                    bTab2HadPattern = true;
                }
            
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so tabs 1 and 3 are unaffected by a
                // failure here.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-300414715 - -1778502838 ^ 1478060691), ex, false);
            }
        }
        #endregion

        #region <Tab3>

        private void resetCustomFile3()
        {
            try
            {
                // Same loading rules as resetCustomFile1, applied to pattern 3, its boxes and
                // bTab3HadPattern.
                if (cGlobal.oOrganizeSettings.CustomFile3 == null)
                {
                    // Creates the missing global pattern 3 in the same typed-text state.
                    cGlobal.oOrganizeSettings.CustomFile3 = new ClassDictionary.cCustomFile();
                    cGlobal.oOrganizeSettings.CustomFile3.Option1 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile3.Option2 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile3.Option3 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile3.Option4 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile3.Option5 = new ClassDictionary.cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFile3.Option6 = new ClassDictionary.cOption() { OptionNumber = -1 };
                }

                // Loads the six saved options of pattern 3 under the same rules.
                cb1_customFile3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile3.Option1.OptionNumber;
                if (cb1_customFile3.SelectedIndex == -1)
                {
                    cb1_customFile3.Text = cGlobal.oOrganizeSettings.CustomFile3.Option1.Customtext;
                }
                
                cb2_customFile3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile3.Option2.OptionNumber;
                if (cb2_customFile3.SelectedIndex == -1)
                {
                    cb2_customFile3.Text = cGlobal.oOrganizeSettings.CustomFile3.Option2.Customtext;
                }
                
                cb3_customFile3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile3.Option3.OptionNumber;
                if (cb3_customFile3.SelectedIndex == -1)
                {
                    cb3_customFile3.Text = cGlobal.oOrganizeSettings.CustomFile3.Option3.Customtext;
                }
                
                cb4_customFile3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile3.Option4.OptionNumber;
                if (cb4_customFile3.SelectedIndex == -1)
                {
                    cb4_customFile3.Text = cGlobal.oOrganizeSettings.CustomFile3.Option4.Customtext;
                }
                
                cb5_customFile3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile3.Option5.OptionNumber;
                if (cb5_customFile3.SelectedIndex == -1)
                {
                    cb5_customFile3.Text = cGlobal.oOrganizeSettings.CustomFile3.Option5.Customtext;
                }
                
                cb6_customFile3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFile3.Option6.OptionNumber;
                if (cb6_customFile3.SelectedIndex == -1)
                {
                    cb6_customFile3.Text = cGlobal.oOrganizeSettings.CustomFile3.Option6.Customtext;
                }
                
                // An empty result leaves bTab3HadPattern false. An empty preview on this tab then
                // stops ok() until a pattern is entered.
                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(cGlobal.oOrganizeSettings.CustomFile3, AppForms.oWizard.localOrganizeSettings, 4, 1);
                if (!string.IsNullOrEmpty(lblCustomFile3.Text)){
                    bTab3HadPattern = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, as for the other tabs.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-1635286515 >> 2 ^ -408854549), ex, false);
            }
        }
        #endregion

        #region <gui events>

        /// <summary>
        /// Handles the GotFocus event of the combo boxes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void hidetextChanged(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached, in Load, only to the eighteen combo
            // boxes.
            ComboBox cb = (ComboBox)sender;
            hideMaxLengthError(cb);
        }

        /// <summary>
        /// Hides the max length error.
        /// </summary>
        /// <param name="cb">The cb.</param>
        private void hideMaxLengthError(ComboBox cb)
        {
            // Every box has MaxLength 40 in the designer, so the label shows exactly when the box
            // is full. Example: 40 characters show it and 39 hide it. The label is shared, so the
            // box that most recently changed or gained focus decides whether it is visible.
            if (cb.Text.Length == cb.MaxLength)
            {
                lblError.Visible = true;
            }
            else
            {
                lblError.Visible = false;
            }
        }

        #endregion

        #region <tab1 events>

        /// <summary>
        /// Handles events of the cb1_customFile1_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb1_customFile1_textchanged(object sender, EventArgs e)
        {
            // sender is cb1_customFile1 itself, since the designer attaches this handler to that
            // box only. cb is used only for the length check.
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Writes into the wizard's local pattern, not the global one; the global pattern
                // changes only when ok() clones the local patterns. If the local CustomFile1 is
                // null, this access throws and the catch logs it, leaving the preview unchanged.
                AppForms.oWizard.localOrganizeSettings.CustomFile1.Option1.OptionNumber = cb1_customFile1.SelectedIndex;

                // Index -1 means the text was typed, so it is kept as Customtext. A list pick
                // stores an empty Customtext, so old typed text cannot linger beside an option
                // number. Example: picking the third entry stores OptionNumber 2 and Customtext
                // empty.
                if (cb1_customFile1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option1.Customtext = cb1_customFile1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option1.Customtext = string.Empty;
                }

                // The preview is rebuilt from the whole local pattern after each edit, so it
                // always reflects all six options together. ok(), pathContainsInvildChars and the
                // Enter key all read this label text.
                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
                // Runs after the preview update, so the shared error label reflects the box that
                // was just edited.
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                // Errors are logged and not shown, so a failed edit leaves the previous preview on
                // screen.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(778409724 ^ 883221554 ^ 448908646), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb2_customFile1_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb2_customFile1_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps as cb1_customFile1_textchanged, for option 2 of pattern 1.
                AppForms.oWizard.localOrganizeSettings.CustomFile1.Option2.OptionNumber = cb2_customFile1.SelectedIndex;

                if (cb2_customFile1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option2.Customtext = cb2_customFile1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option2.Customtext = string.Empty;
                }

                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-1899440198 ^ -1899468712), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb3_customFile1_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb3_customFile1_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 3 of pattern 1.
                AppForms.oWizard.localOrganizeSettings.CustomFile1.Option3.OptionNumber = cb3_customFile1.SelectedIndex;

                if (cb3_customFile1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option3.Customtext = cb3_customFile1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option3.Customtext = string.Empty;
                }

                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(1489117012 ^ 1489166152), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb4_customFile1_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb4_customFile1_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 4 of pattern 1.
                AppForms.oWizard.localOrganizeSettings.CustomFile1.Option4.OptionNumber = cb4_customFile1.SelectedIndex;

                if (cb4_customFile1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option4.Customtext = cb4_customFile1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option4.Customtext = string.Empty;
                }

                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(~1821360175 ^ -1821311098), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb5_customFile1_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb5_customFile1_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 5 of pattern 1.
                AppForms.oWizard.localOrganizeSettings.CustomFile1.Option5.OptionNumber = cb5_customFile1.SelectedIndex;

                if (cb5_customFile1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option5.Customtext = cb5_customFile1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option5.Customtext = string.Empty;
                }

                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-1068317589 ^ -1068366597), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb6_customFile1_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb6_customFile1_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 6 of pattern 1.
                AppForms.oWizard.localOrganizeSettings.CustomFile1.Option6.OptionNumber = cb6_customFile1.SelectedIndex;

                if (cb6_customFile1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option6.Customtext = cb6_customFile1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile1.Option6.Customtext = string.Empty;
                }

                lblCustomFile1.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile1, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-480782439 ^ -480831661), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClear_File1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnPresetFileName1_Click(object sender, EventArgs e)
        {
            // Clearing the boxes raises TextChanged for each box whose text was not already empty.
            // Those handlers write -1 and empty text into the local pattern and rebuild the
            // preview as they go; the reset then leaves the preview empty.
            resetCustomFileSettings1();

            // Empties the global display string for pattern 1. ok() recomputes all three strings
            // from the local patterns in any case.
            cGlobal.CustomFileString1 = "";
            // Resets the global file-name type to 0, the first fixed name. Nothing here saves the
            // settings, so the change stays in memory until a save such as the one in ok().
            cGlobal.oOrganizeSettings.FileName.FileNameType.EnumIndex = 0;

            cGlobal.CustomFileString1 = "";

            // The local options are also written directly, because boxes that were already empty
            // raise no TextChanged and would otherwise keep their old values. After the reset
            // every SelectedIndex is -1, so each option becomes -1 with empty text. The global
            // pattern 1 is untouched until ok() copies the local one over it.
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option1.OptionNumber = cb1_customFile1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option1.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option2.OptionNumber = cb2_customFile1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option2.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option3.OptionNumber = cb3_customFile1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option3.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option4.OptionNumber = cb4_customFile1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option4.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option5.OptionNumber = cb5_customFile1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option5.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option6.OptionNumber = cb6_customFile1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile1.Option6.Customtext = string.Empty;
        }

        /// <summary>
        /// Resets the custom file settings1.
        /// </summary>
        private void resetCustomFileSettings1()
        {
            // Selection and text are both cleared. Each assignment that changes the visible text
            // raises TextChanged, so the tab's handlers run during this reset.
            cb1_customFile1.SelectedIndex = -1;
            cb2_customFile1.SelectedIndex = -1;
            cb3_customFile1.SelectedIndex = -1;
            cb4_customFile1.SelectedIndex = -1;
            cb5_customFile1.SelectedIndex = -1;
            cb6_customFile1.SelectedIndex = -1;

            // Text is emptied after the selection, so typed text is also removed.
            cb1_customFile1.Text = "";
            cb2_customFile1.Text = "";
            cb3_customFile1.Text = "";
            cb4_customFile1.Text = "";
            cb5_customFile1.Text = "";
            cb6_customFile1.Text = "";
            // An empty preview is what ok() and the Enter key treat as no pattern on this tab.
            lblCustomFile1.Text = "";
        }
        #endregion

        #region <tab2 events>

        /// <summary>
        /// Handles events of the cb1_customFile2_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb1_customFile2_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps as the tab 1 handlers, writing to the local CustomFile2 and
                // rebuilding lblCustomFile2.
                AppForms.oWizard.localOrganizeSettings.CustomFile2.Option1.OptionNumber = cb1_customFile2.SelectedIndex;

                if (cb1_customFile2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option1.Customtext = cb1_customFile2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option1.Customtext = string.Empty;
                }

                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }

            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-960266824 ^ -960250692), excep1, false);
            }
            finally
            {
                cb = null;
            }

        }

        /// <summary>
        /// Handles events of the cb2_customFile2_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb2_customFile2_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 2 of pattern 2.
                AppForms.oWizard.localOrganizeSettings.CustomFile2.Option2.OptionNumber = cb2_customFile2.SelectedIndex;

                if (cb2_customFile2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option2.Customtext = cb2_customFile2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option2.Customtext = string.Empty;
                }

                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(unchecked(-339050399 - 2130907387) ^ 1825025624), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb3_customFile2_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb3_customFile2_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 3 of pattern 2.
                AppForms.oWizard.localOrganizeSettings.CustomFile2.Option3.OptionNumber = cb3_customFile2.SelectedIndex;

                if (cb3_customFile2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option3.Customtext = cb3_customFile2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option3.Customtext = string.Empty;
                }

                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(183257185 ^ 183273753), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb4_customFile2_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb4_customFile2_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 4 of pattern 2.
                AppForms.oWizard.localOrganizeSettings.CustomFile2.Option4.OptionNumber = cb4_customFile2.SelectedIndex;

                if (cb4_customFile2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option4.Customtext = cb4_customFile2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option4.Customtext = string.Empty;
                }

                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-871926445 ^ -190281364 ^ 951008653), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb5_customFile2_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb5_customFile2_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 5 of pattern 2.
                AppForms.oWizard.localOrganizeSettings.CustomFile2.Option5.OptionNumber = cb5_customFile2.SelectedIndex;

                if (cb5_customFile2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option5.Customtext = cb5_customFile2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option5.Customtext = string.Empty;
                }

                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-1675548945 ^ -1675499773), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of cb6_customFile2_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb6_customFile2_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 6 of pattern 2.
                AppForms.oWizard.localOrganizeSettings.CustomFile2.Option6.OptionNumber = cb6_customFile2.SelectedIndex;

                if (cb6_customFile2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option6.Customtext = cb6_customFile2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile2.Option6.Customtext = string.Empty;
                }

                lblCustomFile2.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile2, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-1956690436 ^ -1956673574), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClear_File2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnPresetFileName2_Click(object sender, EventArgs e)
        {
            // Clears tab 2 the same way as btnPresetFileName1_Click, including the handler writes
            // for boxes whose text changes.
            resetCustomFileSettings2();
            cGlobal.oOrganizeSettings.FileName.FileNameType.EnumIndex = 0;
            cGlobal.CustomFileString2 = "";
            // Unlike the tab 1 and tab 3 clear buttons, this one saves the global settings to XML
            // at once, so the FileNameType reset to 0 is stored even if the dialog is later
            // cancelled. The global CustomFile2 is still unchanged at this point, so the saved
            // file keeps the old pattern 2 until ok() runs.
            csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);

            // Written directly for boxes that raised no TextChanged, as in
            // btnPresetFileName1_Click. Each option becomes -1 with empty text.
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option1.OptionNumber = cb1_customFile2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option1.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option2.OptionNumber = cb2_customFile2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option2.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option3.OptionNumber = cb3_customFile2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option3.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option4.OptionNumber = cb4_customFile2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option4.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option5.OptionNumber = cb5_customFile2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option5.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option6.OptionNumber = cb6_customFile2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile2.Option6.Customtext = string.Empty;
        }

        /// <summary>
        /// Resets the custom file settings2.
        /// </summary>
        private void resetCustomFileSettings2()
        {
            // Same reset as resetCustomFileSettings1, for the boxes and preview of tab 2.
            cb1_customFile2.SelectedIndex = -1;
            cb2_customFile2.SelectedIndex = -1;
            cb3_customFile2.SelectedIndex = -1;
            cb4_customFile2.SelectedIndex = -1;
            cb5_customFile2.SelectedIndex = -1;
            cb6_customFile2.SelectedIndex = -1;

            cb1_customFile2.Text = "";
            cb2_customFile2.Text = "";
            cb3_customFile2.Text = "";
            cb4_customFile2.Text = "";
            cb5_customFile2.Text = "";
            cb6_customFile2.Text = "";
            lblCustomFile2.Text = "";
        }
        #endregion

        #region <tab3 events>

        /// <summary>
        /// Handles events of the cb1_customFile3_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb1_customFile3_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps as the tab 1 handlers, writing to the local CustomFile3 and
                // rebuilding lblCustomFile3.
                AppForms.oWizard.localOrganizeSettings.CustomFile3.Option1.OptionNumber = cb1_customFile3.SelectedIndex;

                if (cb1_customFile3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option1.Customtext = cb1_customFile3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option1.Customtext = string.Empty;
                }

                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile3, cGlobal.oOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(1192910219 + 517613405 ^ 1710507656), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb2_customFile3_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb2_customFile3_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 2 of pattern 3.
                AppForms.oWizard.localOrganizeSettings.CustomFile3.Option2.OptionNumber = cb2_customFile3.SelectedIndex;

                if (cb2_customFile3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option2.Customtext = cb2_customFile3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option2.Customtext = string.Empty;
                }

                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile3, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(119056890 << 2 ^ 476210546), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb3_customFile3_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb3_customFile3_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 3 of pattern 3.
                AppForms.oWizard.localOrganizeSettings.CustomFile3.Option3.OptionNumber = cb3_customFile3.SelectedIndex;

                if (cb3_customFile3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option3.Customtext = cb3_customFile3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option3.Customtext = string.Empty;
                }

                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile3, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(1964912914 ^ 1964962758), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb4_customFile3_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb4_customFile3_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 4 of pattern 3.
                AppForms.oWizard.localOrganizeSettings.CustomFile3.Option4.OptionNumber = cb4_customFile3.SelectedIndex;

                if (cb4_customFile3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option4.Customtext = cb4_customFile3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option4.Customtext = string.Empty;
                }

                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile3, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(~-1057013504 ^ 1056996849), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb5_customFile3_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb5_customFile3_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 5 of pattern 3.
                AppForms.oWizard.localOrganizeSettings.CustomFile3.Option5.OptionNumber = cb5_customFile3.SelectedIndex;

                if (cb5_customFile3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option5.Customtext = cb5_customFile3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option5.Customtext = string.Empty;
                }

                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile3, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-579142269 << 3 ^ -338219184), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles events of the cb6_customFile3_textchanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cb6_customFile3_textchanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            try
            {
                // Same steps, for option 6 of pattern 3.
                AppForms.oWizard.localOrganizeSettings.CustomFile3.Option6.OptionNumber = cb6_customFile3.SelectedIndex;

                if (cb6_customFile3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option6.Customtext = cb6_customFile3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFile3.Option6.Customtext = string.Empty;
                }

                lblCustomFile3.Text = ClassDictionary.cSettingFunctions.GetCustomFileNameSampleString(AppForms.oWizard.localOrganizeSettings.CustomFile3, AppForms.oWizard.localOrganizeSettings, 4, 1);
                hideMaxLengthError(cb);
            }
            catch (Exception excep1)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(1652502502 ^ 1652550756), excep1, false);
            }
            finally
            {
                cb = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClear_File3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnPresetFileName3_Click(object sender, EventArgs e)
        {
            // Clears tab 3 like btnPresetFileName1_Click, without saving to XML.
            resetCustomFileSettings3();
            cGlobal.oOrganizeSettings.FileName.FileNameType.EnumIndex = 0;
            cGlobal.CustomFileString3 = "";

            // Written directly for boxes that raised no TextChanged; each option becomes -1 with
            // empty text.
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option1.OptionNumber = cb1_customFile3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option1.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option2.OptionNumber = cb2_customFile3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option2.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option3.OptionNumber = cb3_customFile3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option3.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option4.OptionNumber = cb4_customFile3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option4.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option5.OptionNumber = cb5_customFile3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option5.Customtext = string.Empty;
            
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option6.OptionNumber = cb6_customFile3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFile3.Option6.Customtext = string.Empty;
        }

        /// <summary>
        /// Resets the custom file settings3.
        /// </summary>
        private void resetCustomFileSettings3()
        {
            // Same reset as resetCustomFileSettings1, for the boxes and preview of tab 3.
            cb1_customFile3.SelectedIndex = -1;
            cb2_customFile3.SelectedIndex = -1;
            cb3_customFile3.SelectedIndex = -1;
            cb4_customFile3.SelectedIndex = -1;
            cb5_customFile3.SelectedIndex = -1;
            cb6_customFile3.SelectedIndex = -1;

            cb1_customFile3.Text = "";
            cb2_customFile3.Text = "";
            cb3_customFile3.Text = "";
            cb4_customFile3.Text = "";
            cb5_customFile3.Text = "";
            cb6_customFile3.Text = "";
            lblCustomFile3.Text = "";
        }

        #endregion
        /// <summary>
        /// Handles the Click event of the ok button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ok(object sender, EventArgs e)
        {
            // Stays -1 unless the selected tab's custom string is added to cb_FileName below, in
            // which case it holds that entry's index.
            int cbFilterSelectedIndex = -1;
            // Controls[0] of the selected page is its preview label, so this is the selected tab's
            // preview passed through FileFunctions.RemoveEndBackSlashIfIsFirstChar and used only
            // for the emptiness test.
            string errorMsg = FileFunctions.RemoveEndBackSlashIfIsFirstChar(tabCtrl_file.SelectedTab.Controls[0].Text);
            int index = tabCtrl_file.SelectedIndex;
            // Only the selected tab's emptiness is tested here. Each return leaves the dialog open
            // with no message and saves nothing.
            switch (index)
            {
                case 0:
                    if ((AppFunctions.IsEmptyOrWhiteSpace(errorMsg)) && !bTab1HadPattern){
                        return;
                    }
                    break;
                case 1:
                    if ((AppFunctions.IsEmptyOrWhiteSpace(errorMsg)) && !bTab2HadPattern){
                        return;
                    }
                    break;
                case 2:
                    if ((AppFunctions.IsEmptyOrWhiteSpace(errorMsg)) && !bTab3HadPattern){
                        return;
                    }
                    break;
            }

            // pathContainsInvildChars returns true when the preview is allowed, so the negation
            // stops here on a preview with characters file names cannot hold. That method has
            // already shown its message.
            if (!pathContainsInvildChars())
            {
                return;
            }
            

            // All three previews are checked, not only the selected one, so a bad pattern on
            // another tab also blocks OK. Because && binds tighter than ||, each line is one tab's
            // test: a non-empty preview that lacks its resolved marker string fails, and an empty
            // preview passes.
            if (lblCustomFile1.Text != "" && lblCustomFile1.Text.IndexOf(ResourceStringResolver.Resolve(-656849174 ^ -328172587 ^ 883555971)) == -1 || 
                lblCustomFile2.Text != "" && lblCustomFile2.Text.IndexOf(ResourceStringResolver.Resolve(-1675548945 ^ -1675500205)) == -1 || 
                lblCustomFile3.Text!="" && lblCustomFile3.Text.IndexOf(ResourceStringResolver.Resolve(1964912914 ^ 1964962478)) == -1)
            {
                // Nothing is saved and the dialog stays open after the message.
                MessageBox.Show(cResourceManager.LoadString(ResourceStringResolver.Resolve(160397467 - -1151024012 ^ 1311406063)));
                return;
            }
            // Measured on the raw preview, not on errorMsg. A preview of 121 or more characters
            // asks for confirmation, and one of 120 passes with no prompt.
            if (tabCtrl_file.SelectedTab.Controls[0].Text.Length > 120)
            {
                // The warning is owned by the wizard window and titled with
                // cGlobal.GetProductNameFromDesc. Cancel returns with nothing saved, and OK
                // carries on.
                if (MessageBoxEx.Show((IWin32Window)AppForms.oWizard, cResourceManager.LoadString(ResourceStringResolver.Resolve(832948807 - 275483617 ^ 557514128)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The global patterns are replaced by ExtensionMethods.Clone results of the local
            // ones. When the local settings are null this step is skipped, but the save below
            // still runs.
            if (AppForms.oWizard.localOrganizeSettings != null)
            {
                cGlobal.oOrganizeSettings.CustomFile1 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(AppForms.oWizard.localOrganizeSettings.CustomFile1);
                cGlobal.oOrganizeSettings.CustomFile2 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(AppForms.oWizard.localOrganizeSettings.CustomFile2);
                cGlobal.oOrganizeSettings.CustomFile3 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(AppForms.oWizard.localOrganizeSettings.CustomFile3);
            }

            // Saves the global settings, including any FileNameType reset made earlier by a clear
            // button.
            csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);

            // cb_FileName is rebuilt from scratch, so its old selection is lost and is set again
            // at the end of this method.
            AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Clear();
            // The six fixed names always take indexes 0 to 5.
            for (int i = 0; i < 6; i++)
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Add(OrganizeFileName[i]);
            }

            // Display strings come from the local patterns. An empty string means that pattern
            // gets no entry in cb_FileName.
            cGlobal.CustomFileString1 = ClassDictionary.cSettingFunctions.GetFileComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFile1);
            cGlobal.CustomFileString2 = ClassDictionary.cSettingFunctions.GetFileComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFile2);
            cGlobal.CustomFileString3 = ClassDictionary.cSettingFunctions.GetFileComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFile3);
           
            // Custom entries follow in pattern order 1, 2, 3, and each one's index is Count - 1
            // right after its Add. Example: if strings 1 and 3 are non-empty and tab 3 is
            // selected, pattern 1 lands at 6 and pattern 3 at 7, so cbFilterSelectedIndex becomes
            // 7.
            if (cGlobal.CustomFileString1 != "")
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Add(cGlobal.CustomFileString1);
                if (tabCtrl_file.SelectedIndex == 0){
                    cbFilterSelectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Count - 1;
                }
            }

            // Pattern 2's index depends on whether pattern 1 was added: 6 if it was not, 7 if it
            // was.
            if (cGlobal.CustomFileString2 != "")
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Add(cGlobal.CustomFileString2);
                if (tabCtrl_file.SelectedIndex == 1){
                    cbFilterSelectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Count - 1;
                }
            }

            // Pattern 3 lands at 6, 7 or 8, depending on how many earlier patterns were added.
            if (cGlobal.CustomFileString3 != "")
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Add(cGlobal.CustomFileString3);
                if (tabCtrl_file.SelectedIndex == 2){
                    cbFilterSelectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Count - 1;
                }
            }

            // Restores the local FileNameType index when it still exists in the rebuilt list, and
            // falls back to 0 otherwise. Example: EnumIndex 8 with only 8 entries (indexes 0 to 7)
            // selects 0.
            if (AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex > AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.Items.Count - 1){
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.SelectedIndex = 0;
            }
            else{
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.SelectedIndex = AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex;
            }

            // A non-empty pattern on the selected tab overrides the earlier selection, so
            // confirming a tab selects its pattern in the wizard.
            if (cbFilterSelectedIndex != -1)
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_FileName.SelectedIndex = cbFilterSelectedIndex;
            }
            // Closing raises FormClosing, which blanks the previews. If its restore runs, it
            // copies back the global patterns that were just cloned from the local copy, so the
            // confirmed values remain.
            Close();
        }

        /// <summary>
        /// Handles the Click event of the btn_cancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void cancel_button_Click(object sender, EventArgs e)
        {
            // The designer sets this button's DialogResult to Cancel. This handler only restores
            // the local patterns.
            try
            {
                // Without a local settings object there is nothing to restore.
                if (AppForms.oWizard.localOrganizeSettings == null)
                {
                    return;
                }

                // Replaces the local patterns with ExtensionMethods.Clone results of the global
                // ones, discarding every pattern edit made since the last OK. The global
                // FileNameType and display strings set by the clear buttons are not restored here.
                AppForms.oWizard.localOrganizeSettings.CustomFile1 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(cGlobal.oOrganizeSettings.CustomFile1);
                AppForms.oWizard.localOrganizeSettings.CustomFile2 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(cGlobal.oOrganizeSettings.CustomFile2);
                AppForms.oWizard.localOrganizeSettings.CustomFile3 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(cGlobal.oOrganizeSettings.CustomFile3);
            }
            catch (Exception ex)
            {
                // A failed restore is logged and not shown.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(-1466048132 ^ -1466096290), ex, false);
            }
        }

        /// <summary>
        /// Checks the text of the selected tab for characters not allowed in file names.
        /// </summary>
        /// <returns>true if the text is allowed; otherwise false.</returns>
        private bool pathContainsInvildChars()
        {
            // Returns true when the selected tab's preview may be used as a file name, and false
            // when it may not or when the check throws.
            try
            {
                // An empty preview has nothing to check and counts as allowed.
                if (!string.IsNullOrEmpty(tabCtrl_file.SelectedTab.Controls[0].Text))
                {
                    // Path.GetInvalidFileNameChars includes the path separators, so a preview
                    // holding a slash or backslash is rejected as well. Example: typed text 12:30
                    // puts a colon into the preview, which fails here on Windows.
                    if ((tabCtrl_file.SelectedTab.Controls[0].Text.IndexOfAny(Path.GetInvalidFileNameChars())) >= 0)
                    {
                        MessageBox.Show(cResourceManager.LoadString(ResourceStringResolver.Resolve(832948807 - 275483617 ^ 557513244)), cResourceManager.LoadString(ResourceStringResolver.Resolve(-1405754910 ^ -1405769952)));
                        // The message has already been shown; both callers only need the false
                        // result.
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(ResourceStringResolver.Resolve(1032561491 << 5 ^ -1317753128), ex, false);
                // Any exception counts as not allowed, which blocks OK and cancels the tab switch.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles OnDeselecting event of the tabCtrl_file control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TabControlCancelEventArgs" /> instance containing the event data.</param>
        private void tabCtrl_file_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // During Deselecting, SelectedTab is still the tab being left, so its preview is the
            // one checked. Cancelling keeps the user on that tab until the invalid characters are
            // removed.
            if (!pathContainsInvildChars())
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Handles the FormClosing event of the frmWizardCustomFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs" /> instance containing the event data.</param>
        private void frmWizardCustomFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The previews are blanked whatever the close reason.
            lblCustomFile1.Text = "";
            lblCustomFile2.Text = "";
            lblCustomFile3.Text = "";

            // Only a close with reason UserClosing restores the local patterns; other close
            // reasons leave the local copy as it is.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                try
                {
                    // Without a local settings object there is nothing to restore.
                    if (AppForms.oWizard.localOrganizeSettings == null)
                    {
                        return;
                    }

                    // Same restore as cancel_button_Click. After ok() the global patterns were
                    // just set from the local ones, so the restored values match what was
                    // confirmed.
                    AppForms.oWizard.localOrganizeSettings.CustomFile1 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(cGlobal.oOrganizeSettings.CustomFile1);
                    AppForms.oWizard.localOrganizeSettings.CustomFile2 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(cGlobal.oOrganizeSettings.CustomFile2);
                    AppForms.oWizard.localOrganizeSettings.CustomFile3 = ExtensionMethods.Clone<ClassDictionary.cCustomFile>(cGlobal.oOrganizeSettings.CustomFile3);
                }
                catch (Exception ex)
                {
                    // A failed restore is logged and does not stop the form from closing.
                    PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException( ResourceStringResolver.Resolve(1230557808 ^ 1230509650), ex, false);
                }
            }
        }

        /// <summary>
        /// Handles events of KeyPress of the file controls.        
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyPressEventArgs" /> instance containing the event data.</param>
        private void ComboBoxFile_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in any of the eighteen boxes acts as the OK button. It does so only when the
            // selected tab's preview is non-empty, so on a tab whose preview was cleared the key
            // does nothing even where ok() itself would accept the empty preview.
            if (e.KeyChar == (char)Keys.Return) {
                if (string.IsNullOrEmpty(tabCtrl_file.SelectedTab.Controls[0].Text)) {
                    return;
                }
                // ok ignores its sender and event arguments, so passing null for both is accepted.
                ok(null, null);
            }
        }
        #endregion
    }
}
