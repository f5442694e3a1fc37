/*
 * Draws a DataGridView button cell as a themed push button with a 16 by 16 image chosen by the
 * cell's push-button state. The abstract base cell holds the state and three images, and
 * subclasses fill the images in LoadImages, which the base constructor calls before the subclass
 * constructor body runs. Setting Enabled moves the state between Normal and Disabled, ButtonImage
 * maps the state to an image, and Paint washes the background, draws the border and then renders
 * the button inside the border. The two column classes install the matching cell as their template
 * at a fixed, non-resizable 22-pixel width.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;

namespace TalreLinUI
{
    abstract public class DataGridViewImageButtonCell : DataGridViewButtonCell
    {
        /// <summary>
        /// Kept apart from stateValue: Enabled reads only this flag, so setting ButtonState
        /// directly does not change it.
        /// </summary>
        bool enabledValue;
        System.Windows.Forms.VisualStyles.PushButtonState stateValue;
        /// <summary>
        /// Images for the hot, normal and disabled states, which subclasses fill in LoadImages.
        /// </summary>
        protected System.Drawing.Image _buttonImageHot, _buttonImageNormal, _buttonImageDisabled;
        /// <summary>
        /// Pixel inset of the image from the top-left corner of the area inside the borders.
        /// </summary>
        int imageOffset;


        /// <summary>
        /// Called from the base constructor, so an override runs before its own class's constructor
        /// body and sees that class's fields still unset.
        /// </summary>
        abstract public void LoadImages();
        protected DataGridViewImageButtonCell()
        {
            // A new cell starts disabled, so it paints with the disabled image until Enabled is
            // set to true.
            enabledValue = false;
            stateValue = System.Windows.Forms.VisualStyles.PushButtonState.Disabled;
            imageOffset = 2;
            LoadImages();
        }
        public bool Enabled {
            get{
                return enabledValue;
            }
            set{
                enabledValue=value;
                // Enabling always resets the state to Normal, which drops any Hot or Pressed state
                // set through ButtonState.
                stateValue = value?System.Windows.Forms.VisualStyles.PushButtonState.Normal:System.Windows.Forms.VisualStyles.PushButtonState.Disabled;
            }
        }
        public System.Windows.Forms.VisualStyles.PushButtonState ButtonState{
            get{
                return stateValue;
            }
            set{
                stateValue = value;
            }
        }
        public System.Drawing.Image ButtonImage {
            get{
                // Pressed, Default and any other state have no image of their own and share the
                // normal image.
                switch (stateValue)
                {
                    case System.Windows.Forms.VisualStyles.PushButtonState.Disabled: return _buttonImageDisabled;
                    case System.Windows.Forms.VisualStyles.PushButtonState.Hot: return _buttonImageHot;
                    case System.Windows.Forms.VisualStyles.PushButtonState.Normal: return _buttonImageNormal;
                    case System.Windows.Forms.VisualStyles.PushButtonState.Pressed: return _buttonImageNormal;  //No such image     
                    case System.Windows.Forms.VisualStyles.PushButtonState.Default: return _buttonImageNormal;  //No such image
                    default: return _buttonImageNormal;
                }
            }
        }
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, System.Windows.Forms.DataGridViewElementStates elementState, object value, object formattedValue, string errorText, System.Windows.Forms.DataGridViewCellStyle cellStyle, System.Windows.Forms.DataGridViewAdvancedBorderStyle advancedBorderStyle, System.Windows.Forms.DataGridViewPaintParts paintParts)
        {
            // The background and border are painted only when the grid asks for them in
            // paintParts, but the button itself is drawn regardless of the flags.
            if ((paintParts & DataGridViewPaintParts.Background)==DataGridViewPaintParts.Background)
            {
                //Wash the background of the cell
                System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(cellStyle.BackColor);
                graphics.FillRectangle(br, cellBounds);
                br.Dispose();
            }
            if ((paintParts & DataGridViewPaintParts.Border)==DataGridViewPaintParts.Border)
            {
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            System.Drawing.Rectangle rt = cellBounds;
            // BorderWidths gives the left, top, right and bottom widths in X, Y, Width and Height.
            // The origin moves by the left and top widths, and the size shrinks by the right and
            // bottom widths. For example, bounds (10,20,22,18) with widths (0,0,1,1) give
            // (10,20,21,17).
            System.Drawing.Rectangle bt = this.BorderWidths(advancedBorderStyle);
            rt.X += bt.X;
            rt.Y += bt.Y;
            rt.Height -= bt.Height;
            rt.Width -= bt.Width;

            // With an offset of 2, the image in that example sits at (12,22), and it is always 16
            // by 16 whatever the cell size.
            System.Drawing.Rectangle rtImage = new Rectangle(rt.X + imageOffset, rt.Y + imageOffset, 16, 16);
                
            // Draws without a focus rectangle, in the stored ButtonState, using the image that
            // ButtonImage picks for that state.
            ButtonRenderer.DrawButton(graphics, rt, ButtonImage, rtImage, false, ButtonState);            
        }

    }

    public class DataGridViewImageButtonAddColumn : DataGridViewButtonColumn
    {
        public DataGridViewImageButtonAddColumn()
        {
            // Rows created for this column get cells of this type.
            this.CellTemplate = new DataGridViewImageButtonAddCell();
            this.Width = 22;
            this.Resizable = DataGridViewTriState.False;
        }
    }

    public class DataGridViewImageButtonAddCell : DataGridViewImageButtonCell
    {
        /// <summary>
        /// LoadImages copies these into the base fields. They are still null when the base
        /// constructor makes its call to LoadImages.
        /// </summary>
        System.Drawing.Bitmap normalImage;
        System.Drawing.Bitmap disabledImage;
        System.Drawing.Bitmap hotImage;
        /// <summary>
        /// False once the default images are loaded, and true only after LoadOtherImages has run.
        /// </summary>
        bool deleteStateMode;


        public Boolean DeleteState
        {
            get { return deleteStateMode; }
            set { deleteStateMode = value; }
        }

        /// <summary>
        /// This also clears deleteStateMode, so any call here undoes the flag set by
        /// LoadOtherImages.
        /// </summary>
        public override void LoadImages()
        {
            this._buttonImageNormal = normalImage;
            this._buttonImageDisabled = disabledImage;
            this._buttonImageHot = hotImage;
            this.deleteStateMode = false;
        }

        public void LoadOtherImages(System.Drawing.Bitmap imgNormal,System.Drawing.Bitmap imgDisabled,System.Drawing.Bitmap imgHot)
        {
            this.normalImage = imgNormal;
            this.disabledImage = imgDisabled;
            this.hotImage = imgHot;
            LoadImages();
            // The flag is set after LoadImages because LoadImages clears it.
            this.deleteStateMode = true;
        }			

        /// <summary>
        /// The base constructor has already called LoadImages by now, before these defaults were
        /// set, so LoadImages runs again here to put them in place.
        /// </summary>
        public DataGridViewImageButtonAddCell()
        {
            normalImage = TalreLinUI.Properties.Resources.about_icon;
            disabledImage = TalreLinUI.Properties.Resources.about_icon;
            hotImage = TalreLinUI.Properties.Resources.about_icon;
            LoadImages();
        }
    }

    public class DataGridViewImageButtonRemoveColumn : DataGridViewButtonColumn
    {
        public DataGridViewImageButtonRemoveColumn()
        {
            this.CellTemplate = new DataGridViewImageButtonRemoveCell();
            this.Width = 22;
            this.Resizable = DataGridViewTriState.False;
        }
    }

    public class DataGridViewImageButtonRemoveCell : DataGridViewImageButtonCell
    {
        /// <summary>
        /// Reads the resources directly rather than fields, so the call from the base constructor
        /// already leaves all three images set.
        /// </summary>
        public override void LoadImages()
        {
            this._buttonImageNormal = TalreLinUI.Properties.Resources.about_icon;
            this._buttonImageDisabled = TalreLinUI.Properties.Resources.about_icon;
            this._buttonImageHot = TalreLinUI.Properties.Resources.about_icon;
        }
        /// <summary>
        /// Nothing to do here, since the base constructor's call to LoadImages has already filled
        /// the images.
        /// </summary>
        public DataGridViewImageButtonRemoveCell()
        {
        }
    }
}
