using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// A panel with a two-colour gradient background (BackColor to BackColor2, top to bottom) and a
/// border of BorderWidth pixels in BorderColor.
/// </summary>
public class CustomPanel : Panel
{
    #region Variables
    private Color m_BackColor2 = Color.Transparent;
    private Color m_BorderColor = Color.Black;
    private int m_nBorderWidth = 0;
    #endregion

    public CustomPanel()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
    }

    public Color BackColor2 { get { return m_BackColor2; } set { m_BackColor2 = value; Invalidate(); } }
    public Color BorderColor { get { return m_BorderColor; } set { m_BorderColor = value; Invalidate(); } }
    public int BorderWidth { get { return m_nBorderWidth; } set { m_nBorderWidth = value; Invalidate(); } }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);
        if (Width > 0 && Height > 0 && BackColor2 != BackColor)
        {
            using (LinearGradientBrush oBrush = new LinearGradientBrush(ClientRectangle, BackColor, BackColor2, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(oBrush, ClientRectangle);
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (m_nBorderWidth > 0)
        {
            using (Pen oPen = new Pen(m_BorderColor, m_nBorderWidth))
            {
                oPen.Alignment = PenAlignment.Inset;
                e.Graphics.DrawRectangle(oPen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
