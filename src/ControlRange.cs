using System;
using System.Diagnostics;
using System.Globalization;

namespace K2000DFB
{
    /// <summary>
    /// A Universial place to validate if control setting is OK
    /// </summary>
    static class ControlRange
    {
     
        internal static double MAX_TEMPERATURE = 60.0; // Degree C
        internal static double MIN_TEMPERATURE = 0.0; 

        internal static double MAX_HUMIDITY = 100.0;  // %
        internal static double MIN_HUMIDITY = 0.0;

        internal static double MAX_NO_RESPONSE_SECONDS = 20.0; // seconds

        internal static double STRIP_CHART_SECONDS = 300;         // 5 minutes, past 5 minutes data in the Strip Chart
        internal static double RECORD_MODE_INTERVAL = 10.0;       // Every 10 seconds, The sampling rate in the record mode
        internal static int    MAX_PLOT_POINT = 2000;             // The max number of points in the plot, in record mode

        /// <summary>
        /// Validate that time interval setting is legal from the External Control
        /// </summary>
        /// <param name="rng"></param>
        /// <returns>true if legal, false if the rng parameter is not legal syntax</returns>
        internal static bool ValidateRange(string rng)
        {
            bool ok = false;
            // Any non-numeric part makes int.Parse throw FormatException, and a number too large
            // for an int OverflowException; both yield false.
            try
            {
                if (rng != null)
                {
                    // Split always returns at least one element, so "" gives a single empty part,
                    // which then fails to parse.
                    string[] v = rng.Split(new[] {':'});
                    if (v.Length != 0)
                    {
                        ok = true; // OK to start to check
                        // Check to make it has to be any of these pattern "25", "25:35", "25:35:54"
                        for (int i = v.Length - 1; i >= 0; i--)
                        {

                            int x = int.Parse(v[i], CultureInfo.InvariantCulture);
                            // With more than one part, every part must lie in 0..60, e.g.
                            // "25:35:54" passes and "25:61" fails; a single value such as "90"
                            // only needs to be non-negative.
                            if (v.Length > 1)
                            {
                                // Check number is OK for time ie, Minute >= 0 and <= 60
                                if (x < 0 || x > 60)
                                {
                                    ok = false;
                                    // Parts are checked from last to first, so a bad later part
                                    // stops the loop before earlier parts are parsed.
                                    break;  // found the error, no need to check other numbers
                                }
                            }
                            else
                            {
                                // Check number is OK for time ie, Second >= 0 
                                if (x < 0)
                                {
                                    ok = false;
                                    break;
                                }
                            }
                        }
                    }
                }
              
            }
            catch (FormatException e)
            {
                // Maybe the string is not in number
                ok = false;
                Trace.WriteLine("Format error " + e.Message);
            }
            catch (OverflowException e)
            {
                ok = false;
                Trace.WriteLine("Format error " + e.Message);
            }
            // A null input never sets ok, so it returns false.
            return ok;
        }


    }
}
