/*
 * Check box drawn as a round button. On every paint it switches to button appearance, turns off
 * autosize and clips the control to an ellipse filling its client area, so the shape follows size
 * changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace bravaRen
{
    public class RoundCheckBox : CheckBox
    {
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent)
        {
            this.Appearance = Appearance.Button;
            this.AutoSize = false;

            using (GraphicsPath grPath = new GraphicsPath())
            {
                grPath.AddEllipse(0, 0, this.ClientSize.Width, this.ClientSize.Height);

                this.Region = new System.Drawing.Region(grPath);
            }
            base.OnPaint(pevent);
        }

        override protected void OnHandleDestroyed(EventArgs e) => base.OnHandleDestroyed(e);

    }

}
