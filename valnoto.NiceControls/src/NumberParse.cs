using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace valnoto.NiceControls
{
    class NumberParse
    {

        /// <summary>
        /// Returns true only when the whole trimmed string is a single number, that is, when the
        /// scanner takes nothing off either end.
        /// </summary>
        public static bool ValidDouble(string str)
        {
            if (str == null)
                return false;

            str = str.Trim();

            if (str.Length == 0)
                return false;

            string found = FindDoubleText(str);

            // We mimic the double.TryParse command here. 
            // We assume there are no spaces or commas in the middle of the
            // input string.  But the full parsing will take care of anything that
            // doesn't make sense there.

            return (str == found);
        }


        public static string FindDoubleText(string str)
        {
            if (str == null || str.Length == 0)
                return string.Empty;

            if ("0123456789.-+".Contains(str[0]) == false)
            {
                // If the first character is invalid, remove all 
                // all charaacters up to the first space or tab or '='.

                int i = str.IndexOfAny(new char[] { ' ', '\t', '=', ':', '+', '-', '(', '[', '{', '$' });
                
                if (i < 0)
                    return string.Empty;

                // If it found a '-' then just keep the minus sign.
                if (str[i] == '-')  i-- ;

                return FindDoubleText(str.Substring(i+1));
            }

            // If we're here, the first character is a number, +, - or ".".
            // Add a stop character so we never go off the edge of the string
            str += 'X';
            
            // Limit our session to just the first number
            int phase = 0;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];

                // This is an expression based parser;
                // sign, int, '.', int, 'expletter', sign, int
                switch (phase)
                {
                    case 0:
                        // Expecting: sign, int, or '.'
                        if ("-+".Contains(c))
                        {
                            phase = 1;   // then get next hoping for an int
                        }
                        else if (Char.IsDigit(c))
                        {
                            phase = 2;
                        }
                        else if (c == '.')
                        {
                            phase = 3;
                        }
                        else
                        {
                            throw new Exception("Internal source code inconsistency.");
                        }
                        break;

                    case 1:
                        // Exactly one sign char and then we expect to see one int or a '.'
                        // otherwise we need to start over.
                        if (c == '.')
                        {
                            phase = 3;
                            break;
                        }
                        if (Char.IsDigit(c) == false)
                        {
                            // A sign with no digit after it is dropped, and the scan starts again
                            // at the character after it.
                            return FindDoubleText(str.Substring(i));
                        }
                        phase = 2;
                        break;

                    case 2:
                        // Process any int digits. And '.', 'e' or 'E' are allowed.
                        // Anything else is a complete number
                        if (c == '.')
                        {
                            phase = 4;
                        }
                        else if ("eE".Contains(c))
                        {
                            phase = 5;
                        }
                        else if (!Char.IsDigit(c))
                        {
                            // Finish here.
                            return FinalTest(str.Substring(0,i));
                        }
                        // Else just stay here until we see something that's not "eE" or a digit.
                        break;

                    case 3:
                        // Got a '.' first. At least one digit must be next.
                        if (Char.IsDigit(c))
                        {
                            phase = 4;
                        }
                        else if ("eE".Contains(c))
                        {
                            phase = 5;
                        }
                        else
                        {
                            return FindDoubleText(str.Substring(i));
                        }
                        break;

                    case 4:
                        // Phase 2 or 3 resolved.  Now we either have
                        // got either an int or an 'e' or 'E'
                        if ("eE".Contains(c))
                        {
                            phase = 5;
                        }
                        else if (!Char.IsDigit(c))
                        {
                            // Finish here.
                            return FinalTest(str.Substring(0,i));
                        }
                        // Else just stay here until we see something that's not "eE" or a digit.                        
                        break;

                    case 5:
                        // Expect either '+', '-' or an int.
                        if (Char.IsDigit(c))
                        {
                            phase = 7;
                        }
                        else if ("+-".Contains(c))
                        {
                            phase = 6;
                        }
                        else
                        {
                            // The substring drops the dangling 'e' so that "12e" yields "12".
                            return FinalTest(str.Substring(0,i-1));
                        }
                        break;

                    case 6:
                        // Expect digit now.
                        if (Char.IsDigit(c) == false) return string.Empty;
                        phase = 7;
                        break;

                    case 7:
                        // Expect digits forever
                        if (Char.IsDigit(c) == false) return FinalTest(str.Substring(0,i));
                        break;

                    default:
                        throw new Exception("Internal source code inconsistency.");
                }
            }

            return str;
        }

        static string FinalTest(string str)
        {
            try
            {
                double val = Double.Parse(str, CultureInfo.InvariantCulture);

                // Double.Parse underflows a text like "1e-400" to zero. Rejecting a non-zero
                // coefficient keeps such text from passing as a valid zero.
                if (val == 0)
                {
                    // If the value is zero, reject text whose coefficient
                    // holds non-zero digits.
                    string test = str;
                    int i = test.IndexOfAny("Ee".ToCharArray());
                    if (i >= 0)
                        test = str.Substring(0, i);
                    if (test.IndexOfAny("123456789".ToCharArray()) >= 0)
                        return String.Empty;
                }

                return str;
            }

            // This catches the last few failures like "1e+" and "3.4e+x"
            catch (Exception)
            {
                return String.Empty;
            }

        }
    }



}
