/*
 * A ListView that paints through an off-screen buffer, doing all painting in WM_PAINT, to cut
 * flicker.
 */
using System.Windows.Forms;


namespace HFT_Config_tool
{
    class DoubleBufferListView : ListView
    {
        public DoubleBufferListView()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer |
                          ControlStyles.DoubleBuffer |
                          ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
        }
    }
}
