using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// The program's image button: a picture box that draws an icon, a font and a colour for each of
    /// its normal, hover, pressed and disabled states, optionally over a three-part (left, middle,
    /// right) background, and raises Click and gives its DialogResult like a button.
    /// </summary>
    public class cMultiResButton : PictureBox, IButtonControl
    {
        #region Variables

        private Image m_NormalIcon;
        private Image m_HoverIcon;
        private Image m_DownIcon;
        private Image m_DisabledIcon;

        private Font m_NormalFont;
        private Font m_HoverFont;
        private Font m_DownFont;
        private Font m_DisabledFont;

        private Color m_NormalForeColor = Color.Empty;
        private Color m_HoverForeColor = Color.Empty;
        private Color m_DownForeColor = Color.Empty;
        private Color m_DisabledForeColor = Color.Empty;

        private Image m_LeftImage;
        private Image m_MiddleImage;
        private Image m_RightImage;
        private bool m_bThreePartImage;
        private bool m_bImageContainsDisableImage;

        private float m_fIconLeft;
        private float m_fIconTop;
        private float m_fTextLeft;
        private float m_fTextTop;
        private bool m_bUseIconLeft;
        private bool m_bUseIconTop;
        private bool m_bUseTextLeft;
        private bool m_bUseTextTop;

        private float m_fMinimumFontSize = 7f;
        private bool m_bDecreaseFontSizeAccordingToContent;

        private int m_nDownShiftToRight;
        private int m_nDownShiftToBottom;

        private DialogResult m_DialogResult = DialogResult.None;
        private bool m_bIsDefault;

        private bool m_bHover;
        private bool m_bDown;

        #endregion

        #region ctor
        public cMultiResButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
        #endregion

        #region State images, fonts and colours
        [DefaultValue(null)]
        public Image NormalIcon { get { return m_NormalIcon; } set { m_NormalIcon = value; Invalidate(); } }
        [DefaultValue(null)]
        public Image HoverIcon { get { return m_HoverIcon; } set { m_HoverIcon = value; Invalidate(); } }
        [DefaultValue(null)]
        public Image DownIcon { get { return m_DownIcon; } set { m_DownIcon = value; Invalidate(); } }
        [DefaultValue(null)]
        public Image DisabledIcon { get { return m_DisabledIcon; } set { m_DisabledIcon = value; Invalidate(); } }

        [DefaultValue(null)]
        public Font NormalFont { get { return m_NormalFont; } set { m_NormalFont = value; Invalidate(); } }
        [DefaultValue(null)]
        public Font HoverFont { get { return m_HoverFont; } set { m_HoverFont = value; Invalidate(); } }
        [DefaultValue(null)]
        public Font DownFont { get { return m_DownFont; } set { m_DownFont = value; Invalidate(); } }
        [DefaultValue(null)]
        public Font DisabledFont { get { return m_DisabledFont; } set { m_DisabledFont = value; Invalidate(); } }

        public Color NormalForeColor { get { return m_NormalForeColor; } set { m_NormalForeColor = value; Invalidate(); } }
        public Color HoverForeColor { get { return m_HoverForeColor; } set { m_HoverForeColor = value; Invalidate(); } }
        public Color DownForeColor { get { return m_DownForeColor; } set { m_DownForeColor = value; Invalidate(); } }
        public Color DisabledForeColor { get { return m_DisabledForeColor; } set { m_DisabledForeColor = value; Invalidate(); } }

        /// <summary>Left end of the three-part background (drawn at its own width).</summary>
        [DefaultValue(null)]
        public Image LeftImage { get { return m_LeftImage; } set { m_LeftImage = value; Invalidate(); } }
        /// <summary>Middle of the three-part background (stretched between the ends).</summary>
        [DefaultValue(null)]
        public Image MiddleImage { get { return m_MiddleImage; } set { m_MiddleImage = value; Invalidate(); } }
        /// <summary>Right end of the three-part background (drawn at its own width).</summary>
        [DefaultValue(null)]
        public Image RightImage { get { return m_RightImage; } set { m_RightImage = value; Invalidate(); } }
        /// <summary>Draws LeftImage, MiddleImage and RightImage behind the icon and text.</summary>
        public bool ThreePartImage { get { return m_bThreePartImage; } set { m_bThreePartImage = value; Invalidate(); } }
        /// <summary>The icons already show the disabled look: a disabled button without DisabledIcon draws NormalIcon as it is instead of greying it.</summary>
        public bool ImageContainsDisableImage { get { return m_bImageContainsDisableImage; } set { m_bImageContainsDisableImage = value; Invalidate(); } }
        #endregion

        #region Layout
        public float IconLeft { get { return m_fIconLeft; } set { m_fIconLeft = value; Invalidate(); } }
        public float IconTop { get { return m_fIconTop; } set { m_fIconTop = value; Invalidate(); } }
        public float TextLeft { get { return m_fTextLeft; } set { m_fTextLeft = value; Invalidate(); } }
        public float TextTop { get { return m_fTextTop; } set { m_fTextTop = value; Invalidate(); } }
        /// <summary>Place the icon at IconLeft instead of centring it across.</summary>
        public bool UseIconLeft { get { return m_bUseIconLeft; } set { m_bUseIconLeft = value; Invalidate(); } }
        /// <summary>Place the icon at IconTop instead of centring it down.</summary>
        public bool UseIconTop { get { return m_bUseIconTop; } set { m_bUseIconTop = value; Invalidate(); } }
        /// <summary>Place the text at TextLeft instead of centring it across.</summary>
        public bool UseTextLeft { get { return m_bUseTextLeft; } set { m_bUseTextLeft = value; Invalidate(); } }
        /// <summary>Place the text at TextTop instead of centring it down.</summary>
        public bool UseTextTop { get { return m_bUseTextTop; } set { m_bUseTextTop = value; Invalidate(); } }

        /// <summary>The smallest size DecreaseFontSizeAccordingToContent shrinks the font to.</summary>
        public float MinimumFontSize { get { return m_fMinimumFontSize; } set { m_fMinimumFontSize = value; Invalidate(); } }
        /// <summary>Shrinks the font (not below MinimumFontSize) until the text fits the button's width.</summary>
        public bool DecreaseFontSizeAccordingToContent { get { return m_bDecreaseFontSizeAccordingToContent; } set { m_bDecreaseFontSizeAccordingToContent = value; Invalidate(); } }

        /// <summary>Pixels the icon and text move right while the button is held down.</summary>
        public int DownShiftToRight { get { return m_nDownShiftToRight; } set { m_nDownShiftToRight = value; Invalidate(); } }
        /// <summary>Pixels the icon and text move down while the button is held down.</summary>
        public int DownShiftToBottom { get { return m_nDownShiftToBottom; } set { m_nDownShiftToBottom = value; Invalidate(); } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override Font Font { get { return base.Font; } set { base.Font = value; Invalidate(); } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; Invalidate(); } }
        #endregion

        #region IButtonControl
        public DialogResult DialogResult { get { return m_DialogResult; } set { m_DialogResult = value; } }

        public void NotifyDefault(bool value)
        {
            m_bIsDefault = value;
        }

        public void PerformClick()
        {
            if (Enabled && Visible)
                OnClick(EventArgs.Empty);
        }
        #endregion

        #region Overridden Methods
        protected override void OnClick(EventArgs e)
        {
            // Like Button: a button with a DialogResult closes a modal form with that result.
            Form oForm = FindForm();
            if (oForm != null && m_DialogResult != DialogResult.None)
                oForm.DialogResult = m_DialogResult;
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_bHover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_bHover = false;
            m_bDown = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_bDown = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_bDown = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            m_bDown = false;
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;

            if (m_bThreePartImage)
                DrawThreePartImage(g);

            int nShiftX = 0, nShiftY = 0;
            if (Enabled && m_bDown)
            {
                nShiftX = m_nDownShiftToRight;
                nShiftY = m_nDownShiftToBottom;
            }

            Image oIcon = GetStateIcon();
            if (oIcon != null)
            {
                float fX = m_bUseIconLeft ? m_fIconLeft : (Width - oIcon.Width) / 2f;
                float fY = m_bUseIconTop ? m_fIconTop : (Height - oIcon.Height) / 2f;
                if (!Enabled && m_DisabledIcon == null && !m_bImageContainsDisableImage)
                    ControlPaint.DrawImageDisabled(g, oIcon, (int)fX + nShiftX, (int)fY + nShiftY, Color.Transparent);
                else
                    g.DrawImage(oIcon, fX + nShiftX, fY + nShiftY, oIcon.Width, oIcon.Height);
            }

            if (!string.IsNullOrEmpty(Text))
            {
                Font oFont = GetStateFont();
                bool bOwnFont = false;
                Size oTextSize = TextRenderer.MeasureText(g, Text, oFont);
                if (m_bDecreaseFontSizeAccordingToContent)
                {
                    float fSize = oFont.Size;
                    while (oTextSize.Width > Width && fSize - 0.5f >= m_fMinimumFontSize)
                    {
                        fSize -= 0.5f;
                        Font oSmaller = new Font(oFont.FontFamily, fSize, oFont.Style, oFont.Unit);
                        if (bOwnFont)
                            oFont.Dispose();
                        oFont = oSmaller;
                        bOwnFont = true;
                        oTextSize = TextRenderer.MeasureText(g, Text, oFont);
                    }
                }
                int nX = (m_bUseTextLeft ? (int)m_fTextLeft : (Width - oTextSize.Width) / 2) + nShiftX;
                int nY = (m_bUseTextTop ? (int)m_fTextTop : (Height - oTextSize.Height) / 2) + nShiftY;
                TextRenderer.DrawText(g, Text, oFont, new Point(nX, nY), GetStateForeColor(), TextFormatFlags.NoPrefix);
                if (bOwnFont)
                    oFont.Dispose();
            }
        }
        #endregion

        #region Methods
        private Image GetStateIcon()
        {
            Image oIcon = null;
            if (!Enabled)
                oIcon = m_DisabledIcon;
            else if (m_bDown)
                oIcon = m_DownIcon ?? m_HoverIcon;
            else if (m_bHover)
                oIcon = m_HoverIcon;
            return oIcon ?? m_NormalIcon;
        }

        private Font GetStateFont()
        {
            Font oFont = null;
            if (!Enabled)
                oFont = m_DisabledFont;
            else if (m_bDown)
                oFont = m_DownFont;
            else if (m_bHover)
                oFont = m_HoverFont;
            return oFont ?? m_NormalFont ?? Font;
        }

        private Color GetStateForeColor()
        {
            Color oColor = Color.Empty;
            if (!Enabled)
                oColor = m_DisabledForeColor.IsEmpty ? SystemColors.GrayText : m_DisabledForeColor;
            else if (m_bDown)
                oColor = m_DownForeColor;
            else if (m_bHover)
                oColor = m_HoverForeColor;
            if (oColor.IsEmpty)
                oColor = m_NormalForeColor;
            return oColor.IsEmpty ? ForeColor : oColor;
        }

        private void DrawThreePartImage(Graphics g)
        {
            int nLeft = m_LeftImage != null ? m_LeftImage.Width : 0;
            int nRight = m_RightImage != null ? m_RightImage.Width : 0;
            if (m_LeftImage != null)
                g.DrawImage(m_LeftImage, 0, 0, nLeft, Height);
            if (m_MiddleImage != null && Width - nLeft - nRight > 0)
                g.DrawImage(m_MiddleImage, nLeft, 0, Width - nLeft - nRight, Height);
            if (m_RightImage != null)
                g.DrawImage(m_RightImage, Width - nRight, 0, nRight, Height);
        }
        #endregion
    }
}
