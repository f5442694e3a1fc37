namespace XComponent.SliderBar
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// The slider bar: a track bar whose design-time handles and properties MACTrackBarDesigner
    /// trims (AutoSize keeps its thickness, so only the length axis resizes).
    /// </summary>
    [Designer(typeof(XComponent.SliderBar.Designer.MACTrackBarDesigner))]
    public class MACTrackBar : TrackBar
    {
    }
}
