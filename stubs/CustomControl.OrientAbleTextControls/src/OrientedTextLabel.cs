// Stand-in for CustomControl.OrientAbleTextControls.OrientedTextLabel, a third-party label that paints its text
// rotated (used by the chart module's ChartView.Designer.cs for the vertical caption beside the measurement lists).
// Written from that caller: RotationAngle, TextDirection and TextOrientation; the text is turned clockwise by
// RotationAngle degrees about the centre of the label.
using System.Drawing;
using System.Windows.Forms;

namespace CustomControl.OrientAbleTextControls
{
    public enum Direction
    {
        Clockwise
    }

    public enum Orientation
    {
        Rotate
    }

    public class OrientedTextLabel : Label
    {
        double rotationAngle;

        public double RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; Invalidate(); }
        }

        public Direction TextDirection { get; set; }

        public Orientation TextOrientation { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TranslateTransform(ClientSize.Width / 2f, ClientSize.Height / 2f);
            e.Graphics.RotateTransform((float)rotationAngle);
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(Text, Font, brush, PointF.Empty, format);
        }
    }
}
