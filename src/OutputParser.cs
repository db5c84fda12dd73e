/*
 * Cuts numbers out of single lines of text written by command-line tools, using fixed markers such
 * as "(", "/", "%" and "fps". Most methods let a parse failure escape to the caller.
 * BePipeGetProgress returns 0 instead, and X264getBitrate shows a message box and returns an empty
 * string. Decimal commas and points are both turned into the current culture's separator before
 * parsing.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;


namespace xAnime
{
    static class OutputParser
    {
        private static string X264getBitrate(string line)
        {

            try
            {
                // The 5 skips "fps, " and the -1 drops the space before "kb/s", so "25.00 fps,
                // 812.34 kb/s" yields "812.34".
                int start = line.IndexOf("fps,") + 5;
                int end = line.IndexOf("kb/s") - 1;

                string bitrate = line.Substring(start, end - start);

                return bitrate;

            }
            // Lineが"fps,"や"kb/s"を含まない場合は例外が発生する。


            // 見つからなかった
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return "";
            }


        }


        public static int X264getFrameNumber(string line)
        {

            try
            {
                // Searching from index 4 ignores a colon in the first four characters. In "frame:
                // 120/1000 (12.0%)" the number starts two characters after the colon and ends at
                // the slash, giving 120.
                int start = line.IndexOf(":", 4) + 2;
                int end = line.IndexOf(@"/");

                string frame = line.Substring(start, end - start).Trim();

                return Int32.Parse(frame);

            }
            catch (Exception e)
            {
                throw e;
            }


        }

        public static double X264getPercentage(string line)
        {

            try
            {
                int start = line.IndexOf("(", 4) + 1;
                // The -1 drops the character before ")", so "(12.0%)" yields "12.0".
                int end = line.IndexOf(")") - 1;

                string percentStr = line.Substring(start, end - start).Trim();

                // 小数点問題解決
                percentStr = percentStr.Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Both "12.5" and "12,5" become parseable under the current culture.
                percentStr = percentStr.Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                Double percent = Double.Parse(percentStr);

                return percent;

            }
            catch (Exception e)
            {
                throw e;
            }


        }

        public static double MP4BoxGetPercentage(string line)
        {
            try
            {
                int start = line.IndexOf("(") + 1;
                int mid = line.IndexOf("/");
                int end = line.IndexOf(")") - 1;



                string value_1_str = line.Substring(start, mid - start);
                // For "(50/200)", start is 1, mid 3 and end 6, so the parts are "50" and "200" and
                // the result is 25.
                string value_2_str = line.Substring(mid + 1, end - mid);

                double value_1 = Double.Parse(value_1_str);
                double value_2 = Double.Parse(value_2_str);

                return (value_1 / value_2 * 100);



            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static double MkvMergeGetPercentage(string line)
        {
            try
            {
                int start = line.IndexOf(":") + 1;
                int end = line.IndexOf("%") - 1;



                // For "Progress: 45%" this takes " 45"; Double.Parse accepts the leading space.
                string percentStr = line.Substring(start, end - start + 1);

                // 小数点問題解決
                percentStr = percentStr.Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                percentStr = percentStr.Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                Double percent = Double.Parse(percentStr);

                return percent;


            }
            catch (Exception e)
            {
                throw e;
            }


        }



        public static int X264getFrameTotal(string line)
        {
            try
            {
                // In "frame: 120/1000 (12.0%)" the text between the slash and "(" trims to 1000.
                int start = line.IndexOf("/", 4) + 1;
                int end = line.IndexOf("(");

                string frame = line.Substring(start, end - start).Trim();

                return Int32.Parse(frame);

            }
            catch (Exception e)
            {
                throw e;
            }


        }


        public static double X264getFPS(string line)
        {
            try
            {
                // Changes the calling thread's culture to en-US and leaves it so after returning,
                // which also makes the current decimal separator a point for later parses on that
                // thread.
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-us");

                // The 4 skips "%), ", so in "(12.0%), 25.00 fps" the number read is 25.00.
                int start = line.IndexOf("%)") + 4;
                int end = line.IndexOf("fps");

                string fps = line.Substring(start, end - start).Trim();


                // Only a decimal point is allowed here, so the value was trimmed above.
                return Double.Parse(fps, NumberStyles.AllowDecimalPoint);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public static double BePipeGetProgress(string line)
        {
            try
            {
                int start = 0; // 97.16
                // With no "%" the index is -1, Substring throws ArgumentOutOfRangeException, and
                // the result is 0.
                int end = line.IndexOf("%");
                string percent = line.Substring(start, end - start).Trim();

                percent = percent.Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                percent = percent.Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                double progress = Double.Parse(percent);

                return progress;
            }
            catch (System.FormatException)
            {
                return 0;
            }
            catch (ArgumentOutOfRangeException)
            {
                return 0;
            }
            catch (ArgumentNullException)
            {
                return 0;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return 0;
            }


        }



    }
}
