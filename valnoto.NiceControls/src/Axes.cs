using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace valnoto.NiceControls
{
    /// <summary>
    /// Plain holder of the four limits of a zoomed view; nothing here checks that X1 &lt;= X2 or Y1
    /// &lt;= Y2.
    /// </summary>
    class ZoomSetting
    {
        internal double X1;
        internal double X2;
        internal double Y1;
        internal double Y2;

        internal ZoomSetting()
        {
        }

        internal ZoomSetting(double x1, double x2, double y1, double y2)
        {
            X1 = x1;
            X2 = x2;
            Y1 = y1;
            Y2 = y2;
        }
    }


    /// <summary>
    ///  
    /// This class takes an input min and max and does the following:
    ///   -Determines nice min and max limits for the scale.
    ///   -Computes "nice" tick spacing to get nice looking numbers
    ///   -Determines tick spacing of major tic marks
    ///   
    /// </summary>
    /// 
    public class AxisTics : Object
    {
        /// <summary>
        /// Count of valid entries in TicLabel and TicValue after the last Compute; entries past
        /// this index are left over from earlier calls.
        /// </summary>
        public int NTics
        {
            get { return m_nTics; }
        }

        public double Min
        {
            get { return m_GraphMin; }
        }

        public double Max
        {
            get { return m_GraphMax; }
        }

        /// <summary>
        /// Only read by the automatic path in Compute; a forced scale ignores it.
        /// </summary>
        public bool ForceIncludeZero
        {
            get {return m_ForceIncludeZero; }
            set { m_ForceIncludeZero = value; LastDataMin = double.NaN; }
        }

        // If you want to Force the scale values then call ForceScale() and the automatic
        // scaling is NOT used and the ticks are created based on the forced min,
        // number of ticks, spacing and number of digits.
        double LastDataMin = double.NaN;
        double LastDataMax = double.NaN;

        bool ForceScaling = false;
        double ForceMinTickValue = 0.0;
        int ForceNTicks = 0;
        double ForceTickValueSpacing = 0.0;
        int ForceDigits = 0;  // digits after decimal point

        /// <summary>
        /// String representation of tick lables
        /// </summary>
        /// 
        public string[] TicLabel = new string[12];

        /// <summary>
        /// Double representation of tick lables
        /// </summary>
        /// 
        public double[] TicValue = new double[12];

        int m_nTics = 0;
        double m_GraphMin = 0.0;
        double m_GraphMax = 1.0;

        bool m_ForceIncludeZero = false;

        /// <summary>
        /// Calling this function bypassess all the automatc scaling and forces the ticks to a
        /// certain place.
        /// </summary>
        /// <param name="minTickValue"></param>
        /// <param name="nticks"></param>
        /// <param name="TickValueSpacing"></param>
        /// <param name="digits"></param>
        /// 
        /// 
        public void ForceScale(double minTickValue, int nticks, double TickValueSpacing, int digits)
        {
            ForceScaling = true;

            ForceMinTickValue = minTickValue;
            ForceNTicks = nticks;
            ForceTickValueSpacing = TickValueSpacing;
            ForceDigits = digits;

            // The arrays only ever grow, so a smaller nticks keeps the larger arrays. The
            // automatic path still assumes room for 12 ticks.
            if (TicLabel.Length < nticks)
            {
                TicLabel = new string[nticks];
                TicValue = new double[nticks];
            }

            // Set up some values so that the next call to Compute(...)
            // will do its work.
            LastDataMin = 999.0;
            LastDataMax = 0;
        }


        /// <summary>
        /// Compute the display values based on the size of the data that is to
        /// be plotted.
        /// </summary>
        /// <param name="dataMin">Lowest value of the data</param>
        /// <param name="dataMax">Largest value of the data</param>
        /// 
        public void Compute(double dataMin, double dataMax)
        {
            // Can we get away without recomputing these values?
            if (dataMin == LastDataMin && dataMax == LastDataMax)
                return;

            double step;
            int digits;

            if (ForceScaling == true)
            {
                // Simply set the variable to the forced scale values.
                m_GraphMin = ForceMinTickValue;
                // Example: min 0, 5 ticks, spacing 0.25 gives a max of 1.0, so the loop below
                // emits 0, 0.25, 0.5, 0.75, 1.0.
                m_GraphMax = m_GraphMin + (ForceNTicks-1)*ForceTickValueSpacing;
                step = ForceTickValueSpacing;
                digits = ForceDigits;
            }
            else
            {
                // Compute the tick values and nice scale values based on 
                // the input data limits.
                double rangeMin = dataMin;
                double rangeMax = dataMax;
                if (ForceIncludeZero == true)
                {
                    // Force zero to be included in the scale of an axis always.
                    if (dataMin > 0) rangeMin = 0;
                    if (dataMax < 0) rangeMax = 0;
                }

                NiceSize(rangeMin, rangeMax, out m_GraphMin, out m_GraphMax, out step, out digits);
            }

            // Generate a string
            string GraphFmt = "";
            // Digits is negative when the step is fractional. For example, digits -2 gives "F2".
            // Zero or positive digits keep the empty general format.
            if (digits < 0 && digits > -99)
            {
                GraphFmt = "F" + (-digits);
            }

            // Create the tick values and strings.
            m_nTics = 0;
            // The floating sum can drift, so the last tick can be dropped if it lands a hair above
            // m_GraphMax. The arrays must hold every tick the loop produces.
            for (double sigvalue = m_GraphMin; sigvalue <= m_GraphMax; sigvalue += step)
            {
                // Use 'zero' instead of a small number. This can result
                // in ticks like '0.00000E-10' being generated.
                double value = Math.Abs(sigvalue);
                // Both limits must hold, so a value counts as zero only when it is tiny in
                // absolute terms and also tiny next to the step.
                if (value < 1e-10 && value < (1e-5) * Math.Abs(step))
                {
                    TicLabel[m_nTics] = "0";
                }
                else
                {
                    TicLabel[m_nTics] = sigvalue.ToString(GraphFmt);
                }

                TicValue[m_nTics] = sigvalue;
                m_nTics++;
            }


            // Reformat the tick values into somthing that doesn't have exponentialsexcept
            // when needed. This is done by dividing all of the tics with a power of ten
            // and thus extraction some of the digits before the decimal point into the tick labels.

            // If ticks starts with "0" and ends with "0.000" then find the longest
            // zero prefix then create a new tick array.
            int i0 = 0;  // the index to the first non-zero-length tick
            // A one-character first label (such as "0") is skipped when checking for a long run of
            // leading zeros.
            if (TicLabel[0].Length < 2)
                i0 = 1;

            // Scaled notation is used only when the labels start with at least four zeros after
            // the point.
            if (TicLabel[i0].StartsWith("0.0000") || TicLabel[i0].StartsWith("-0.0000"))
            {
                int nshift = int.MaxValue;
                int trueshift = 0;

                for (int i = 0; i < m_nTics; i++)
                {
                    string val = TicLabel[i];

                    if (val.Length > 2)
                    {
                        int pt = val.IndexOf('.');

                        // This settles the problem with % format strings without this a
                        // a 5.0000123 string would turn into 5.00001E-0
                        int sig = pt + 1;
                        // The bound check comes after the character read. The loop stops on the
                        // last character, so it never reads past the end.
                        while (val[sig] == '0' && sig < (val.Length - 1))
                            sig++;

                        // The multiplier and format below use the smallest shift, kept in nshift.
                        trueshift = sig - pt;
                        if (trueshift < nshift)
                            nshift = trueshift;
                    }
                }

                GraphFmt = "F" + (-digits - nshift);
                double multiply = Math.Pow(10, nshift);

                // TicValue is not rewritten in this pass, so it keeps the unscaled values from the
                // first pass.
                m_nTics = 0;
                for (double sigvalue = m_GraphMin; sigvalue <= m_GraphMax; sigvalue += step)
                {
                    // Use 'zero' instead of a small number. This can result
                    // in ticks like '0.00000E-10' being generated.
                    double value = Math.Abs(sigvalue);
                    if (value < 1e-10 && value < (1e-5) * Math.Abs(step))
                    {
                        TicLabel[m_nTics] = "0";
                    }
                    else
                    {
                        // Example: 0.00025 with a shift of 4 prints as 2.5E-4 (the exact digits
                        // depend on GraphFmt).
                        TicLabel[m_nTics] = (sigvalue * multiply).ToString(GraphFmt) + "E-" + nshift;
                    }

                    m_nTics++;
                }
            }

            // These are stored only after a full compute, so that a matching next call can return
            // early.
            LastDataMin = dataMin;
            LastDataMax = dataMax;
        }


        /// <summary>
        /// Determines "nice" upper and lower limits centered about the
        /// ordinate values.  The routine takes the eplicit limits of the
        /// data and determines a nice scale for a graph that is based on 1, or 2, or 5
        /// times a power of 10.
        /// </summary>
        /// <param name="dataMin"></param>
        /// <param name="dataMax"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="step"></param>
        /// <param name="digits"></param>
        private static void NiceSize(double dataMin, double dataMax, out double min, out double max,
            out double step, out int digits)
        {
            // STEP:    Number spacing between tick marks
            // DIGITS:  Contains the amount of digits of precision

            min = dataMin;
            max = dataMax;
            double raw = max - min;

            // With a zero span, the loops below would never end, so a fixed span of ±1 is used.
            if (min == max)
            {
                // For the case where we're given a single number (arguably not a number)
                // like:
                //          0 to 0
                //          52 to 52
                //          -52 to -52

                double span = 1.0;
                min = min - span;
                max = max + span;
                step = 1.0;
                digits = 0;
                return;
            }

            digits = -1;
            double PowerOfTen = 0.1;

            // Create a step size that is the right power of 10
            while (raw > 8.0)
            {
                raw /= 10;
                digits++;
                PowerOfTen *= 10.0; 
            }

            while (raw <= 0.8)
            {
                raw *= 10.0;
                digits--;
                PowerOfTen *= 0.1;
            }

            int multiplier;

            // Create an integer multiple of the step size left over above
            if (raw > 4.0)
            {
                multiplier = 1;
                digits++;
                PowerOfTen *= 10;
            }
            else if (raw > 2.0)
            {
                multiplier = 5;
            }
            else
            {
                multiplier = 2;
            }

            // Provide an initial step option.
            step = multiplier * PowerOfTen;

            fixstep(ref step, ref digits, ref multiplier, ref PowerOfTen, min, max);

            // Compute a truncated min and max value based on the step value.
            // We just have to go away from zero.
            double auxmin = (long)(max / step);
            auxmin *= step;

            // Note that this will turn a minus zero value into a real zero
            if (min == 0)
            {
                auxmin = 0;
            }
            else
            {
                while (auxmin > min) auxmin -= step;
            }

            double auxmax = auxmin;
            if (max == 0)
            {
                auxmax = 0;
            }
            else
            {
                while (auxmax < max) auxmax += step;
            }

            min = auxmin;
            max = auxmax;
        }


        /// <summary>
        /// Make sure the step size is large enough to provide enough
        /// precision in the number displays.
        /// </summary>
        /// <param name="step"></param>
        /// <param name="digits"></param>
        /// <param name="istep"></param>
        /// <param name="aPowerOfTen"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        private static void fixstep(ref double step, ref int digits, ref int istep, 
            ref double aPowerOfTen, double min, double max)
        {
            // What is the smallest step between numbers that we want to ensure
            double minStep = (NextDoubleHigher(max) - max);
            double temp = (NextDoubleHigher(min) - min);
            if (temp > minStep) minStep = temp;
            // The factor of 256 is the margin of distinguishable values required between ticks.
            minStep *= 256;

            //  keep increasing the step size as required until it's larger than the
            //  required minimum step size.
            while (step < minStep)
            {
                if (istep == 1)
                {
                    istep = 2;
                }
                else if (istep == 2)
                {
                    istep = 5;
                }
                else if (istep == 5)
                {
                    istep = 1;
                    digits++;
                    aPowerOfTen *= 10;
                }
                step = istep * aPowerOfTen;
                
            }
        }

        private static long exponentmask = 0x7FF0000000000000;
        /// <summary>
        ///  This returns the next double higher in value than the
        ///  double startdouble. It may safely be assumed that startdouble
        ///  is a finite number (not one of: Infinity, -Infinity, NaN)
        /// </summary>
        private static double NextDoubleHigher(double startdouble)
        {
            // Note well: Both zero and -zero have the same representation, so
            // do the increment/decrement on the actual absolute value
            if (startdouble == 0)
            {
                return double.Epsilon;
            }
            else if (startdouble == -double.Epsilon)
            {
                return 0;
            }
            else if (startdouble == double.MaxValue)
            {
                return double.NaN;
            }
            else
            {
                long dblbits = BitConverter.DoubleToInt64Bits(startdouble);

                if ((dblbits & exponentmask) == exponentmask)
                {
                    return double.NaN; // startdouble is NaN or one of the Infinities.
                }
                else
                {
                    if (startdouble > 0)
                    {
                        // For positive doubles the bit pattern rises in step with the value. A
                        // carry into the exponent field gives the next binade correctly.
                        dblbits++; // Works right, even if it is an exponent
                    }
                    else
                    {
                        // Negative doubles are stored as sign and magnitude, so decrementing the
                        // magnitude bits moves the value up, toward zero.
                        dblbits--;
                    }
                    return BitConverter.Int64BitsToDouble(dblbits);
                }
            }
        }
    }




    /// <summary>
    /// An impleentation of a labeled slider that spans a range that is base 10 exponential.
    /// 
    ///   m_min <= m_val <= m_max
    ///   
    ///   GRAPH TITLE
    ///   0-------1---------10--------100 <--|---|--->102------------------900
    ///   
    ///   In this case the tic marks (1,10,100) are logarithmically spaced. The
    ///   tic positions are always integral powers of 10.
    ///   
    ///   In addition, the actual slider position (that is shown as a pointer)
    ///   does not nececessarily represent the current value.  The value m_val is
    ///   normally displayed below the slider (here 102 below)
    ///   while the pointer position may be different.
    ///   
    ///   The limits m_min and m_max are always expanded to represent the upper
    ///   and lower logarithmic values even if the LimitModeMin and LimitModeMax
    ///   tell us that the limit has not changed from it's original value.
    ///   Therefore, the displayed limits (here 0 and 900) may be different from the
    ///   stored limits.
    ///   
    ///   </summary>
    public class ExponentialLabeledSlider : BaseLS
    {
        /// <summary>
        /// The slope and intercept map f in [0, decades] to a value through slope*10^f + intercept.
        /// They must be rebuilt through ReviseLimits whenever the limits or Decades change.
        /// </summary>
        double m_slope;
        double m_intercept;

        protected int m_decades = 3;


        public ExponentialLabeledSlider()
        {
            LimitsChanged += new LimitsChangedHandler(LimitsHaveChanged);
            ReviseLimits();
        }

        #region Overrides

        /// <summary>
        /// Compute the position of the slider on the pan line.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        protected override double ComputePointerFraction(double v)
        {
            // When v is at or below the intercept, Log10 gives NaN or -Infinity. NaN becomes -1
            // below. -Infinity is passed on as it is.
            double value = Math.Log10((v - m_intercept) / m_slope);

            // Now we need to map 0 to DECADES onto the range of 0 to 1
            value /= m_decades;

            // This absorbs rounding at the lower limit, so a value of exactly m_min maps to
            // fraction 0 and not to a tiny negative number.
            if (value < 0 && -value < 1e-10) 
                value = 0;

            // It's only good if it's between 0 and 1            
            if (Double.IsNaN(value)) 
                value = -1;

            return value;
        }


        /// <summary>
        /// Sense the slider position and get the associated value.
        /// </summary>
        /// <returns></returns>
        protected override double ValueFromSliderPosition()
        {
            // The denominator is Width - 1, so the rightmost pixel maps to a fraction of exactly
            // 1, which is the top decade.
            double sliderFrac = (double)(m_SliderCenter - m_DrawingRectangle.Left) / (m_DrawingRectangle.Width - 1);

            // Map 0 to 1 to 0 to DECADES
            double f = m_decades * sliderFrac;

            // Get back units
            return m_slope * Math.Pow(10.0, f) + m_intercept;
        }
        #endregion


        #region Properties

        [Category("Behavior")]
        [Description("The number of decades used. (1 - 10)")]
        public int Decades
        {
            get { return m_decades; }
            set
            {
                m_decades = value;
                // Clamped to 1..10. Zero decades would make deltaf 0 and the slope infinite.
                if (m_decades <= 0) m_decades = 1;
                if (m_decades > 10) m_decades = 10;

                ReviseLimits();
            }
        }
        #endregion


        #region Private methods.

        // Compute the base value that is required for the pointer location
        // by solving the slider equation for BaseValue.
        // You'll need to call Invalidate to make it draw itself again.
        private void SetBaseValueFromRealValue(double evalue)
        {
            double value = Math.Log10((evalue - m_intercept) / m_slope);

            if (Double.IsNaN(value))
                value = -1;

            Value = value;
        }


        private void LimitsHaveChanged(object o, EventArgs e)
        {
            ReviseLimits();
        }

        private void ReviseLimits()
        {
            // The fundamental equation is
            //  UnitValue = m_slope * 10^f + m_intercept,   0 <= f <= decades
            // With f = 0 giving m_min and f = decades giving m_max we get
            //            m_slope = (m_max - m_min) / (10^decades - 1)
            //            m_intercept = m_min - m_slope
            double deltam = m_max - m_min;
            // Example: min 0, max 999, 3 decades gives slope 1 and intercept -1, so f=0 → 0 and
            // f=3 → 999.
            double deltaf = Math.Pow(10.0,m_decades) - 1;
            m_slope = deltam / deltaf;
            m_intercept = m_min - m_slope;
        }
        #endregion    

    }



    /// <summary>
    /// Control that allows a user to select a value from 1 to 20.
    /// </summary>
    public class OneTo20 : UserControl
    {
        // Local private variables.
        private const int boxwidth = 13;
        private const int boxheight = 10;
        BufferedGraphicsContext m_BufferContext;

        /// <summary>
        /// Notification sent when value of control has changed.
        /// </summary>
        public event ValueChangedHandler ValueChanged;
        public delegate void ValueChangedHandler(Object o, EventArgs e);


        #region Private Variables
        int m_value = 1;
        int m_MaxAvailable = 20;
        protected Color m_BkgndColor = Color.Beige;
        string m_VarName = "Number of Blocks";
        private System.ComponentModel.IContainer components = null;

        // The property 'ForeColor' is inherited from UserControl
        #endregion Private Variables


        #region Constructor and Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public OneTo20()
        {
            InitializeComponent();

            Disposed += theControl_Disposed;
            MouseDown += theControl_MouseDown;
            Paint += theControl_Paint;

            m_BufferContext = new BufferedGraphicsContext();
            // This is sized from the client area at construction. A larger control still works,
            // but Allocate may fall back to a temporary buffer.
            m_BufferContext.MaximumBuffer = ClientRectangle.Size;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }


        /// <summary>
        /// Destructor
        /// </summary>
        /// 
        private void theControl_Disposed(object sender, EventArgs e)
        {
            if (m_BufferContext != null)
                m_BufferContext.Dispose();
        }
        #endregion Constructor and Destructor


        #region Properties
        /// <summary>
        /// Number to be selected
        /// </summary>
        /// 
        [Category("Data")]
        [Description("The numerical value.")]
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Values outside 1..20 throw. Values above MaxAvailable are still accepted here.
                if (value < 1)
                    throw new ArgumentException("Can not set to less than one.");
                if (value > 20)
                    throw new ArgumentException("Can not set to greater than twenty.");

                if (value != m_value)
                {
                    m_value = value;
                    // This is raised with null event args, and only when the value really changes.
                    if (ValueChanged != null) ValueChanged(this, null);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The maximum allowable value.
        /// </summary>
        /// 
        [Category("Behavior")]
        [Description("The maximum value selectable (1-20).")]
        public int MaxAvailable
        {
            get
            {
                return m_MaxAvailable;
            }
            set
            {
                if (value != m_MaxAvailable)
                {
                    // The new value is not range-checked. If it is below 1, the Value setter below
                    // throws after m_MaxAvailable has already been stored.
                    m_MaxAvailable = value;
                    if (m_value > m_MaxAvailable)
                    {
                        Value = m_MaxAvailable;
                    }
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// The background color
        /// </summary>
        /// 
        [Category("Appearance")]
        [Description("The background color of the control.")]
        new public Color BackColor
        {
            get
            {
                return m_BkgndColor;
            }
            set
            {
                m_BkgndColor = value;
                base.BackColor = value;
                Invalidate();
            }
        }


        /// <summary>
        /// Title text string
        /// </summary>
        /// 
        [Category("Appearance")]
        [Description("The text string displayed on the control.")]
        public string VarNameAndUnits
        {
            get { return m_VarName; }
            set
            {
                m_VarName = value;
                Invalidate();
            }
        }
        #endregion Properties


        #region Private Methods

        /// <summary>
        /// Draw the control on the screen
        /// </summary>
        /// 
        private void DrawTheControl()
        {
            using (Graphics gBack = CreateGraphics())
            {
                using (BufferedGraphics myBuffer = m_BufferContext.Allocate(gBack, ClientRectangle))
                {
                    // Clear the background
                    using (Brush brush = new SolidBrush(m_BkgndColor))
                    {
                        myBuffer.Graphics.FillRectangle(brush, ClientRectangle);
                    }

                    // Graph lines
                    using (FontFamily f = new FontFamily("Palatino Linotype"))
                    using (Font directoryfont = new Font(f, 9, FontStyle.Regular, GraphicsUnit.Pixel))
                    using (Font titlefont = SystemFonts.DefaultFont)
                    {
                        using (Brush brush = new SolidBrush(ForeColor))
                        {
                            using (StringFormat center = new StringFormat())
                            {
                                center.Alignment = StringAlignment.Center;
                                center.LineAlignment = StringAlignment.Center;

                                Rectangle myRectangle = new Rectangle(0, 0, ClientRectangle.Width, 15);
                                myBuffer.Graphics.DrawString(VarNameAndUnits, titlefont, brush, myRectangle, center);

                                for (int i = 0; i < m_MaxAvailable; i++)
                                {
                                    // Boxes are laid out 10 per row (boxheight doubles as the
                                    // column count), 13 px wide and 10 px tall, below a 15 px
                                    // title. MouseDown must use the same geometry.
                                    myRectangle = new Rectangle(i % boxheight * boxwidth, 15 + i / boxheight * boxheight,
                                        boxwidth, boxheight);
                                    myBuffer.Graphics.DrawString((i + 1).ToString(), directoryfont, brush, myRectangle, center);
                                    if (i + 1 == m_value)
                                    {
                                        // The width is shrunk by one so the outline's right edge
                                        // does not overlap the next box.
                                        myRectangle.Width--;
                                        myBuffer.Graphics.DrawRectangle(Pens.Blue, myRectangle);
                                    }
                                }
                            }
                        }
                    }

                    myBuffer.Render();
                }
            }
        }


        /// <summary>
        /// Paint event
        /// </summary>
        /// 
        private void theControl_Paint(object sender, PaintEventArgs e)
        {
            DrawTheControl();
        }


        /// <summary>
        /// Mouse click event
        /// </summary>
        /// 
        private void theControl_MouseDown(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < m_MaxAvailable; i++)
            {
                Rectangle myRectangle = new Rectangle(i % boxheight * boxwidth, 15 + i / boxheight * boxheight,
                    boxwidth, boxheight);
                if (myRectangle.Contains(new Point(e.X, e.Y)))
                {
                    Value = i + 1;
                    return;
                }
            }
        }
        #endregion Private Methods


        #region Designer generated code

        /// <summary>
        /// Clean up any resources used.
        /// </summary>
        /// 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OneTo20
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OneTo20";
            this.Size = new System.Drawing.Size(131, 36);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.theControl_Paint);
            this.ResumeLayout(false);

        }
        #endregion Designer generated code
    }


    public enum LimitMode { Fixed, Expand, ExpandNPZ }

    public enum StepMode { AllDigits, Resolution, SigFig, Both }

    internal enum ZoomMode { NotZoomed, Selecting, CurrentlyZoomed }




}
