/*
 * Draws a Windows Forms progress bar by hand: the background, a gradient bar whose width follows
 * Position within PositionMin to PositionMax, optionally cut into separate steps, a border, and
 * the Text centred with an optional shadow. Every appearance setter stores its value and calls
 * Invalidate, so the next OnPaint redraws with it. OnPaint asks MakeBrush for the bar's gradient.
 * Position is clamped whenever it or either bound changes, so OnPaint can rely on it being in
 * range.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DRALAREN.FWDownload
{
    /// <summary>
    /// Progress bar drawn with a gradient bar, optionally cut into steps, and its Text centred on
    /// it. Position is kept between PositionMin and PositionMax.
    /// </summary>
    public class XpProgressBar : Control
    {
        /// <summary>
        /// Kept within _positionMin to _positionMax by the Position setter; the range is 0 to 100
        /// by default.
        /// </summary>
        private int _position;
        private int _positionMin;
        private int _positionMax = 100;
        private Color _colorBackGround = Color.White;
        private Color _colorBarBorder = Color.LightBlue;
        private Color _colorBarCenter = Color.Blue;
        private Color _colorText = Color.Black;
        private GradientMode _gradientStyle = GradientMode.Vertical;
        /// <summary>
        /// Gap in pixels between bar steps; zero or less draws the bar as one solid block.
        /// </summary>
        private int _steepDistance = 2;
        /// <summary>
        /// Width in pixels of each bar step.
        /// </summary>
        private int _steepWidth = 6;
        private bool _textShadow = true;
        /// <summary>
        /// Alpha, 0 to 255, of the black shadow drawn behind the text.
        /// </summary>
        private int _textShadowAlpha = 150;

        public XpProgressBar()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker, and ResizeRedraw
            // repaints on every resize because the bar width depends on Width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public int Position
        {
            get { return _position; }
            // Clamps to the bounds: with 0 to 100, setting 150 stores 100 and setting -5 stores 0.
            // The minimum is applied last, so if PositionMin exceeds PositionMax the value ends at
            // PositionMin.
            set { _position = Math.Max(_positionMin, Math.Min(_positionMax, value)); Invalidate(); }
        }

        public int PositionMin
        {
            get { return _positionMin; }
            // Reassigning Position clamps the current value against the new bound and repaints.
            set { _positionMin = value; Position = _position; }
        }

        public int PositionMax
        {
            get { return _positionMax; }
            set { _positionMax = value; Position = _position; }
        }

        public Color ColorBackGround { get { return _colorBackGround; } set { _colorBackGround = value; Invalidate(); } }
        public Color ColorBarBorder { get { return _colorBarBorder; } set { _colorBarBorder = value; Invalidate(); } }
        public Color ColorBarCenter { get { return _colorBarCenter; } set { _colorBarCenter = value; Invalidate(); } }
        public Color ColorText { get { return _colorText; } set { _colorText = value; Invalidate(); } }
        public GradientMode GradientStyle { get { return _gradientStyle; } set { _gradientStyle = value; Invalidate(); } }
        public int SteepDistance { get { return _steepDistance; } set { _steepDistance = value; Invalidate(); } }
        public int SteepWidth { get { return _steepWidth; } set { _steepWidth = value; Invalidate(); } }
        public bool TextShadow { get { return _textShadow; } set { _textShadow = value; Invalidate(); } }
        public int TextShadowAlpha { get { return _textShadowAlpha; } set { _textShadowAlpha = value; Invalidate(); } }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            // One pixel short of the size, because DrawRectangle draws its outline one pixel wider
            // and taller than the rectangle it is given.
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var back = new SolidBrush(_colorBackGround))
            {
                g.FillRectangle(back, bounds);
            }

            int range = _positionMax - _positionMin;
            // The bar fills Width - 4, leaving a 2-pixel margin on each side, in proportion to the
            // position. For example, width 104, range 0 to 100 and position 50 give 100 * 50 / 100
            // = 50 pixels. The product is taken as long so that a large width times a large
            // position cannot overflow int. An empty or inverted range draws no bar.
            int barWidth = range <= 0 ? 0 : (int)((long)(Width - 4) * (_position - _positionMin) / range);
            if (barWidth > 0)
            {
                var bar = new Rectangle(2, 2, barWidth, Height - 4);
                using (var brush = MakeBrush(bar))
                {
                    if (_steepDistance <= 0)
                    {
                        g.FillRectangle(brush, bar);
                    }
                    else
                    {
                        // Steps of SteepWidth pixels with SteepDistance gaps start at the bar's
                        // left edge. With width 6 and gap 2 they begin at x = 2, 10, 18 and so on,
                        // and the last step is cut short at the bar's right edge.
                        for (int x = bar.Left; x < bar.Right; x += _steepWidth + _steepDistance)
                        {
                            g.FillRectangle(brush, x, bar.Top, Math.Min(_steepWidth, bar.Right - x), bar.Height);
                        }
                    }
                }
            }

            using (var border = new Pen(_colorBarBorder))
            {
                g.DrawRectangle(border, bounds);
            }

            if (Text.Length != 0)
            {
                var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                // The shadow is drawn first, offset one pixel down and right, so that the text
                // lands on top of it.
                if (_textShadow)
                {
                    using (var shadow = new SolidBrush(Color.FromArgb(_textShadowAlpha, Color.Black)))
                    {
                        g.DrawString(Text, Font, shadow, new RectangleF(1, 1, Width, Height), format);
                    }
                }
                using (var text = new SolidBrush(_colorText))
                {
                    g.DrawString(Text, Font, text, new RectangleF(0, 0, Width, Height), format);
                }
            }
        }

        /// <summary>
        /// The bar runs from the border colour at its edges to the centre colour, in the direction
        /// GradientStyle names.
        /// </summary>
        private Brush MakeBrush(Rectangle bar)
        {
            bool vertical = _gradientStyle == GradientMode.Vertical || _gradientStyle == GradientMode.VerticalCenter;
            // Diagonal runs at 45 degrees, the two vertical styles at 90 degrees (top to bottom),
            // and any other style at 0 degrees (left to right).
            float angle = _gradientStyle == GradientMode.Diagonal ? 45f : vertical ? 90f : 0f;
            var brush = new LinearGradientBrush(bar, _colorBarBorder, _colorBarCenter, angle);
            // For the centre styles the blend goes from the border colour to the centre colour at
            // the middle and back to the border colour. Otherwise it runs from the border colour
            // at the start to the centre colour at the far end.
            if (_gradientStyle == GradientMode.VerticalCenter || _gradientStyle == GradientMode.HorizontalCenter)
            {
                brush.SetBlendTriangularShape(0.5f);
            }
            return brush;
        }
    }
}
