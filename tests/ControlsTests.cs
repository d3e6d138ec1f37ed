/*
 * Checks the valnoto.NiceControls controls by driving them as a user would. Windowed tests run on
 * the shared UI thread through Ui.Run, raise mouse events through Ui.Mouse, and queue clicks with
 * Ui.Soon so that modal loops can return. AxisTics and NumberParse are called directly, with no
 * window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using valnoto.NiceControls;
using Xunit;

public class ControlsTests
{
    /// <summary>
    /// Exposes the protected pan-line rectangle, so pointer positions come from the real layout
    /// rather than from fixed pixels.
    /// </summary>
    class Slider : ExponentialLabeledSlider
    {
        public Rectangle PanLine { get { return m_DrawingRectangle; } }
    }

    [Fact]
    public void ExponentialSliderTakesValueFromPointer()
    {
        Ui.Run(() =>
        {
            Slider s = new Slider();
            s.Width = 211;
            s.Min = 0;
            s.Max = 999;
            s.Decades = 3;
            // With Width 211 and the 5-pixel margin, the line starts at x 5 and is 201 wide, so
            // Right is 206.
            Rectangle line = s.PanLine;
            // A press 40 pixels past the end is clamped to Right - 1, which is fraction 1 and so
            // gives Max: 999 is 10 to the power 3, minus 1.
            Ui.Mouse(s, "OnMouseDown", line.Right + 40, 3);
            Assert.Equal(999, s.Value, 9);
            // x = 5 + 200 / 2 = 105 is the middle of the line, fraction 0.5. The expected 10^(3 ×
            // 0.5) − 1 means the value grows exponentially, not linearly, across the three
            // decades.
            Ui.Mouse(s, "OnMouseMove", line.Left + (line.Width - 1) / 2, 3);
            Assert.Equal(Math.Pow(10, 1.5) - 1, s.Value, 9);

            int changes = 0;
            s.LimitsChanged += (o, e) => changes++;
            // The Max setter raises LimitsChanged exactly once for each assignment.
            s.Max = 9999;
            Assert.Equal(1, changes);
            Ui.Mouse(s, "OnMouseDown", line.Right - 1, 3);
            Assert.Equal(9999, s.Value, 9);
        });
    }

    [Fact]
    public void AxisTicsChoosesNiceScales()
    {
        AxisTics a = new AxisTics();
        a.Compute(0.3, 7.6);
        Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8" }, a.TicLabel.Take(a.NTics));

        // An empty range must still give an axis; one unit is expected on each side of 52.
        a.Compute(52, 52);
        Assert.Equal(new double[] { 51, 52, 53 }, a.TicValue.Take(a.NTics));

        a.Compute(1.2e-5, 1.9e-5);
        Assert.All(a.TicLabel.Take(a.NTics), l => Assert.EndsWith("E-5", l));
        a.Compute(-1.2e-5, -1e-6);
        Assert.Equal(new[] { "-1.2E-5", "-1.0E-5", "-0.8E-5" }, a.TicLabel.Take(3));

        // ForceIncludeZero pulls Min down to 0, though the data starts at 3.
        a.ForceIncludeZero = true;
        a.Compute(3, 7);
        Assert.Equal(0, a.Min);
        // The forced scale takes over from the 3 to 7 range that Compute is given.
        a.ForceScale(2, 5, 0.25, 2);
        a.Compute(3, 7);
        Assert.Equal(new[] { 2, 2.25, 2.5, 2.75, 3 }, a.TicValue.Take(a.NTics));
    }

    [Fact]
    public void NumberParseFindsSignedNumbersInAnyCulture()
    {
        Assert.True(NumberParse.ValidDouble("-.5"));
        // Stray sign and point characters before the number are skipped, leaving the last sign
        // with its digits.
        Assert.Equal("-5", NumberParse.FindDoubleText("+-5"));
        Assert.Equal("-5", NumberParse.FindDoubleText(".-5"));

        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // fr-FR uses a comma as the decimal separator, so this checks that a point is accepted
        // whatever the culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            Assert.True(NumberParse.ValidDouble("1.5e3"));
        }
        finally
        {
            // The culture belongs to the thread, so it is restored even when the assert fails.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void GraphDataAppendKeepsLimitsAndRejectsWrongForm()
    {
        Ui.Run(() =>
        {
            GraphData one = new GraphData();
            Assert.Throws<Exception>(() => one.Append(1));
            one.dimension = 1;
            one.Append(3);
            one.Append(-2);
            one.Append(5);
            Assert.Equal(new[] { -2.0, 5.0 }, new[] { one.miny, one.maxy });
            // Arity must match dimension: two values for a one-dimensional set is an error, and so
            // is one value for a two-dimensional set.
            Assert.Throws<Exception>(() => one.Append(1, 2));
            Assert.Throws<Exception>(() => new Graph2D().AppendDataPoint(one, 1, 2));

            GraphData two = new GraphData();
            two.dimension = 2;
            two.Append(1, 4);
            two.Append(-1, 2);
            Assert.Equal(new[] { -1.0, 1.0, 2.0, 4.0 }, new[] { two.minx, two.maxx, two.miny, two.maxy });
            Assert.Throws<Exception>(() => two.Append(1));

            two.SetColorN(12);
            Assert.Equal(Color.Red, two.color);
        });
    }

    [Fact]
    public void OneTo20PicksTheClickedBox()
    {
        Ui.Run(() =>
        {
            OneTo20 o = new OneTo20();
            int changes = 0;
            o.ValueChanged += (s, e) => changes++;
            // The click falls inside box 13; it sets Value and raises ValueChanged once.
            Ui.Mouse(o, "OnMouseDown", 2 * 13 + 6, 15 + 10 + 5);
            Assert.Equal(13, o.Value);
            Assert.Equal(1, changes);

            Assert.Throws<ArgumentException>(() => o.Value = 0);
            Assert.Throws<ArgumentException>(() => o.Value = 21);
            // Lowering MaxAvailable below the current value pulls the value down to it.
            o.MaxAvailable = 5;
            Assert.Equal(5, o.Value);
        });
    }

    [Fact]
    public void VerticalDialogReturnsTheButtonClicked()
    {
        Ui.Run(() =>
        {
            List<string> labels = new List<string> { "Keep", "Replace", "Cancel" };
            VerticalDialog d = new VerticalDialog("Choose", "The file exists.", labels);
            // Run shows the dialog modally and blocks, so the click is queued on a timer that
            // fires inside its message loop.
            Ui.Soon(() => d.Controls.OfType<Button>().Single(b => b.Text == "Replace").PerformClick());
            // Run returns the index of the clicked label, and -1 when the dialog closes with no
            // button.
            Assert.Equal(1, d.Run());

            d = new VerticalDialog("Choose", "The file exists.", labels);
            Ui.Soon(() => d.Close());
            Assert.Equal(-1, d.Run());
        });
    }

    [Fact]
    public void PseudoToolTipShowsWhereAsked()
    {
        Ui.Run(() =>
        {
            PseudoToolTip.Show("Depth 12 m", 250, 20);
            Application.DoEvents();
            // The tooltip form is private and static, so it is read by reflection under the name
            // TTForm.
            Form tip = (Form)typeof(PseudoToolTip).GetField("TTForm", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal(new Point(250, 20), tip.Location);
            Assert.True(tip.Visible);
            PseudoToolTip.Hide();
            Assert.False(tip.Visible);
        });
    }

    [Fact]
    public void SmoothScrollPanelFillsParentOnlyWhenAsked()
    {
        Ui.Run(() =>
        {
            Form f = new Form();
            f.ClientSize = new Size(300, 200);
            SmoothScrollPanel kept = new SmoothScrollPanel();
            kept.Bounds = new Rectangle(12, 30, 100, 80);
            f.Controls.Add(kept);
            Assert.Equal(new Rectangle(12, 30, 100, 80), kept.Bounds);

            SmoothScrollPanel fill = new SmoothScrollPanel();
            fill.FillParent = true;
            f.Controls.Add(fill);
            Assert.Equal(f.ClientRectangle, fill.Bounds);
            // A FillParent panel also follows the parent's later resizes.
            f.ClientSize = new Size(350, 220);
            Assert.Equal(f.ClientRectangle, fill.Bounds);
            f.Dispose();
        });
    }
}
