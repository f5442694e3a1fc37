/*
 * Column header cell that holds a toggle flag, an order number and a caller-supplied table of row
 * check states, which other code reads and writes through the Get and Set method pairs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace TalreLinUI.HeaderCells
{
    #region Class ToggleHeaderCell
    /// <summary>
    /// Column header cell that flips its toggled state on every click
    /// and keeps a table of the row check states
    /// </summary>
    class ToggleHeaderCell : DataGridViewColumnHeaderCell
    {
        #region Fields

        Rectangle newRectangle;
        bool isClicked;
        int headerIndex;
        Hashtable hashtableRowCheckboxes;

        #endregion

        #region Overrides

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // The stored size is placed at the cell's origin and tested against the click
            // location. The grid is repainted only when the click falls inside it, but the flag
            // flips either way.
            Rectangle newRectangle = new Rectangle((new Point(0, 0)), this.newRectangle.Size);
            isClicked = !isClicked;
            if (newRectangle.Contains(e.Location))
            {
                this.DataGridView.Invalidate();
            }
            base.OnMouseClick(e);
        }
        #endregion

        #region Property Accessors
        public Hashtable GetDetails()
        {
            return hashtableRowCheckboxes;
        }
        public void SetDetails(Hashtable htDataGridRowIndex)
        {
            // Keeps the caller's table itself rather than a copy, so later changes by the caller
            // show through GetDetails.
            hashtableRowCheckboxes = htDataGridRowIndex;
        }
        public bool GetToggled()
        {
            return isClicked;
        }
        public void SetToggled(bool value)
        {
            isClicked = value;
        }
        public int GetOrder()
        {
            return headerIndex;
        }
        public void SetOrder(int value)
        {
            headerIndex = value;
        }
        #endregion

        #region Constructors
        public ToggleHeaderCell()
        {
            // Starts with an empty table so that GetDetails does not return null before SetDetails
            // is called.
            hashtableRowCheckboxes = new Hashtable();
        }
        #endregion
    }
    #endregion
}
