/*
 * The scrolling, double-buffered panel that holds the rows of the register editor (Resources/VisualRegisterTable).
 */
using System.Windows.Forms;

namespace GalnoNex.DalvaTor
{
    public class CustomPanel : Panel
    {
        public CustomPanel()
        {
            DoubleBuffered = true;
            AutoScroll = true;
        }
    }
}
