/*
 * Helpers for the folder tree and the data grids: they read the tag data stored on tree nodes,
 * strip the top node's text from a node path so that a file-system path remains, test whether a
 * path exists, and bulk-load a DataGridView with auto-sizing off before restoring its previous
 * sort. The path helpers chain together: GetPathFromNodeFullPath calls RemoveMyComputerString with
 * the top node text and then normalizes the separators.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using PO;
using QuareRel;

namespace System.Windows.Forms
{
    public static class ExtensionMethods1
    {
        /// <summary>
        /// Returns null for a node without tag data; a tag of any type other than TreeNodeTagData
        /// throws InvalidCastException from the cast.
        /// </summary>
        public static Object Tag(this TreeNode node)
        {
            if (node.Tag == null)
                return null;
            return ((TreeNodeTagData)node.Tag).Tag;
        }

        /// <summary>
        /// Unlike Tag, this returns the wrapper itself; a null tag passes through the cast as null.
        /// </summary>
        public static TreeNodeTagData TagData(this TreeNode node)
        {
            return (TreeNodeTagData)node.Tag;
        }

        public static string RemoveMyComputerString(this string str)
        {
            // The top node text used here is message string 73 wrapped in parentheses.
            return str.RemoveMyComputerString("(" + MessageString.GetMessageString(73) + ")");
        }

        public static string RemoveMyComputerString(this string str, string TopNodeText)
        {
            try
            {
                // The candidate prefixes are tried from the longest form (text plus two
                // backslashes) down to the bare text, and each step works on the result of the
                // previous one.
                string dir = TopNodeText.ToLower();
                str = str.RemoveStringIfStartsWith(string.Format("{0}" + '\x5C' + '\x5C', dir));
                str = str.RemoveStringIfStartsWith(string.Format("{0}" + '/' + '/', dir));
                str = str.RemoveStringIfStartsWith(string.Format("{0}" + '\x5C', dir));
                str = str.RemoveStringIfStartsWith(string.Format("{0}" + '/', dir));
                str = str.RemoveStringIfStartsWith(string.Format("{0}", dir));
                return str;
            }
            catch (Exception ex)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("RemoveMyComputerString ", ex);
                // If a step fails, the error is logged and the lowercased text with the platform
                // separator is removed, then the bare text. Both removals happen wherever they
                // occur in the string, not only at its start.
                return str.Replace(TopNodeText.ToLower() + Path.DirectorySeparatorChar, "").Replace(TopNodeText.ToLower(), "");
            }
        } 

        public static string GetPathFromNodeFullPath(this string str, string TopNodeText)
        {
            // Forward slashes become backslashes before the trailing backslash is handled, so
            // "c:/photos/" is first turned into "c:\photos\".
            return (str.RemoveMyComputerString(TopNodeText).Replace("/", "\x5C")).RemoveEndBackSlash();
        }

        /// <summary>
        /// True for an existing folder or file; this is not an extension method, so it is called as
        /// ExtensionMethods1.FileOrDirectoryExists.
        /// </summary>
        public static bool FileOrDirectoryExists(string name)
        {
            return (Directory.Exists(name) || File.Exists(name));
        }


        // RemoveAll on dictionaries is QuareRel.ExtensionMethods.RemoveAll (the same method; one serves).

        public static void DataGridFastLoad(this DataGridView dgv, Action action)
        {
            // Layout is suspended and every auto-size mode is switched off so that rows added by
            // action cause no resizing passes. These settings, virtual mode and the hidden row
            // headers all stay in effect after the call.
            dgv.SuspendLayout();

            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            for (int i = 0; i < dgv.Columns.Count; i++)
                dgv.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgv.AutoSize = false;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.VirtualMode = true;
            dgv.RowHeadersVisible = false;

            action();

            // Re-sorting happens while layout is still suspended, before ResumeLayout.
            dgv.SortColumns();
            dgv.ResumeLayout();
        }

        /// <summary>
        /// Sorts the freshly loaded rows again by the column and direction the grid was sorted by
        /// before; a grid never sorted, or not bound to data, is left in load order.
        /// </summary>
        public static void SortColumns(this DataGridView dgv)
        {
            if (dgv.SortedColumn != null && dgv.DataSource != null && dgv.SortOrder != SortOrder.None)
                dgv.Sort(dgv.SortedColumn, dgv.SortOrder == SortOrder.Descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
        }
    }
}
