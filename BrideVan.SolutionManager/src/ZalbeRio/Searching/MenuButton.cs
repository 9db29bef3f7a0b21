/*
 * Makes a button that opens its attached context menu just below itself on a click or on Return or
 * Space. It also paints a small downward triangle at its right edge to mark it as a drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    public class MenuButton : Button
    {
        [DefaultValue(null)]
        public ContextMenuStrip Menu { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Without a menu the button behaves as a plain button.
            if (Menu != null)
                ShowMenu();
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            base.OnKeyDown(kevent);
            if (Menu != null)
                if (kevent.KeyCode == Keys.Return || kevent.KeyCode == Keys.Space)
                    ShowMenu();
        }

        private void ShowMenu()
        {
            // The offset (0, Height) puts the menu's top-left corner at the button's bottom-left
            // corner.
            Menu.Show(this, 0, Height);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // Draw little triangle at button right
            int x = ClientRectangle.Width - 14;
            // For a 75 by 23 client area, x is 61 and y is 10, giving corners (61,10), (68,10) and
            // (64,14): a seven-pixel-wide triangle pointing down.
            int y = ClientRectangle.Height / 2 - 1;
            // The shadow colour signals the disabled state.
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
            Point[] points = new Point[] {
                new Point(x, y),
                new Point(x + 7, y),
                new Point(x + 3, y + 4)
                };
            pevent.Graphics.FillPolygon(brush, points);
        }
    }
}
