/*
 * A custom-painted control for one diagram block. OnPaint dispatches on the integer kind. Each
 * drawing routine renders borders or shapes and then centres the control's Text in its Font and
 * ForeColor. ButtonType and TrueFalseRatio are only stored here, for MenuForm to read and set when
 * the block is edited. DrawColor fills the header shape.
 */
using Structogram.Model;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Structogram.View
{
    /// <summary>
    /// Draws one diagram block. The type is one of StructogramForm's kinds: SEQUENCE draws a plain
    /// box, IFELSE a two-way branch and HEADER a header; any other value draws nothing. The side
    /// widths set the border thickness of each edge.
    /// </summary>
    public class StructogramButton : Control
    {
        /// <summary>
        /// These are the border widths for each edge, passed in that order to
        /// ControlPaint.DrawBorder.
        /// </summary>
        private int top;
        private int left;
        private int bottom;
        private int right;
        private int type;
        private Color drawColor;
        private float trueFalseRatio;
        private Enums.Types buttonType;

        public StructogramButton(int top, int left, int bottom, int right, int type, Enums.Types buttonType)
        {
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.type = type;
            this.buttonType = buttonType;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if(this.type == StructogramForm.SEQUENCE)
            {
                DrawSequence(e);
            }
            else if(this.type == StructogramForm.IFELSE)
            {
                DrawIfElse(e);
            }
            else if(this.type == StructogramForm.HEADER)
            {
                DrawHeader(e);
            }
        }
        private void DrawSequence(PaintEventArgs e)
        {
            // The border and text span the whole client area.
            Rectangle rec = new Rectangle(0, 0, this.Width, this.Height);
            ControlPaint.DrawBorder(e.Graphics, rec, Color.Black, this.left, ButtonBorderStyle.Solid, Color.Black, this.top, ButtonBorderStyle.Solid, Color.Black, this.right, ButtonBorderStyle.Solid, Color.Black, this.bottom, ButtonBorderStyle.Solid);
            this.WriteText(e, rec);
            DoubleBuffered = true;
        }

        private void DrawIfElse(PaintEventArgs e)
        {
            this.DrawSequence(e);
            // Two diagonals cut the bottom corners. For Width 200 and Height 40, they run from
            // (0,20) to (20,40) and from (180,40) to (200,20).
            e.Graphics.DrawLine(Pens.Black, 0, this.Height / 2, this.Height / 2, this.Height);
            e.Graphics.DrawLine(Pens.Black, this.Width - this.Height / 2, this.Height, this.Width, this.Height / 2);
        }

        private void DrawHeader(PaintEventArgs e)
        {
            GraphicsPath path = new GraphicsPath();
            // The rounded header takes the top Height − 20 pixels, with half-circle arcs 20 px
            // wide at each end. A vertical stem fills the remaining 20 px at the centre. For
            // Height 60, the box spans y 0..40 and the stem spans 40..60.
            path.AddLine(new PointF(10, 0), new PointF(this.Width - 20, 0));
            path.AddArc(new RectangleF(this.Width - 25, 0, 20, this.Height - 20), 270, 180);
            path.AddLine(new PointF(10, this.Height - 20), new PointF(this.Width - 20, this.Height - 20));
            path.AddArc(new RectangleF(0, 0, 20, this.Height - 20), 90, 180);
            // The stem lies below the path, so filling the path afterwards does not cover it.
            e.Graphics.DrawLine(Pens.Black, this.Width / 2, this.Height - 20, this.Width / 2, this.Height);
            SolidBrush brush = new SolidBrush(this.drawColor);
            e.Graphics.FillPath(brush, path);
            e.Graphics.DrawPath(Pens.Black, path);
            this.BackColor = Color.DarkGray;
            // The text is confined to the straight part of the header, between the arcs and above
            // the stem.
            this.WriteText(e, new RectangleF(10, 0, this.Width - 20, this.Height - 20));
            brush.Dispose();
            path.Dispose();

        }

        /// <summary>
        /// The text is centred both horizontally and vertically. The brush and format are disposed
        /// after drawing.
        /// </summary>
        private void WriteText(PaintEventArgs e, RectangleF rec)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            SolidBrush brush = new SolidBrush(this.ForeColor);
            e.Graphics.DrawString(this.Text, this.Font, brush, rec, format);
            brush.Dispose();
            format.Dispose();

        }

        /// <summary>
        /// This is write-only and is used only when a header is painted.
        /// </summary>
        public Color DrawColor {
            set {
                this.drawColor = value;
            }
        }

        public float TrueFalseRatio
        {
            get
            {
                return this.trueFalseRatio;
            }
            set
            {
                this.trueFalseRatio = value;
            }
        }

        public Enums.Types ButtonType
        {
            get
            {
                return this.buttonType;
            }
            set
            {
                this.buttonType = value;
            }
        }

        /// <summary>
        /// The setter does not repaint, so a new kind shows only on the control's next paint.
        /// </summary>
        public int Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
    }
}
