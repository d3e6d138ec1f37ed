using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;  //Vital for this library
using valnoto.NiceControls;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace TideGraph
{
    static class Worker
    {
        public static Graph2D TheGraph;

//This function will create a graph.
        public static void MakeGraphFromFile(StartupForm startupForm, string FilenameOfDataSource)
        {
            string header; //The content of the first line of the file
            GraphData SmoothData;

            StreamReader inputFileObject = File.OpenText(FilenameOfDataSource);
            bool TidesNotCurrent;

            header = inputFileObject.ReadLine();
            // A header starting with "Tides" selects the tide captions and labels. Any other
            // header is treated as current data.
            TidesNotCurrent = header.StartsWith("Tides");
            

            string shortDescription; //The content of the second line of the file
            string longDescription; //The content of the 6th line of the file
            string UnitsOfDataSource; //The content of the 9th line of the file
            
            
            //Full descriptor to be used for caption over graph
            string FullTitleDescriptor;
            if (TidesNotCurrent)
            {
                // The title keeps the header text after its first 8 characters for tides, or after
                // the first 10 characters otherwise.
                FullTitleDescriptor = header.Substring(8);
            }
            else
            {
                FullTitleDescriptor = header.Substring(10);
            }

//The next line has the short description that is added to the title.
            shortDescription = inputFileObject.ReadLine();
            shortDescription = FixDegreeCharacters(shortDescription);
            FullTitleDescriptor = FullTitleDescriptor + ":   " + shortDescription;

//Next 3 lines are blank lines
            inputFileObject.ReadLine();
            inputFileObject.ReadLine();
            inputFileObject.ReadLine();

  //Long decription is next line, used for the X axis label
            longDescription = inputFileObject.ReadLine();

            //Next 2 lines are blank lines
            inputFileObject.ReadLine();
            inputFileObject.ReadLine();

  //Units are is next long
            UnitsOfDataSource = inputFileObject.ReadLine();

            
   //We finish with the height samples on the next line, separated by '/'.
            
            string SamplesLine = inputFileObject.ReadLine();
            inputFileObject.Close();

            char[] Separators = { '/' };
            // A trailing or doubled '/' produces empty entries, and these are skipped in the loop
            // below. Each remaining entry must parse as a double in the current culture.
            string[] SamplesOnly = SamplesLine.Split(Separators);

//Ready to start creating things

           GraphData RawData = new GraphData(); 
            //Now fill up the new data set with the data
            RawData.dimension = 1;  //A Dataset of 1 dimension
            RawData.Daty = new List<double>();
            RawData.linestyle = 0;   //No lines
            RawData.markerstyle = 2; //Use circular markers
            RawData.markersize = 4; //about right size
            foreach (string s in SamplesOnly)
            {
                if (s.Length > 0)
                {
                    double h = double.Parse(s);
                    RawData.Append(h);
                }
            }    //End of foreach loop


            //Now let's construct a second smoothed data set
            SmoothData = new GraphData();
            SmoothData.dimension = 2;  //A Dataset of 2 dimensions
            SmoothData.Datx = new List<double>();
            SmoothData.Daty = new List<double>();
            SmoothData.color = Color.Blue;
            SmoothData.linestyle = 1;
            SmoothData.markerstyle = 0;
            // This gives 20 curve points per sample interval. With 25 samples that is 480 steps,
            // covering x from 0 to 24 in steps of 0.05. The curve is anchored on both end samples.
            int NumberofDataPoints = 20 * (RawData.Daty.Count - 1);
            for (int k = 0; k <= NumberofDataPoints; k++)
            {
                double Sampletime = k / 20d;
                SmoothData.Append(Sampletime, LagrangeInterp(RawData.Daty, Sampletime));
            }

            string XAxisCaption = FixDegreeCharacters(longDescription);
            



            //Points at X = 0
            GraphData ZeroLine = new GraphData();
            ZeroLine.dimension = 2;
            // Both points sit at x = 0 with no line and no marker, so nothing is drawn. Their only
            // effect is to stretch the y range to reach 1.5 for metres, or 3 otherwise.
            if (UnitsOfDataSource == "Mtr")
                ZeroLine.Append(0, 1.5);
            else
                ZeroLine.Append(0, 3);
            ZeroLine.Append(0, 0);
            ZeroLine.linestyle = 0;
            ZeroLine.markerstyle = 0;

 //Now we create the actual graph
            TheGraph = Graph2D.GraphWindow();

            //Before actually using the graph window, size it to fit!
            startupForm.Size = TheGraph.Parent.Size;
            TheGraph.Parent.Hide();
            TheGraph.Parent = startupForm;

            if (TidesNotCurrent)
                TheGraph.ParentForm.Text = "Tide Plot, 24 Hours";
            else
                TheGraph.ParentForm.Text = "Current Plot, 24 Hours";
            TheGraph.AddDataSet(RawData);
            TheGraph.AddDataSet(SmoothData);
            TheGraph.AddDataSet(ZeroLine);
            TheGraph.Title = FullTitleDescriptor;
            TheGraph.XAxisLabel = XAxisCaption;
            if (TidesNotCurrent)
                TheGraph.YAxisLabel = "Height of Tide (" + UnitsOfDataSource + ")";
            else
                TheGraph.YAxisLabel = "Speed of Current (" + UnitsOfDataSource + ")";
            TheGraph.BackColor = Color.Cornsilk;
            TheGraph.ProhibitUserZoom = true;
            TheGraph.HideEditSettingMenuEntry = true;
            TheGraph.GraphBackColor = Color.LightCyan;
            TheGraph.ForceIncludeYZero(true);
            TheGraph.ForceXScale(0, 24, 1, 0);

            TheGraph.VersionString = "Version: 0.0.0 AlphaTest";
            List<double> xTic;
            List<double> yTic;
            // The tic values are read only after the data sets are added and the scales are
            // forced, so the reference lines below stay within the final axis range.
            TheGraph.GetTicValues(out xTic,out yTic);
            double GraphMin = yTic[0];
            double GraphMax = yTic[yTic.Count-1];


//Reference Lines
            //reference lines here
            if (UnitsOfDataSource == "Mtr")
            {
                // k / 2 walks from -15 to 15 in half-metre steps. Whole metres are drawn in black
                // and half metres in translucent black. Zero is skipped.
                for (int k = -30; k <= 30; k++)
                {
                    double height = (double)k / 2;
                    if (height >= GraphMin && height <= GraphMax && height != 0)
                    {
                        if (k % 2 == 0)
                            TheGraph.AddHorizontalReferenceLine(height, Color.Black);
                        else
                            TheGraph.AddHorizontalReferenceLine(height, Color.FromArgb(64, 0, 0, 0));
                    }
                }
            }


            else //Knots up to 5 down
            {
                // Lines are drawn at every unit from -50 to 50 inside the tic range. Multiples of
                // 5 are black and the rest are translucent. Zero is skipped.
                for (int k = -50; k <= 50; k++)
                {
                    if (k >= GraphMin && k <= GraphMax && k != 0)
                    {
                        if (k % 5 == 0)
                            TheGraph.AddHorizontalReferenceLine(k, Color.Black);
                        else
                            TheGraph.AddHorizontalReferenceLine(k, Color.FromArgb(64, 0, 0, 0));
                    }
                }
            }

            // These are vertical lines at x = 1 to 22 inside the forced scale of 24 ticks, 0 to 23.
            for (double k = 1; k <= 22; k += 1)
            {
                TheGraph.AddVerticalReferenceLine(k, Color.Black);
            }

//End of routine to put data up on graph, but see functions below.
        }
        

        //characters with a code of 255 or more are replaced by the degree sign
        private static string FixDegreeCharacters(string text)
        {
            string outputString = "";
            
            int i;
            char this_char;
            for (i = 0; i < text.Length; i++)
            {
                this_char = text[i];
                // Any character with a code of 255 or more becomes Chr(176), the degree sign. An
                // empty input returns an empty string.
                if (this_char < 255)
                    outputString = outputString + this_char;
                else
                    outputString = outputString + Microsoft.VisualBasic.Strings.Chr(176);
            }

            return outputString;
        }

        /// <summary>
        /// Four-point cubic Lagrange interpolation over samples spaced one unit apart, where sample
        /// n sits at x = n. For example, DesiredX = 2.5 gives i = 1 and f = 0.5, so the curve is
        /// built from samples 1 to 4.
        /// </summary>
        private static double LagrangeInterp(List<double> KnownY, double DesiredX)
        {
            //Check to ensure that the desired x is in the interpolation range
            if ((DesiredX < 1) || (DesiredX > (KnownY.Count - 2)))
            {
                if ((DesiredX < 1) && (DesiredX >= 0))
                {
                    double Alpha = DesiredX;
                    double Delta = KnownY[1] - KnownY[0];
                    return KnownY[0] + Alpha * Delta;
                }
                else if ((DesiredX > (KnownY.Count - 2)) && (DesiredX <= KnownY.Count - 1))
                {
                    // Num is the last index. Alpha runs from 0 at sample Num - 1 to 1 at sample
                    // Num.
                    int Num = KnownY.Count - 1;
                    double Alpha = DesiredX - (KnownY.Count - 2);
                    double Delta = KnownY[Num] - KnownY[Num - 1];
                    return KnownY[Num - 1] + Alpha * Delta;
                }
                else
                {
                    return -999;
                }
            }

            //Need base value, "i", rounded down.
            int i = (int)Conversion.Int(DesiredX - 1);
            //Fractional part of the desired x
            double f = DesiredX - i - 1;

           //Handle simplest case
            if (f == 0) return KnownY[i + 1];
            //Handle other cases
            double f2 = f + 1;
            double f1 = f - 1;
            double f0 = f - 2;
            
            double[] w = new double[5];
            // These are the Lagrange basis weights for nodes at f = -1, 0, 1 and 2, which are
            // samples i to i + 3. They always sum to 1, so a flat series stays flat.
            w[0] = -f * f1 * f0 * (1d / 6);
            w[1] = f2 * f1 * f0 * (1d / 2);
            w[2] = -f2 * f * f0 * (1d / 2);
            w[3] = f2 * f * f1 * (1d / 6);
            
            double retVal = 0;
            retVal = retVal + KnownY[i] * w[0];
            retVal = retVal + KnownY[i + 1] * w[1];
            retVal = retVal + KnownY[i + 2] * w[2];
            retVal = retVal + KnownY[i + 3] * w[3];

            return retVal;
         }

    }
}
