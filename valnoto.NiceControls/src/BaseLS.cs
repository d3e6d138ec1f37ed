using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace valnoto.NiceControls
{
    /// <summary>
    /// A labeled slider: a pan line with a pointer that the user drags with the
    /// left mouse button, the limits labeled at the ends of the line and the value
    /// below it. A subclass decides how a value and a pointer position map to each
    /// other.
    /// </summary>
    public abstract class BaseLS : UserControl
    {
        /// <summary>
        /// Notification sent when Min or Max has changed.
        /// </summary>
        public event LimitsChangedHandler LimitsChanged;
        public delegate void LimitsChangedHandler(Object o, EventArgs e);


        #region Protected Variables
        // m_min <= m_val <= m_max
        protected double m_min = 0;
        protected double m_max = 100;
        protected double m_val = 0;

        /// <summary>
        /// The span of the pan line inside the client area, and the pointer's x in pixels.
        /// </summary>
        protected Rectangle m_DrawingRectangle;
        protected int m_SliderCenter;

        private const int margin = 5;
        private const int pointerHeight = 10;
        #endregion Protected Variables


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        protected BaseLS()
        {
            DoubleBuffered = true;
            Size = new Size(250, 40);
            Paint += theControl_Paint;
            Resize += theControl_Resize;
            MouseDown += theControl_MouseEvent;
            MouseMove += theControl_MouseEvent;
            theControl_Resize(null, null);
        }
        #endregion Constructor


        #region Properties
        [Category("Data")]
        [Description("The lower limit of the slider.")]
        public double Min
        {
            get { return m_min; }
            set
            {
                m_min = value;
                if (LimitsChanged != null) LimitsChanged(this, EventArgs.Empty);
                Invalidate();
            }
        }

        [Category("Data")]
        [Description("The upper limit of the slider.")]
        public double Max
        {
            get { return m_max; }
            set
            {
                m_max = value;
                if (LimitsChanged != null) LimitsChanged(this, EventArgs.Empty);
                Invalidate();
            }
        }

        [Category("Data")]
        [Description("The numerical value.")]
        public double Value
        {
            get { return m_val; }
            set
            {
                m_val = value;
                Invalidate();
            }
        }
        #endregion Properties


        #region Overridables
        /// <summary>
        /// The pointer's place on the pan line for value v, from 0 at its left end to 1 at its
        /// right end; outside 0..1 no pointer is drawn.
        /// </summary>
        protected abstract double ComputePointerFraction(double v);

        /// <summary>
        /// The value that the pointer at m_SliderCenter stands for.
        /// </summary>
        protected abstract double ValueFromSliderPosition();
        #endregion Overridables


        #region Private Methods
        private void theControl_Resize(object sender, EventArgs e)
        {
            m_DrawingRectangle = new Rectangle(margin, margin, Math.Max(ClientSize.Width - 2 * margin, 2), pointerHeight);
            Invalidate();
        }

        private void theControl_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int liney = m_DrawingRectangle.Top + m_DrawingRectangle.Height / 2;
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            using (StringFormat sf = new StringFormat())
            {
                g.DrawLine(pen, m_DrawingRectangle.Left, liney, m_DrawingRectangle.Right - 1, liney);

                double fraction = ComputePointerFraction(m_val);
                if (fraction >= 0 && fraction <= 1)
                {
                    m_SliderCenter = (int)(m_DrawingRectangle.Left + fraction * (m_DrawingRectangle.Width - 1) + 0.5);
                    g.FillPolygon(brush, new Point[] {
                        new Point(m_SliderCenter, liney),
                        new Point(m_SliderCenter - 4, m_DrawingRectangle.Top),
                        new Point(m_SliderCenter + 4, m_DrawingRectangle.Top) });
                    g.DrawLine(pen, m_SliderCenter, m_DrawingRectangle.Top, m_SliderCenter, m_DrawingRectangle.Bottom);
                }

                float texty = m_DrawingRectangle.Bottom + 2;
                sf.Alignment = StringAlignment.Near;
                g.DrawString(m_min.ToString("G4"), Font, brush, m_DrawingRectangle.Left, texty, sf);
                sf.Alignment = StringAlignment.Far;
                g.DrawString(m_max.ToString("G4"), Font, brush, m_DrawingRectangle.Right, texty, sf);
                sf.Alignment = StringAlignment.Center;
                g.DrawString(m_val.ToString("G4"), Font, brush, m_DrawingRectangle.Left + m_DrawingRectangle.Width / 2, texty, sf);
            }
        }

        /// <summary>
        /// A press or drag with the left button puts the pointer under the mouse, held on the
        /// pan line, and takes its value.
        /// </summary>
        private void theControl_MouseEvent(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            m_SliderCenter = Math.Max(m_DrawingRectangle.Left, Math.Min(e.X, m_DrawingRectangle.Right - 1));
            Value = ValueFromSliderPosition();
        }
        #endregion Private Methods
    }
}
