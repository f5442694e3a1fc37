/*
 * Dialog for building up to three custom subfolder-name patterns, one per tab, each from six
 * editable combo boxes that hold either a listed token or free text. On load it fills the combos
 * with ten localized token labels, then copies the saved patterns from cGlobal.oOrganizeSettings
 * into them. Each TextChanged handler writes its combo's index and text into
 * AppForms.oWizard.localOrganizeSettings and refreshes that tab's preview label. OK validates the
 * current tab's preview, copies the working patterns into cGlobal, saves them to XML, rebuilds the
 * wizard's subfolder-format list and closes; Cancel and a user close restore the working patterns
 * from cGlobal.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;

using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using QuareRel;

namespace PhotoOrganizer
{
    /// <summary>
    /// The form keeps two copies of the three patterns: the working copy on
    /// AppForms.oWizard.localOrganizeSettings, which every edit writes to, and the saved copy on
    /// cGlobal.oOrganizeSettings, which only btnOk_Click replaces. Cancel and a user close rebuild
    /// the working copy from the saved one.
    /// </summary>
    public class frmWizardCustomFolder : Form
    {
        #region Variables

        /// <summary>
        /// One menu object shared by all eighteen pattern combos; no items are added to it in this
        /// class.
        /// </summary>
        private ContextMenu _MyContextMenu = new ContextMenu();

        /// <summary>
        /// The five fixed entries that btnOk_Click puts at indices 0 to 4 of the wizard's
        /// cb_subfolderFormat, ahead of any custom patterns. The loop there counts to 5, so that
        /// count must match the length of this array.
        /// </summary>
        string[] strArrPictureFormats = { QuareRel.Engine.cResourceManager.LoadString("Enum_Year_Month"), QuareRel.Engine.cResourceManager.LoadString("Enum_YearMonth"),
                                              QuareRel.Engine.cResourceManager.LoadString("Enum_Year"), QuareRel.Engine.cResourceManager.LoadString("Enum_Month"),
                                              QuareRel.Engine.cResourceManager.LoadString("Enum_Custom") 
                                        };

        #region ""Latest Color Rule" Changed Variables ""

        /// <summary>
        /// Set at load when the first tab's saved pattern gives a non-empty preview. btnOk_Click
        /// then accepts that tab even when its current preview is empty. Once set it stays true for
        /// the life of the form, because nothing in this class resets it; the Clear button does not
        /// reset it either.
        /// </summary>
        private Boolean bol1StFolderCustomSelected;
        /// <summary>
        /// Same rule as the first-tab flag, for the second tab; read in case 1 of btnOk_Click.
        /// </summary>
        private Boolean bol2NDFolderCustomSelected;
        /// <summary>
        /// Same rule as the first-tab flag, for the third tab; read in case 2 of btnOk_Click.
        /// </summary>
        private Boolean bol3RDFolderCustomSelected;

        #endregion

        #endregion

        #region Contructors & Load

        /// <summary>
        /// Localized captions are set here rather than in InitializeComponent, and the focus
        /// handler is hooked up here because the designer wires only TextChanged and KeyPress.
        /// </summary>
        public frmWizardCustomFolder()
        {
            InitializeComponent();

            // All three tabs share one explanatory text, so a single chained assignment fills the
            // three info labels.
            lblSubFolderInfo.Text = lblSubFolderInfo2.Text = lblSubFolderInfo3.Text = QuareRel.Engine.cResourceManager.LoadString("frmWizardCustomFolder_lblSubFolderInfo");

            tabPage1.Text = QuareRel.Engine.cResourceManager.LoadString("Enum_1stFolder");
            tabPage2.Text = QuareRel.Engine.cResourceManager.LoadString("Enum_2ndFolder");
            tabPage3.Text = QuareRel.Engine.cResourceManager.LoadString("Enum_3rdFolder");

            // lblError starts hidden (see InitializeComponent); UpdateLabelError only toggles its
            // visibility, so the text must be in place before that.
            lblError.Text = QuareRel.Engine.cResourceManager.LoadString("Invalide_Custom_Folder_Name"); 
            
            // Union removes duplicates, so each combo on the three tab pages gets exactly one
            // GotFocus subscription even if the sequences overlapped.
            foreach (ComboBox cb in tabPage1.Controls.OfType<ComboBox>().Union(tabPage2.Controls.OfType<ComboBox>()).Union(tabPage3.Controls.OfType<ComboBox>()))
            {
                cb.GotFocus += ColorRulesCombo_GotFocus;
            }
        }

        /// <summary>
        /// Runs in a fixed order: the item lists are filled first, then each tab is cleared, and
        /// only then are the saved values loaded. Assigning SelectedIndex to a combo with no items
        /// would throw for any index other than -1.
        /// </summary>
        private void frmWizardCustomFolder_Load(object sender, EventArgs e)
        {
            try
            {
                // Must come first, because UpdateCustomNControlIndex assigns stored option numbers
                // from 0 to 9 as SelectedIndex, and those need the ten items to exist.
                AddItemsInCustomFolderCombobox();

                //---Custom1

                ResetCustomFolder1Settings();
                // Clearing the first tab before loading it means any option that the load leaves
                // untouched after an exception shows blank rather than a leftover value.
                UpdateCustom1ControlIndex();

                //---Custom2

                ResetFilterControl2();

                UpdateCustom2ControlIndex();

                //---Custom3

                ResetFilterControl3();

                UpdateCustom3ControlIndex();
            }
            catch (Exception ex)
            {
                // A single try covers the whole sequence, so an exception while filling the item
                // lists skips the reset and load of all three tabs; the error is only logged and
                // the form still opens.
                cGlobalSettings.oLogger.WriteLogException("frmWizardCustomFolder_Load", ex);
            }
        }

        /// <summary>
        /// Gives all eighteen pattern combos the same ten localized token labels in the same order.
        /// An option's stored OptionNumber is the position in this list.
        /// </summary>
        private void AddItemsInCustomFolderCombobox()
        {
            // Six combos per tab, in tab order 1, 2, 3; the cbN prefix is the option slot (Option1
            // to Option6) that the matching TextChanged handler writes.
            ComboBox[] customFolderCombo = new[] {cb1_customFolder1,cb2_customFolder1,cb3_customFolder1,cb4_customFolder1,cb5_customFolder1,cb6_customFolder1,
            cb1_customFolder2,cb2_customFolder2,cb3_customFolder2,cb4_customFolder2,cb5_customFolder2,cb6_customFolder2,
            cb1_customFolder3,cb2_customFolder3,cb3_customFolder3,cb4_customFolder3,cb5_customFolder3,cb6_customFolder3};

            // Ten entries, so valid list indices are 0 to 9. Reordering or inserting entries
            // changes what every stored OptionNumber refers to.
            string[] customBasicAdvanceAndSettings = {
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Year"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Month"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Day"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_EverythingBetween"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Hour"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Minute"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Second"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Menu_24H"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Menu_Component"),
                                           QuareRel.Engine.cResourceManager.LoadString("frmOrganizeSettings_lbl_Menu_OnlyVisibleText")
                                       };

            foreach (var t in customFolderCombo)
            {
                // AddRange appends to the combo's list; calling this method a second time on the
                // same form would double each list to twenty entries.
                t.Items.AddRange(customBasicAdvanceAndSettings);

                // Every combo is given the same menu instance.
                t.ContextMenu = _MyContextMenu;
            }
        }

        #endregion

        #region Update Controls

        /// <summary>
        /// Copies the saved first pattern from cGlobal into the six first-tab combos. A stored
        /// OptionNumber of -1 means free text, so Customtext is shown instead of a list item. The
        /// assignments raise the combos' TextChanged handlers whenever the text changes, and those
        /// handlers copy the same values into the working settings.
        /// </summary>
        private void UpdateCustom1ControlIndex()
        {
            try
            {
                // With no saved pattern, a blank one is created in cGlobal so the six reads below
                // never hit null. OptionNumber -1 gives an unselected combo, and the empty preview
                // leaves bol1StFolderCustomSelected false.
                if (cGlobal.oOrganizeSettings.CustomFolder1 == null)
                {
                    cGlobal.oOrganizeSettings.CustomFolder1 = new cCustomFolder();
                    cGlobal.oOrganizeSettings.CustomFolder1.Option1 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder1.Option2 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder1.Option3 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder1.Option4 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder1.Option5 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder1.Option6 = new cOption() { OptionNumber = -1 };
                }

                // A stored OptionNumber outside -1 to 9 makes this assignment throw
                // ArgumentOutOfRangeException. The catch below logs it, and the remaining
                // first-tab combos keep their cleared state.
                cb1_customFolder1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder1.Option1.OptionNumber;
                if (cb1_customFolder1.SelectedIndex == -1)
                {
                    // Only reached when nothing is selected, so free text never overwrites a
                    // chosen list item. Example: OptionNumber -1 with a Customtext value places
                    // that text in the edit box as typed.
                    cb1_customFolder1.Text = cGlobal.oOrganizeSettings.CustomFolder1.Option1.Customtext;
                }

                cb2_customFolder1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder1.Option2.OptionNumber;
                if (cb2_customFolder1.SelectedIndex == -1)
                {
                    cb2_customFolder1.Text = cGlobal.oOrganizeSettings.CustomFolder1.Option2.Customtext;
                }

                cb3_customFolder1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder1.Option3.OptionNumber;
                if (cb3_customFolder1.SelectedIndex == -1)
                {
                    cb3_customFolder1.Text = cGlobal.oOrganizeSettings.CustomFolder1.Option3.Customtext;
                }

                cb4_customFolder1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder1.Option4.OptionNumber;
                if (cb4_customFolder1.SelectedIndex == -1)
                {
                    cb4_customFolder1.Text = cGlobal.oOrganizeSettings.CustomFolder1.Option4.Customtext;
                }

                cb5_customFolder1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder1.Option5.OptionNumber;
                if (cb5_customFolder1.SelectedIndex == -1)
                {
                    cb5_customFolder1.Text = cGlobal.oOrganizeSettings.CustomFolder1.Option5.Customtext;
                }

                cb6_customFolder1.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder1.Option6.OptionNumber;

                if (cb6_customFolder1.SelectedIndex == -1)
                {
                    cb6_customFolder1.Text = cGlobal.oOrganizeSettings.CustomFolder1.Option6.Customtext;
                }

                // The preview is computed from the working copy, not from cGlobal, and the combo
                // assignments above have already fed their values into it through the TextChanged
                // handlers.
                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);
                
                // A non-empty preview at load marks the saved first pattern as usable, which lets
                // btnOk_Click accept this tab even after its preview is emptied.
                if (!string.IsNullOrEmpty(lblCustom1.Text))
                {
                    bol1StFolderCustomSelected = true;
                }
            }
            catch (Exception ex)
            {
                // Logging only; the flag and the preview keep whatever state they had reached
                // before the failure.
                cGlobalSettings.oLogger.WriteLogException("UpdateCustom1ControlIndex", ex);
            }
        }

        /// <summary>
        /// Same load as UpdateCustom1ControlIndex, for cGlobal's CustomFolder2 and the second-tab
        /// combos, lblCustom2 and bol2NDFolderCustomSelected.
        /// </summary>
        private void UpdateCustom2ControlIndex()
        {
            try
            {
                // A blank second pattern with all six options at -1 is created when none is saved,
                // so the reads below always find an object.
                if (cGlobal.oOrganizeSettings.CustomFolder2 == null)
                {
                    cGlobal.oOrganizeSettings.CustomFolder2 = new cCustomFolder();
                    cGlobal.oOrganizeSettings.CustomFolder2.Option1 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder2.Option2 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder2.Option3 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder2.Option4 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder2.Option5 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder2.Option6 = new cOption() { OptionNumber = -1 };
                }

                // Valid range is -1 to 9; anything else throws, and the rest of this tab stays as
                // cleared at load.
                cb1_customFolder2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder2.Option1.OptionNumber;
                if (cb1_customFolder2.SelectedIndex == -1)
                {
                    cb1_customFolder2.Text = cGlobal.oOrganizeSettings.CustomFolder2.Option1.Customtext;
                }

                cb2_customFolder2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder2.Option2.OptionNumber;
                if (cb2_customFolder2.SelectedIndex == -1)
                {
                    cb2_customFolder2.Text = cGlobal.oOrganizeSettings.CustomFolder2.Option2.Customtext;
                }

                cb3_customFolder2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder2.Option3.OptionNumber;
                if (cb3_customFolder2.SelectedIndex == -1)
                {
                    cb3_customFolder2.Text = cGlobal.oOrganizeSettings.CustomFolder2.Option3.Customtext;
                }

                cb4_customFolder2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder2.Option4.OptionNumber;
                if (cb4_customFolder2.SelectedIndex == -1)
                {
                    cb4_customFolder2.Text = cGlobal.oOrganizeSettings.CustomFolder2.Option4.Customtext;
                }

                cb5_customFolder2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder2.Option5.OptionNumber;
                if (cb5_customFolder2.SelectedIndex == -1)
                {
                    cb5_customFolder2.Text = cGlobal.oOrganizeSettings.CustomFolder2.Option5.Customtext;
                }

                cb6_customFolder2.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder2.Option6.OptionNumber;
                if (cb6_customFolder2.SelectedIndex == -1)
                {
                    cb6_customFolder2.Text = cGlobal.oOrganizeSettings.CustomFolder2.Option6.Customtext;
                }

                // Preview built from the working copy's CustomFolder2, which the TextChanged
                // handlers have just updated.
                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
                if (!string.IsNullOrEmpty(lblCustom2.Text))
                {
                    // Lets btnOk_Click accept the second tab with an empty preview for the rest of
                    // this form's life.
                    bol2NDFolderCustomSelected = true;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateCustom2ControlIndex", ex);
            }
        }

        /// <summary>
        /// Same load as UpdateCustom1ControlIndex, for cGlobal's CustomFolder3 and the third-tab
        /// combos, lblCustom3 and bol3RDFolderCustomSelected.
        /// </summary>
        private void UpdateCustom3ControlIndex()
        {
            try
            {
                // A blank third pattern is created when none is saved, with each option at -1,
                // meaning nothing selected and no text.
                if (cGlobal.oOrganizeSettings.CustomFolder3 == null)
                {
                    cGlobal.oOrganizeSettings.CustomFolder3 = new cCustomFolder();
                    cGlobal.oOrganizeSettings.CustomFolder3.Option1 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder3.Option2 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder3.Option3 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder3.Option4 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder3.Option5 = new cOption() { OptionNumber = -1 };
                    cGlobal.oOrganizeSettings.CustomFolder3.Option6 = new cOption() { OptionNumber = -1 };
                }

                // A stored index outside -1 to 9 throws here and is only logged; the later
                // third-tab combos are then left blank.
                cb1_customFolder3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder3.Option1.OptionNumber;
                if (cb1_customFolder3.SelectedIndex == -1)
                {
                    cb1_customFolder3.Text = cGlobal.oOrganizeSettings.CustomFolder3.Option1.Customtext;
                }

                cb2_customFolder3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder3.Option2.OptionNumber;
                if (cb2_customFolder3.SelectedIndex == -1)
                {
                    cb2_customFolder3.Text = cGlobal.oOrganizeSettings.CustomFolder3.Option2.Customtext;
                }

                cb3_customFolder3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder3.Option3.OptionNumber;
                if (cb3_customFolder3.SelectedIndex == -1)
                {
                    cb3_customFolder3.Text = cGlobal.oOrganizeSettings.CustomFolder3.Option3.Customtext;
                }

                cb4_customFolder3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder3.Option4.OptionNumber;
                if (cb4_customFolder3.SelectedIndex == -1)
                {
                    cb4_customFolder3.Text = cGlobal.oOrganizeSettings.CustomFolder3.Option4.Customtext;
                }

                cb5_customFolder3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder3.Option5.OptionNumber;
                if (cb5_customFolder3.SelectedIndex == -1)
                {
                    cb5_customFolder3.Text = cGlobal.oOrganizeSettings.CustomFolder3.Option5.Customtext;
                }

                cb6_customFolder3.SelectedIndex = cGlobal.oOrganizeSettings.CustomFolder3.Option6.OptionNumber;
                if (cb6_customFolder3.SelectedIndex == -1)
                {
                    cb6_customFolder3.Text = cGlobal.oOrganizeSettings.CustomFolder3.Option6.Customtext;
                }

                // Preview from the working CustomFolder3; an empty result leaves the third-tab
                // flag false.
                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
                if (!string.IsNullOrEmpty(lblCustom3.Text))
                {
                    bol3RDFolderCustomSelected = true;
                }                
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateCustom3ControlIndex", ex);
            }
        }

        #endregion

        #region Events

        #region Common Controls Event

        /// <summary>
        /// Reapplies the length warning each time any pattern combo is entered, so lblError
        /// reflects the focused combo rather than the last one edited.
        /// </summary>
        private void ColorRulesCombo_GotFocus(object sender, EventArgs e)
        {
            ComboBox cmbObj = (ComboBox)sender;
            UpdateLabelError(cmbObj);
            cmbObj = null;
        }

        /// <summary>
        /// lblError is shown only when the combo's text is exactly at its MaxLength, which the
        /// designer sets to 40 on every pattern combo. Example: 40 typed characters show it, and
        /// deleting one hides it again. An empty combo with MaxLength 0 would also match.
        /// </summary>
        private void UpdateLabelError(ComboBox cmbObj)
        {
            //Invalide_Custom_Folder_Name
            if (cmbObj.Text.Length == cmbObj.MaxLength)
            {
                lblError.Visible = true;
            }
            else
            {
                lblError.Visible = false;
            }
        }

        #endregion

        #region Custom1
        //#################################################################### Custom1 #############################################################

        private void cb1_customFolder1_textchanged(object sender, EventArgs e)
        {
            // Writes slot 1 of the first pattern. The working copy always holds both the list
            // index and the free text, with the text cleared whenever a list item is chosen, so
            // one combo never produces two values.
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                // SelectedIndex is read from the field rather than from the sender; both name the
                // same combo, since this handler is wired only to cb1_customFolder1.
                AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option1.OptionNumber = cb1_customFolder1.SelectedIndex;

                // -1 means the user typed instead of picking from the list, so the typed text
                // becomes the option's Customtext.
                if (cb1_customFolder1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option1.Customtext = cb1_customFolder1.Text;
                }
                else
                {
                    // A picked item is identified by its index alone; clearing Customtext keeps
                    // old typed text from surviving alongside it.
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option1.Customtext = string.Empty;
                }

                // The preview is rebuilt on every keystroke and selection, so it always matches
                // the working copy.
                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);

                // Also called on focus; calling it after each edit shows or hides the 40-character
                // warning as the text grows or shrinks.
                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb1_customFolder1_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 2 of the first pattern; same rule as the slot-1 handler: index always stored, free
        /// text kept only when the index is -1, then the preview and the length warning are
        /// refreshed.
        /// </summary>
        private void cb2_customFolder1_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;

            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option2.OptionNumber = cb2_customFolder1.SelectedIndex;

                if (cb2_customFolder1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option2.Customtext = cb2_customFolder1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option2.Customtext = string.Empty;
                }

                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb2_customFolder1_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
            
        }

        /// <summary>
        /// Slot 3 of the first pattern; choosing a list item clears any earlier typed text for this
        /// slot before the preview is rebuilt.
        /// </summary>
        private void cb3_customFolder1_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;

            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option3.OptionNumber = cb3_customFolder1.SelectedIndex;

                if (cb3_customFolder1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option3.Customtext = cb3_customFolder1.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option3.Customtext = string.Empty;
                }

                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb3_customFolder1_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 4 of the first pattern. Example: picking the fourth list entry stores OptionNumber
        /// 3 and an empty Customtext.
        /// </summary>
        private void cb4_customFolder1_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option4.OptionNumber = cb4_customFolder1.SelectedIndex;
                if (cb4_customFolder1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option4.Customtext = cb4_customFolder1.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option4.Customtext = string.Empty;
                }

                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb4_customFolder1_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 5 of the first pattern; typing into this combo stores OptionNumber -1 together with
        /// the typed text.
        /// </summary>
        private void cb5_customFolder1_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option5.OptionNumber = cb5_customFolder1.SelectedIndex;

                if (cb5_customFolder1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option5.Customtext = cb5_customFolder1.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option5.Customtext = string.Empty;
                }

                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);
                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb5_customFolder1_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 6 of the first pattern; last of the six writers that feed lblCustom1.
        /// </summary>
        private void cb6_customFolder1_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option6.OptionNumber = cb6_customFolder1.SelectedIndex;
                if (cb6_customFolder1.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option6.Customtext = cb6_customFolder1.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option6.Customtext = string.Empty;
                }

                lblCustom1.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);
                UpdateLabelError(cmbBoixCia);

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb6_customFolder1_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Clears the first tab in three places: the combos and preview, the saved list string in
        /// cGlobal, and each of the six working options. The saved CustomFolder1 in cGlobal is not
        /// touched until OK.
        /// </summary>
        private void btnClear_Folder1_Click(object sender, EventArgs e)
        {
            // Setting SelectedIndex to -1 and Text to empty raises the TextChanged handlers, which
            // also write these values; the explicit writes below set the same state in case a
            // handler failed and only logged.
            ResetCustomFolder1Settings();
            cGlobal.CustomFolderString1 = "";
            // Resets the saved subfolder-format index to 2 whenever any of the three Clear buttons
            // is used.
            cGlobal.oOrganizeSettings.Folder.SubFolder.EnumIndex = 2;

            // After the reset each SelectedIndex is -1, so every slot is stored as "no token".
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option1.OptionNumber = cb1_customFolder1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option1.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option2.OptionNumber = cb2_customFolder1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option2.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option3.OptionNumber = cb3_customFolder1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option3.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option4.OptionNumber = cb4_customFolder1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option4.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option5.OptionNumber = cb5_customFolder1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option5.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option6.OptionNumber = cb6_customFolder1.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder1.Option6.Customtext = string.Empty;
        }

        /// <summary>
        /// Empties the first tab's six combos and its preview without touching any settings object
        /// directly; the TextChanged handlers carry the change into the working copy.
        /// </summary>
        private void ResetCustomFolder1Settings()
        {
            // Index first, then text: clearing the selection alone can leave the edit box showing
            // the old item, so Text is emptied afterwards.
            this.cb1_customFolder1.SelectedIndex = -1;
            this.cb2_customFolder1.SelectedIndex = -1;
            this.cb3_customFolder1.SelectedIndex = -1;
            this.cb4_customFolder1.SelectedIndex = -1;
            this.cb5_customFolder1.SelectedIndex = -1;
            this.cb6_customFolder1.SelectedIndex = -1;

            this.cb1_customFolder1.Text = "";
            this.cb2_customFolder1.Text = "";
            this.cb3_customFolder1.Text = "";
            this.cb4_customFolder1.Text = "";
            this.cb5_customFolder1.Text = "";
            this.cb6_customFolder1.Text = "";

            // The preview is emptied directly, since the handlers rebuild it from whatever the
            // working copy holds when they run.
            lblCustom1.Text = "";
        }

        #endregion

        #region Custom2
        //#################################################################### Custom2 #############################################################

        private void cb1_customFolder2_textchanged(object sender, EventArgs e)
        {
            //Custom Folder 2
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {

                // Slot 1 of the second pattern; the same index-plus-free-text rule as the first
                // tab, refreshing lblCustom2 instead of lblCustom1.
                AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option1.OptionNumber = cb1_customFolder2.SelectedIndex;

                if (cb1_customFolder2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option1.Customtext = cb1_customFolder2.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option1.Customtext = string.Empty;
                }

                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb1_customFolder2_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 2 of the second pattern; stores the list index, and the typed text only when no
        /// item is chosen.
        /// </summary>
        private void cb2_customFolder2_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option2.OptionNumber = cb2_customFolder2.SelectedIndex;
                if (cb2_customFolder2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option2.Customtext = cb2_customFolder2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option2.Customtext = string.Empty;
                }

                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb2_customFolder2_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 3 of the second pattern; an exception is logged and leaves lblCustom2 showing its
        /// previous preview.
        /// </summary>
        private void cb3_customFolder2_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option3.OptionNumber = cb3_customFolder2.SelectedIndex;
                if (cb3_customFolder2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option3.Customtext = cb3_customFolder2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option3.Customtext = string.Empty;
                }

                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb3_customFolder2_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 4 of the second pattern; same rule, rebuilding the second-tab preview from the
        /// working CustomFolder2.
        /// </summary>
        private void cb4_customFolder2_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option4.OptionNumber = cb4_customFolder2.SelectedIndex;
                if (cb4_customFolder2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option4.Customtext = cb4_customFolder2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option4.Customtext = string.Empty;
                }

                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb4_customFolder2_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 5 of the second pattern; picking a list item discards text previously typed into
        /// this slot.
        /// </summary>
        private void cb5_customFolder2_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option5.OptionNumber = cb5_customFolder2.SelectedIndex;
                if (cb5_customFolder2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option5.Customtext = cb5_customFolder2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option5.Customtext = string.Empty;
                }

                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb5_customFolder2_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 6 of the second pattern; last writer feeding lblCustom2.
        /// </summary>
        private void cb6_customFolder2_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option6.OptionNumber = cb6_customFolder2.SelectedIndex;
                if (cb6_customFolder2.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option6.Customtext = cb6_customFolder2.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option6.Customtext = string.Empty;
                }

                lblCustom2.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb6_customFolder2_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Clears the second tab: the combos and preview, cGlobal.CustomFolderString2, and all six
        /// working options; the saved CustomFolder2 stays as it was until OK.
        /// </summary>
        private void btnClear_Folder2_Click(object sender, EventArgs e)
        {
            ResetFilterControl2();
            cGlobal.oOrganizeSettings.Folder.SubFolder.EnumIndex = 2;
            cGlobal.CustomFolderString2 = "";

            // Each SelectedIndex is -1 after the reset above, so every slot becomes "no token"
            // with empty text.
            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option1.OptionNumber = cb1_customFolder2.SelectedIndex;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option1.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option2.OptionNumber = cb2_customFolder2.SelectedIndex;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option2.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option3.OptionNumber = cb3_customFolder2.SelectedIndex;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option3.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option4.OptionNumber = cb4_customFolder2.SelectedIndex;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option4.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option5.OptionNumber = cb5_customFolder2.SelectedIndex;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option5.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option6.OptionNumber = cb6_customFolder2.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder2.Option6.Customtext = string.Empty;
        }

        /// <summary>
        /// Empties the six second-tab combos and lblCustom2; the TextChanged handlers carry the
        /// empty values into the working CustomFolder2.
        /// </summary>
        private void ResetFilterControl2()
        {
            this.cb1_customFolder2.SelectedIndex = -1;
            this.cb2_customFolder2.SelectedIndex = -1;
            this.cb3_customFolder2.SelectedIndex = -1;
            this.cb4_customFolder2.SelectedIndex = -1;
            this.cb5_customFolder2.SelectedIndex = -1;
            this.cb6_customFolder2.SelectedIndex = -1;

            this.cb1_customFolder2.Text = "";
            this.cb2_customFolder2.Text = "";
            this.cb3_customFolder2.Text = "";
            this.cb4_customFolder2.Text = "";
            this.cb5_customFolder2.Text = "";
            this.cb6_customFolder2.Text = "";

            lblCustom2.Text = "";
        }

        #endregion

        #region Custom3
        //#################################################################### Custom3 #############################################################

        private void cb1_customFolder3_textchanged(object sender, EventArgs e)
        {
            // Slot 1 of the third pattern; same rule as the other tabs, refreshing lblCustom3.
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option1.OptionNumber = cb1_customFolder3.SelectedIndex;

                if (cb1_customFolder3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option1.Customtext = cb1_customFolder3.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option1.Customtext = string.Empty;
                }
                
                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb1_customFolder3_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 2 of the third pattern; stores the index, and the typed text only when the index is
        /// -1.
        /// </summary>
        private void cb2_customFolder3_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option2.OptionNumber = cb2_customFolder3.SelectedIndex;
                if (cb2_customFolder3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option2.Customtext = cb2_customFolder3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option2.Customtext = string.Empty;
                }

                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb2_customFolder3_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 3 of the third pattern; the text is cleared whenever a list item is chosen.
        /// </summary>
        private void cb3_customFolder3_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option3.OptionNumber = cb3_customFolder3.SelectedIndex;
                if (cb3_customFolder3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option3.Customtext = cb3_customFolder3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option3.Customtext = string.Empty;
                }

                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb3_customFolder3_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 4 of the third pattern; the preview is rebuilt from the working CustomFolder3 after
        /// the write.
        /// </summary>
        private void cb4_customFolder3_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option4.OptionNumber = cb4_customFolder3.SelectedIndex;
                if (cb4_customFolder3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option4.Customtext = cb4_customFolder3.Text;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option4.Customtext = string.Empty;
                }

                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb4_customFolder3_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 5 of the third pattern; a typed value is kept as Customtext with OptionNumber -1.
        /// </summary>
        private void cb5_customFolder3_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option5.OptionNumber = cb5_customFolder3.SelectedIndex;

                if (cb5_customFolder3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option5.Customtext = cb5_customFolder3.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option5.Customtext = string.Empty;
                }

                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb5_customFolder3_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Slot 6 of the third pattern; last writer feeding lblCustom3.
        /// </summary>
        private void cb6_customFolder3_textchanged(object sender, EventArgs e)
        {
            ComboBox cmbBoixCia = (ComboBox)sender;
            try
            {
                AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option6.OptionNumber = cb6_customFolder3.SelectedIndex;

                if (cb6_customFolder3.SelectedIndex == -1)
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option6.Customtext = cb6_customFolder3.Text;

                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option6.Customtext = string.Empty;
                }

                lblCustom3.Text = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);

                UpdateLabelError(cmbBoixCia);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cb6_customFolder3_textchanged", ex);
            }
            finally
            {
                cmbBoixCia = null;
            }
        }

        /// <summary>
        /// Clears the third tab: the combos and preview, cGlobal.CustomFolderString3, and each
        /// working option; the saved CustomFolder3 changes only on OK.
        /// </summary>
        private void btnClear_Folder3_Click(object sender, EventArgs e)
        {
            ResetFilterControl3();
            cGlobal.CustomFolderString3 = "";
            cGlobal.oOrganizeSettings.Folder.SubFolder.EnumIndex = 2;

            // The reset leaves each SelectedIndex at -1, which is what gets stored for every slot.
            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option1.OptionNumber = cb1_customFolder3.SelectedIndex;

            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option1.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option2.OptionNumber = cb2_customFolder3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option2.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option3.OptionNumber = cb3_customFolder3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option3.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option4.OptionNumber = cb4_customFolder3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option4.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option5.OptionNumber = cb5_customFolder3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option5.Customtext = string.Empty;

            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option6.OptionNumber = cb6_customFolder3.SelectedIndex;
            AppForms.oWizard.localOrganizeSettings.CustomFolder3.Option6.Customtext = string.Empty;
        }

        /// <summary>
        /// Empties the six third-tab combos and lblCustom3; the handlers pass the empty values on
        /// to the working CustomFolder3.
        /// </summary>
        private void ResetFilterControl3()
        {
            this.cb1_customFolder3.SelectedIndex = -1;
            this.cb2_customFolder3.SelectedIndex = -1;
            this.cb3_customFolder3.SelectedIndex = -1;
            this.cb4_customFolder3.SelectedIndex = -1;
            this.cb5_customFolder3.SelectedIndex = -1;
            this.cb6_customFolder3.SelectedIndex = -1;

            this.cb1_customFolder3.Text = "";
            this.cb2_customFolder3.Text = "";
            this.cb3_customFolder3.Text = "";
            this.cb4_customFolder3.Text = "";
            this.cb5_customFolder3.Text = "";
            this.cb6_customFolder3.Text = "";

            lblCustom3.Text = "";
        }

        #endregion

        /// <summary>
        /// Accepts the dialog in this order: the preview must be non-empty or already usable at
        /// load, the path must pass IsFolderNameValid, and a preview over 120 characters needs
        /// confirmation. Then the working patterns become the saved ones, are written to XML, and
        /// the wizard's subfolder-format list is rebuilt before closing. Any failed step returns
        /// early, leaving the dialog open and nothing saved.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Controls[0] of each tab page is the first control added in InitializeComponent,
            // which is that tab's lblCustomN. So the name checked here is the preview text, not
            // any combo's text.
            var folderName = FileFunctions.RemoveEndBackSlashIfIsFirstChar(tabctrl_folder.SelectedTab.Controls[0].Text);
            // Tab index 0, 1 or 2 chooses which load-time flag may excuse an empty preview; with
            // the flag false, OK does nothing and shows no message.
            switch (tabctrl_folder.SelectedIndex)
            {
                case 0:
                    if (AppFunctions.IsEmptyOrWhiteSpace(folderName) && !bol1StFolderCustomSelected)
                    { return; }
                    break;

                case 1:
                    if (AppFunctions.IsEmptyOrWhiteSpace(folderName) && !bol2NDFolderCustomSelected)
                    { return; }
                    break;

                case 2:
                    if (AppFunctions.IsEmptyOrWhiteSpace(folderName) && !bol3RDFolderCustomSelected)
                    { return; }
                    break;
            }

            // Shows its own message when it fails, so this simply stops.
            if (!IsFolderNameValid())
                return;

            // Example: a 121-character preview shows the warning, and choosing Cancel leaves
            // everything unsaved with the dialog still open.
            if (FileFunctions.RemoveEndBackSlashIfIsFirstChar(tabctrl_folder.SelectedTab.Controls[0].Text).Length > 120)
            {
                if (MessageBoxEx.Show(AppForms.oWizard, QuareRel.Engine.cResourceManager.LoadString("128_Chanracter_ShortCoutMsg"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                    return;
            }

            // With no working settings the saved patterns in cGlobal are kept and are what gets
            // written to XML.
            if (AppForms.oWizard.localOrganizeSettings != null)
            {
                // These are plain reference assignments, so after this point cGlobal and the
                // working settings hold the same pattern objects.
                cGlobal.oOrganizeSettings.CustomFolder1 = AppForms.oWizard.localOrganizeSettings.CustomFolder1;
                cGlobal.oOrganizeSettings.CustomFolder2 = AppForms.oWizard.localOrganizeSettings.CustomFolder2;
                cGlobal.oOrganizeSettings.CustomFolder3 = AppForms.oWizard.localOrganizeSettings.CustomFolder3;
            }

            // The save happens before the list rebuild below, so an exception in the rebuild would
            // not undo the write.
            csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
            
            // The list is rebuilt from scratch on every OK: the five fixed formats first, then one
            // entry per non-empty custom pattern.
            AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Clear();

            // Adds indices 0 to 4 of strArrPictureFormats, so the fixed entries always occupy
            // positions 0 to 4.
            for (int index = 0; index < 5; index++)
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Add(strArrPictureFormats[index]);
            }

            #region MY_COD


            // Each of the three list strings is recomputed from the working pattern; an empty
            // string means that pattern is left out of the list.
            cGlobal.CustomFolderString1 = cSettingFunctions.GetFolderComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFolder1);
            cGlobal.CustomFolderString2 = cSettingFunctions.GetFolderComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFolder2);
            cGlobal.CustomFolderString3 = cSettingFunctions.GetFolderComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFolder3);


            // Stays -1 unless the tab open at OK has a non-empty pattern. Example: strings "A", ""
            // and "C" with the third tab open put "A" at 5 and "C" at 6, so selectedIndex becomes
            // 6.
            int selectedIndex = -1;

            // Custom entries get no fixed positions: an empty first pattern moves the second one
            // to index 5.
            if (cGlobal.CustomFolderString1 != "")
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Add(cGlobal.CustomFolderString1);

                // Count - 1 is the index of the entry just added, which is the current tab's
                // pattern.
                if (tabctrl_folder.SelectedIndex == 0)
                    selectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Count - 1;
            }
            if (cGlobal.CustomFolderString2 != "")
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Add(cGlobal.CustomFolderString2);

                if (tabctrl_folder.SelectedIndex == 1)
                    selectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Count - 1;
            }

            if (cGlobal.CustomFolderString3 != "")
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Add(cGlobal.CustomFolderString3);

                if (tabctrl_folder.SelectedIndex == 2)
                    selectedIndex = AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Count - 1;
            }

            // The stored index is used only when it fits the rebuilt list. Example: an EnumIndex
            // of 7 with only six entries (maximum index 5) falls back to 0.
            if (AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex > AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.Items.Count - 1)
            {
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.SelectedIndex = 0;
            }
            else
            {
                // The stored index is applied first so that the list always has a selection, even
                // when the current tab's pattern is empty.
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.SelectedIndex = AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex;
            }

            // The current tab's own pattern, when present, wins over the stored index.
            if (selectedIndex != -1)
                AppForms.oWizard.oWizardOrganizeSettings.cb_subfolderFormat.SelectedIndex = selectedIndex;
            #endregion
            
            // The dialog is closed through the shared instance on AppForms.oWizard, not through
            // this. FormClosing still runs, but by then cGlobal holds the saved patterns, so
            // cloning them back keeps the saved values.
            AppForms.oWizard.oWizCustomFolder.Close();
        }

        /// <summary>
        /// Throws away this session's edits by rebuilding the working patterns from the saved ones
        /// in cGlobal, using Clone&lt;cCustomFolder&gt;() so that later edits do not reach the
        /// saved objects through shared references.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                //Settings from xml
                if (AppForms.oWizard.localOrganizeSettings == null)
                    return;

                // A null saved pattern makes the clone call fail; the catch only logs it, and the
                // later patterns are not restored.
                AppForms.oWizard.localOrganizeSettings.CustomFolder1 = cGlobal.oOrganizeSettings.CustomFolder1.Clone<cCustomFolder>();
                AppForms.oWizard.localOrganizeSettings.CustomFolder2 = cGlobal.oOrganizeSettings.CustomFolder2.Clone<cCustomFolder>();
                AppForms.oWizard.localOrganizeSettings.CustomFolder3 = cGlobal.oOrganizeSettings.CustomFolder3.Clone<cCustomFolder>();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("btn_Cancel_Click", ex);
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Blocks switching away from a tab whose preview would fail IsFolderNameValid, so every
        /// tab the user leaves holds a valid path; the message from the check explains the refusal.
        /// </summary>
        private void tabctrl_folder_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (!IsFolderNameValid())
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Checks the current tab's preview as a relative path: at most three directory separators,
        /// and no invalid file-name characters apart from the backslash. The failure message is
        /// shown here, so callers only act on the result. Any exception counts as invalid.
        /// </summary>
        private bool IsFolderNameValid()
        {
            try
            {
                // Same preview source as btnOk_Click: the first control on the selected tab page,
                // which is its lblCustomN.
                var folderName = FileFunctions.RemoveEndBackSlashIfIsFirstChar(tabctrl_folder.SelectedTab.Controls[0].Text);

                // On Windows the separator is '\\'. Example: "a\\b\\c\\d" has three and passes,
                // while "a\\b\\c\\d\\e" has four and is rejected.
                if (folderName.Count(c => c == System.IO.Path.DirectorySeparatorChar) > 3)
                {
                    System.Windows.Forms.MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("128_Chanracter_max_folder_level"), QuareRel.Engine.cResourceManager.LoadString("Enum_4thFolder"));
                    return false;
                }

                // GetInvalidFileNameChars includes the backslash, since a file name cannot contain
                // it; a folder path needs it, so it is removed in the next step and every other
                // invalid character is kept.
                char[] _pathDivider = System.IO.Path.GetInvalidFileNameChars();
                _pathDivider = _pathDivider.Where(p => p != '\\').ToArray();

                // An empty preview skips this check and passes; btnOk_Click handles the empty case
                // on its own.
                if (!string.IsNullOrEmpty(folderName) && folderName.IndexOfAny(_pathDivider) >= 0)
                {
                    MessageBoxEx.Show(QuareRel.Engine.cResourceManager.LoadString("Invalid_Folder_Path"), QuareRel.Engine.cResourceManager.LoadString("Invalid_Folder_Path_Title"));
                    return false;
                }
                
                return true;
            }
            catch (Exception ex)
            {
                // Returning false also cancels a tab switch, so a failure inside the check keeps
                // the user on the current tab.
                cGlobalSettings.oLogger.WriteLogException("IsFolderNameValid", ex);
                return false;
            }
        }

        /// <summary>
        /// Clears the three previews on every close, and on a user close also restores the working
        /// patterns from cGlobal, as Cancel does. After OK, cGlobal already holds the working
        /// patterns, so this restore keeps them.
        /// </summary>
        private void frmWizardCustomFolder_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the previews is not limited by close reason, so it happens even when the
            // working settings are null and the restore below is skipped.
            lblCustom1.Text = "";
            lblCustom2.Text = "";
            lblCustom3.Text = "";

            // Closes that come from the system or the application, rather than the user, leave the
            // working patterns as they are.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                try
                {
                    if (AppForms.oWizard.localOrganizeSettings == null)
                        return;

                    // A null saved pattern makes this clone call fail; the error is logged and any
                    // later patterns are not restored.
                    AppForms.oWizard.localOrganizeSettings.CustomFolder1 = cGlobal.oOrganizeSettings.CustomFolder1.Clone<cCustomFolder>();
                    AppForms.oWizard.localOrganizeSettings.CustomFolder2 = cGlobal.oOrganizeSettings.CustomFolder2.Clone<cCustomFolder>();
                    AppForms.oWizard.localOrganizeSettings.CustomFolder3 = cGlobal.oOrganizeSettings.CustomFolder3.Clone<cCustomFolder>();
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("frmWizardCustomFolder_FormClosing", ex);
                }
            }

        }

        #endregion

        /// <summary>
        /// Wired to the KeyPress event of all eighteen combos, so Enter in any of them acts as OK.
        /// </summary>
        private void frmWizard_Cancel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the character Enter produces in KeyPress; every other key is ignored here
            // and typed normally.
            if (e.KeyChar == '\r')
            {

                // An empty preview on the current tab makes Enter do nothing, without the
                // load-time flag check that btnOk_Click applies.
                if (string.IsNullOrEmpty(FileFunctions.RemoveEndBackSlashIfIsFirstChar(tabctrl_folder.SelectedTab.Controls[0].Text)))
                    return;
                
                // btnOk_Click uses neither argument, so passing null for both is enough to run the
                // full OK sequence.
                btnOk_Click(null, null);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for non-control components; Dispose releases it only when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the three pattern tabs; its Deselecting event runs the path check before the user
        /// can leave a tab.
        /// </summary>
        public System.Windows.Forms.TabControl tabctrl_folder;
        public System.Windows.Forms.TabPage tabPage1;
        /// <summary>
        /// Preview of the first pattern; as the first control on tabPage1 it is what btnOk_Click
        /// and IsFolderNameValid read as the folder name.
        /// </summary>
        public System.Windows.Forms.Label lblCustom1;
        public System.Windows.Forms.Label lblExample;
        public System.Windows.Forms.Label lblSubFolderInfo;
        public System.Windows.Forms.Button btnClear_Folder1;
        public System.Windows.Forms.ComboBox cb4_customFolder1;
        public System.Windows.Forms.ComboBox cb2_customFolder1;
        public System.Windows.Forms.ComboBox cb6_customFolder1;
        public System.Windows.Forms.ComboBox cb5_customFolder1;
        public System.Windows.Forms.ComboBox cb3_customFolder1;
        public System.Windows.Forms.ComboBox cb1_customFolder1;
        public System.Windows.Forms.TabPage tabPage2;
        public System.Windows.Forms.Label lblCustom2;
        private System.Windows.Forms.Label lblExample2;
        private System.Windows.Forms.Label lblSubFolderInfo2;
        public System.Windows.Forms.Button btnClear_Folder2;
        public System.Windows.Forms.ComboBox cb4_customFolder2;
        public System.Windows.Forms.ComboBox cb2_customFolder2;
        public System.Windows.Forms.ComboBox cb6_customFolder2;
        public System.Windows.Forms.ComboBox cb5_customFolder2;
        public System.Windows.Forms.ComboBox cb3_customFolder2;
        public System.Windows.Forms.ComboBox cb1_customFolder2;
        public System.Windows.Forms.TabPage tabPage3;
        public System.Windows.Forms.Label lblCustom3;
        private System.Windows.Forms.Label lblExample3;
        private System.Windows.Forms.Label lblSubFolderInfo3;
        public System.Windows.Forms.Button btnClear_Folder3;
        public System.Windows.Forms.ComboBox cb4_customFolder3;
        public System.Windows.Forms.ComboBox cb2_customFolder3;
        public System.Windows.Forms.ComboBox cb6_customFolder3;
        public System.Windows.Forms.ComboBox cb5_customFolder3;
        public System.Windows.Forms.ComboBox cb3_customFolder3;
        public System.Windows.Forms.ComboBox cb1_customFolder3;
        public System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Button btn_Cancel;
        /// <summary>
        /// Added to the form itself rather than to a tab page, so it stays visible on every tab and
        /// never becomes a tab page's Controls[0].
        /// </summary>
        public System.Windows.Forms.Label lblError;

        /// <summary>
        /// Standard designer cleanup: owned components are released only on an explicit dispose,
        /// and the base class then releases the form's controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Each tab page receives its lblCustomN first, which makes it
        /// Controls[0]. Every pattern combo gets MaxLength 40, a TextChanged handler for its own
        /// slot and the shared Enter-key handler. The Deselecting and Load handlers are wired here
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizardCustomFolder));
            this.tabctrl_folder = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblError = new System.Windows.Forms.Label();
            this.lblCustom1 = new System.Windows.Forms.Label();
            this.lblExample = new System.Windows.Forms.Label();
            this.lblSubFolderInfo = new System.Windows.Forms.Label();
            this.btnClear_Folder1 = new System.Windows.Forms.Button();
            this.cb4_customFolder1 = new System.Windows.Forms.ComboBox();
            this.cb2_customFolder1 = new System.Windows.Forms.ComboBox();
            this.cb6_customFolder1 = new System.Windows.Forms.ComboBox();
            this.cb5_customFolder1 = new System.Windows.Forms.ComboBox();
            this.cb3_customFolder1 = new System.Windows.Forms.ComboBox();
            this.cb1_customFolder1 = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lblCustom2 = new System.Windows.Forms.Label();
            this.lblExample2 = new System.Windows.Forms.Label();
            this.lblSubFolderInfo2 = new System.Windows.Forms.Label();
            this.btnClear_Folder2 = new System.Windows.Forms.Button();
            this.cb4_customFolder2 = new System.Windows.Forms.ComboBox();
            this.cb2_customFolder2 = new System.Windows.Forms.ComboBox();
            this.cb6_customFolder2 = new System.Windows.Forms.ComboBox();
            this.cb5_customFolder2 = new System.Windows.Forms.ComboBox();
            this.cb3_customFolder2 = new System.Windows.Forms.ComboBox();
            this.cb1_customFolder2 = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lblCustom3 = new System.Windows.Forms.Label();
            this.lblExample3 = new System.Windows.Forms.Label();
            this.lblSubFolderInfo3 = new System.Windows.Forms.Label();
            this.btnClear_Folder3 = new System.Windows.Forms.Button();
            this.cb4_customFolder3 = new System.Windows.Forms.ComboBox();
            this.cb2_customFolder3 = new System.Windows.Forms.ComboBox();
            this.cb6_customFolder3 = new System.Windows.Forms.ComboBox();
            this.cb5_customFolder3 = new System.Windows.Forms.ComboBox();
            this.cb3_customFolder3 = new System.Windows.Forms.ComboBox();
            this.cb1_customFolder3 = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tabctrl_folder.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabctrl_folder
            // 
            this.tabctrl_folder.Controls.Add(this.tabPage1);
            this.tabctrl_folder.Controls.Add(this.tabPage2);
            this.tabctrl_folder.Controls.Add(this.tabPage3);
            this.tabctrl_folder.Location = new System.Drawing.Point(20, 12);
            this.tabctrl_folder.Name = "tabctrl_folder";
            this.tabctrl_folder.SelectedIndex = 0;
            this.tabctrl_folder.Size = new System.Drawing.Size(366, 396);
            this.tabctrl_folder.TabIndex = 8;
            this.tabctrl_folder.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabctrl_folder_Deselecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lblCustom1);
            this.tabPage1.Controls.Add(this.lblExample);
            this.tabPage1.Controls.Add(this.lblSubFolderInfo);
            this.tabPage1.Controls.Add(this.btnClear_Folder1);
            this.tabPage1.Controls.Add(this.cb4_customFolder1);
            this.tabPage1.Controls.Add(this.cb2_customFolder1);
            this.tabPage1.Controls.Add(this.cb6_customFolder1);
            this.tabPage1.Controls.Add(this.cb5_customFolder1);
            this.tabPage1.Controls.Add(this.cb3_customFolder1);
            this.tabPage1.Controls.Add(this.cb1_customFolder1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(358, 370);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Location = new System.Drawing.Point(2, 428);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(209, 13);
            this.lblError.TabIndex = 10;
            this.lblError.Visible = false;
            // 
            // lblCustom1
            // 
            this.lblCustom1.AutoEllipsis = true;
            this.lblCustom1.Location = new System.Drawing.Point(29, 101);
            this.lblCustom1.Name = "lblCustom1";
            this.lblCustom1.Size = new System.Drawing.Size(302, 23);
            this.lblCustom1.TabIndex = 9;
            // 
            // lblExample
            // 
            this.lblExample.AutoSize = true;
            this.lblExample.Location = new System.Drawing.Point(23, 82);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(49, 13);
            this.lblExample.TabIndex = 8;
            // 
            // lblSubFolderInfo
            // 
            this.lblSubFolderInfo.Location = new System.Drawing.Point(20, 8);
            this.lblSubFolderInfo.Name = "lblSubFolderInfo";
            this.lblSubFolderInfo.Size = new System.Drawing.Size(306, 53);
            this.lblSubFolderInfo.TabIndex = 7;
            // 
            // btnClear_Folder1
            // 
            this.btnClear_Folder1.Location = new System.Drawing.Point(240, 333);
            this.btnClear_Folder1.Name = "btnClear_Folder1";
            this.btnClear_Folder1.Size = new System.Drawing.Size(75, 23);
            this.btnClear_Folder1.TabIndex = 6;
            this.btnClear_Folder1.UseVisualStyleBackColor = true;
            this.btnClear_Folder1.Click += new System.EventHandler(this.btnClear_Folder1_Click);
            // 
            // cb4_customFolder1
            // 
            this.cb4_customFolder1.FormattingEnabled = true;
            this.cb4_customFolder1.Location = new System.Drawing.Point(49, 233);
            this.cb4_customFolder1.MaxLength = 40;
            this.cb4_customFolder1.Name = "cb4_customFolder1";
            this.cb4_customFolder1.Size = new System.Drawing.Size(265, 21);
            this.cb4_customFolder1.TabIndex = 3;
            this.cb4_customFolder1.TextChanged += new System.EventHandler(this.cb4_customFolder1_textchanged);
            this.cb4_customFolder1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb2_customFolder1
            // 
            this.cb2_customFolder1.FormattingEnabled = true;
            this.cb2_customFolder1.Location = new System.Drawing.Point(49, 163);
            this.cb2_customFolder1.MaxLength = 40;
            this.cb2_customFolder1.Name = "cb2_customFolder1";
            this.cb2_customFolder1.Size = new System.Drawing.Size(265, 21);
            this.cb2_customFolder1.TabIndex = 1;
            this.cb2_customFolder1.TextChanged += new System.EventHandler(this.cb2_customFolder1_textchanged);
            this.cb2_customFolder1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb6_customFolder1
            // 
            this.cb6_customFolder1.FormattingEnabled = true;
            this.cb6_customFolder1.Location = new System.Drawing.Point(49, 300);
            this.cb6_customFolder1.MaxLength = 40;
            this.cb6_customFolder1.Name = "cb6_customFolder1";
            this.cb6_customFolder1.Size = new System.Drawing.Size(265, 21);
            this.cb6_customFolder1.TabIndex = 5;
            this.cb6_customFolder1.TextChanged += new System.EventHandler(this.cb6_customFolder1_textchanged);
            this.cb6_customFolder1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb5_customFolder1
            // 
            this.cb5_customFolder1.FormattingEnabled = true;
            this.cb5_customFolder1.Location = new System.Drawing.Point(49, 267);
            this.cb5_customFolder1.MaxLength = 40;
            this.cb5_customFolder1.Name = "cb5_customFolder1";
            this.cb5_customFolder1.Size = new System.Drawing.Size(265, 21);
            this.cb5_customFolder1.TabIndex = 4;
            this.cb5_customFolder1.TextChanged += new System.EventHandler(this.cb5_customFolder1_textchanged);
            this.cb5_customFolder1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb3_customFolder1
            // 
            this.cb3_customFolder1.FormattingEnabled = true;
            this.cb3_customFolder1.Location = new System.Drawing.Point(49, 199);
            this.cb3_customFolder1.MaxLength = 40;
            this.cb3_customFolder1.Name = "cb3_customFolder1";
            this.cb3_customFolder1.Size = new System.Drawing.Size(265, 21);
            this.cb3_customFolder1.TabIndex = 2;
            this.cb3_customFolder1.TextChanged += new System.EventHandler(this.cb3_customFolder1_textchanged);
            this.cb3_customFolder1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb1_customFolder1
            // 
            this.cb1_customFolder1.FormattingEnabled = true;
            this.cb1_customFolder1.Location = new System.Drawing.Point(49, 129);
            this.cb1_customFolder1.MaxLength = 40;
            this.cb1_customFolder1.Name = "cb1_customFolder1";
            this.cb1_customFolder1.Size = new System.Drawing.Size(265, 21);
            this.cb1_customFolder1.TabIndex = 0;
            this.cb1_customFolder1.TextChanged += new System.EventHandler(this.cb1_customFolder1_textchanged);
            this.cb1_customFolder1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lblCustom2);
            this.tabPage2.Controls.Add(this.lblExample2);
            this.tabPage2.Controls.Add(this.lblSubFolderInfo2);
            this.tabPage2.Controls.Add(this.btnClear_Folder2);
            this.tabPage2.Controls.Add(this.cb4_customFolder2);
            this.tabPage2.Controls.Add(this.cb2_customFolder2);
            this.tabPage2.Controls.Add(this.cb6_customFolder2);
            this.tabPage2.Controls.Add(this.cb5_customFolder2);
            this.tabPage2.Controls.Add(this.cb3_customFolder2);
            this.tabPage2.Controls.Add(this.cb1_customFolder2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(358, 370);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lblCustom2
            // 
            this.lblCustom2.AutoEllipsis = true;
            this.lblCustom2.Location = new System.Drawing.Point(29, 101);
            this.lblCustom2.Name = "lblCustom2";
            this.lblCustom2.Size = new System.Drawing.Size(302, 23);
            this.lblCustom2.TabIndex = 18;
            // 
            // lblExample2
            // 
            this.lblExample2.AutoSize = true;
            this.lblExample2.Location = new System.Drawing.Point(23, 82);
            this.lblExample2.Name = "lblExample2";
            this.lblExample2.Size = new System.Drawing.Size(49, 13);
            this.lblExample2.TabIndex = 17;
            // 
            // lblSubFolderInfo2
            // 
            this.lblSubFolderInfo2.Location = new System.Drawing.Point(20, 8);
            this.lblSubFolderInfo2.Name = "lblSubFolderInfo2";
            this.lblSubFolderInfo2.Size = new System.Drawing.Size(306, 62);
            this.lblSubFolderInfo2.TabIndex = 16;
            // 
            // btnClear_Folder2
            // 
            this.btnClear_Folder2.Location = new System.Drawing.Point(240, 333);
            this.btnClear_Folder2.Name = "btnClear_Folder2";
            this.btnClear_Folder2.Size = new System.Drawing.Size(75, 23);
            this.btnClear_Folder2.TabIndex = 15;
            this.btnClear_Folder2.UseVisualStyleBackColor = true;
            this.btnClear_Folder2.Click += new System.EventHandler(this.btnClear_Folder2_Click);
            // 
            // cb4_customFolder2
            // 
            this.cb4_customFolder2.FormattingEnabled = true;
            this.cb4_customFolder2.Location = new System.Drawing.Point(49, 233);
            this.cb4_customFolder2.MaxLength = 40;
            this.cb4_customFolder2.Name = "cb4_customFolder2";
            this.cb4_customFolder2.Size = new System.Drawing.Size(265, 21);
            this.cb4_customFolder2.TabIndex = 12;
            this.cb4_customFolder2.TextChanged += new System.EventHandler(this.cb4_customFolder2_textchanged);
            this.cb4_customFolder2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb2_customFolder2
            // 
            this.cb2_customFolder2.FormattingEnabled = true;
            this.cb2_customFolder2.Location = new System.Drawing.Point(49, 163);
            this.cb2_customFolder2.MaxLength = 40;
            this.cb2_customFolder2.Name = "cb2_customFolder2";
            this.cb2_customFolder2.Size = new System.Drawing.Size(265, 21);
            this.cb2_customFolder2.TabIndex = 10;
            this.cb2_customFolder2.TextChanged += new System.EventHandler(this.cb2_customFolder2_textchanged);
            this.cb2_customFolder2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb6_customFolder2
            // 
            this.cb6_customFolder2.FormattingEnabled = true;
            this.cb6_customFolder2.Location = new System.Drawing.Point(49, 300);
            this.cb6_customFolder2.MaxLength = 40;
            this.cb6_customFolder2.Name = "cb6_customFolder2";
            this.cb6_customFolder2.Size = new System.Drawing.Size(265, 21);
            this.cb6_customFolder2.TabIndex = 14;
            this.cb6_customFolder2.TextChanged += new System.EventHandler(this.cb6_customFolder2_textchanged);
            this.cb6_customFolder2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb5_customFolder2
            // 
            this.cb5_customFolder2.FormattingEnabled = true;
            this.cb5_customFolder2.Location = new System.Drawing.Point(49, 267);
            this.cb5_customFolder2.MaxLength = 40;
            this.cb5_customFolder2.Name = "cb5_customFolder2";
            this.cb5_customFolder2.Size = new System.Drawing.Size(265, 21);
            this.cb5_customFolder2.TabIndex = 13;
            this.cb5_customFolder2.TextChanged += new System.EventHandler(this.cb5_customFolder2_textchanged);
            this.cb5_customFolder2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb3_customFolder2
            // 
            this.cb3_customFolder2.FormattingEnabled = true;
            this.cb3_customFolder2.Location = new System.Drawing.Point(49, 199);
            this.cb3_customFolder2.MaxLength = 40;
            this.cb3_customFolder2.Name = "cb3_customFolder2";
            this.cb3_customFolder2.Size = new System.Drawing.Size(265, 21);
            this.cb3_customFolder2.TabIndex = 11;
            this.cb3_customFolder2.TextChanged += new System.EventHandler(this.cb3_customFolder2_textchanged);
            this.cb3_customFolder2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb1_customFolder2
            // 
            this.cb1_customFolder2.FormattingEnabled = true;
            this.cb1_customFolder2.Location = new System.Drawing.Point(49, 129);
            this.cb1_customFolder2.MaxLength = 40;
            this.cb1_customFolder2.Name = "cb1_customFolder2";
            this.cb1_customFolder2.Size = new System.Drawing.Size(265, 21);
            this.cb1_customFolder2.TabIndex = 9;
            this.cb1_customFolder2.TextChanged += new System.EventHandler(this.cb1_customFolder2_textchanged);
            this.cb1_customFolder2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblCustom3);
            this.tabPage3.Controls.Add(this.lblExample3);
            this.tabPage3.Controls.Add(this.lblSubFolderInfo3);
            this.tabPage3.Controls.Add(this.btnClear_Folder3);
            this.tabPage3.Controls.Add(this.cb4_customFolder3);
            this.tabPage3.Controls.Add(this.cb2_customFolder3);
            this.tabPage3.Controls.Add(this.cb6_customFolder3);
            this.tabPage3.Controls.Add(this.cb5_customFolder3);
            this.tabPage3.Controls.Add(this.cb3_customFolder3);
            this.tabPage3.Controls.Add(this.cb1_customFolder3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(358, 370);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lblCustom3
            // 
            this.lblCustom3.AutoEllipsis = true;
            this.lblCustom3.Location = new System.Drawing.Point(29, 101);
            this.lblCustom3.Name = "lblCustom3";
            this.lblCustom3.Size = new System.Drawing.Size(302, 23);
            this.lblCustom3.TabIndex = 18;
            // 
            // lblExample3
            // 
            this.lblExample3.AutoSize = true;
            this.lblExample3.Location = new System.Drawing.Point(23, 82);
            this.lblExample3.Name = "lblExample3";
            this.lblExample3.Size = new System.Drawing.Size(49, 13);
            this.lblExample3.TabIndex = 17;
            // 
            // lblSubFolderInfo3
            // 
            this.lblSubFolderInfo3.Location = new System.Drawing.Point(20, 8);
            this.lblSubFolderInfo3.Name = "lblSubFolderInfo3";
            this.lblSubFolderInfo3.Size = new System.Drawing.Size(306, 62);
            this.lblSubFolderInfo3.TabIndex = 16;
            // 
            // btnClear_Folder3
            // 
            this.btnClear_Folder3.Location = new System.Drawing.Point(240, 333);
            this.btnClear_Folder3.Name = "btnClear_Folder3";
            this.btnClear_Folder3.Size = new System.Drawing.Size(75, 23);
            this.btnClear_Folder3.TabIndex = 6;
            this.btnClear_Folder3.UseVisualStyleBackColor = true;
            this.btnClear_Folder3.Click += new System.EventHandler(this.btnClear_Folder3_Click);
            // 
            // cb4_customFolder3
            // 
            this.cb4_customFolder3.FormattingEnabled = true;
            this.cb4_customFolder3.Location = new System.Drawing.Point(49, 233);
            this.cb4_customFolder3.MaxLength = 40;
            this.cb4_customFolder3.Name = "cb4_customFolder3";
            this.cb4_customFolder3.Size = new System.Drawing.Size(265, 21);
            this.cb4_customFolder3.TabIndex = 3;
            this.cb4_customFolder3.TextChanged += new System.EventHandler(this.cb4_customFolder3_textchanged);
            this.cb4_customFolder3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb2_customFolder3
            // 
            this.cb2_customFolder3.FormattingEnabled = true;
            this.cb2_customFolder3.Location = new System.Drawing.Point(49, 163);
            this.cb2_customFolder3.MaxLength = 40;
            this.cb2_customFolder3.Name = "cb2_customFolder3";
            this.cb2_customFolder3.Size = new System.Drawing.Size(265, 21);
            this.cb2_customFolder3.TabIndex = 1;
            this.cb2_customFolder3.TextChanged += new System.EventHandler(this.cb2_customFolder3_textchanged);
            this.cb2_customFolder3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb6_customFolder3
            // 
            this.cb6_customFolder3.FormattingEnabled = true;
            this.cb6_customFolder3.Location = new System.Drawing.Point(49, 300);
            this.cb6_customFolder3.MaxLength = 40;
            this.cb6_customFolder3.Name = "cb6_customFolder3";
            this.cb6_customFolder3.Size = new System.Drawing.Size(265, 21);
            this.cb6_customFolder3.TabIndex = 5;
            this.cb6_customFolder3.TextChanged += new System.EventHandler(this.cb6_customFolder3_textchanged);
            this.cb6_customFolder3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb5_customFolder3
            // 
            this.cb5_customFolder3.FormattingEnabled = true;
            this.cb5_customFolder3.Location = new System.Drawing.Point(49, 267);
            this.cb5_customFolder3.MaxLength = 40;
            this.cb5_customFolder3.Name = "cb5_customFolder3";
            this.cb5_customFolder3.Size = new System.Drawing.Size(265, 21);
            this.cb5_customFolder3.TabIndex = 4;
            this.cb5_customFolder3.TextChanged += new System.EventHandler(this.cb5_customFolder3_textchanged);
            this.cb5_customFolder3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb3_customFolder3
            // 
            this.cb3_customFolder3.FormattingEnabled = true;
            this.cb3_customFolder3.Location = new System.Drawing.Point(49, 199);
            this.cb3_customFolder3.MaxLength = 40;
            this.cb3_customFolder3.Name = "cb3_customFolder3";
            this.cb3_customFolder3.Size = new System.Drawing.Size(265, 21);
            this.cb3_customFolder3.TabIndex = 2;
            this.cb3_customFolder3.TextChanged += new System.EventHandler(this.cb3_customFolder3_textchanged);
            this.cb3_customFolder3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // cb1_customFolder3
            // 
            this.cb1_customFolder3.FormattingEnabled = true;
            this.cb1_customFolder3.Location = new System.Drawing.Point(49, 129);
            this.cb1_customFolder3.MaxLength = 40;
            this.cb1_customFolder3.Name = "cb1_customFolder3";
            this.cb1_customFolder3.Size = new System.Drawing.Size(265, 21);
            this.cb1_customFolder3.TabIndex = 0;
            this.cb1_customFolder3.TextChanged += new System.EventHandler(this.cb1_customFolder3_textchanged);
            this.cb1_customFolder3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmWizard_Cancel_KeyPress);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(315, 423);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(67, 23);
            this.btnOk.TabIndex = 17;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(218, 423);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(78, 23);
            this.btn_Cancel.TabIndex = 16;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmWizardCustomFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 479);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.tabctrl_folder);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWizardCustomFolder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWizardCustomFolder_FormClosing);
            this.Load += new System.EventHandler(this.frmWizardCustomFolder_Load);
            this.tabctrl_folder.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
