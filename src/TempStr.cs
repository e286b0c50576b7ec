/*
 * Converts temperatures between Celsius, the unit the values are kept in, and the unit the user
 * picked through the UseDegC setting. The ui methods turn user input into Celsius. The display
 * methods turn Celsius into the picked unit, usually as text with two decimals in the current
 * culture. The degree variants handle temperature differences, so they scale without the 32
 * offset.
 */
namespace K2000DFB
{
    class TempStr
    {


        /// <summary>
        /// The constructor is private and every member is static, so the class serves only as a
        /// holder of helpers.
        /// </summary>
        TempStr()
        {
        }

        static internal double FTOC(double  f)
        {
            // For example, 212 °F gives (212-32)*5/9 = 100 °C.
            return((f-32.0)*5.0/9.0);
        }
        static internal double CTOF(double c)
        {
            // For example, 100 °C gives 32+900/5 = 212 °F.
            return (32.0+9.0*c/5.0);
        }

        static internal string ui(string t)
        {
            // In Celsius mode the text comes back unchanged and unvalidated. In Fahrenheit mode,
            // text that does not parse counts as 0 °F and yields "-17.78".
            if (Properties.Settings.Default.UseDegC) return t;
            double c=0;
            if (!double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out c))
                c = 0;
            return FTOC(c).ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
        }
        static internal double uitemp(double t)
        {
            if (Properties.Settings.Default.UseDegC) return t;
            return (FTOC(t));
        }

        static internal string display(double t)
        {
            if(!Properties.Settings.Default.UseDegC)
            {
                t = CTOF(t);
            }
            return (t.ToString("F2", System.Globalization.CultureInfo.CurrentCulture));
        }

        static internal double toDisplay(double t)
        {
            if (!Properties.Settings.Default.UseDegC)
            {
                return CTOF(t);
            }
            return (t);
        }
        static internal string display(string t)
        {
            double c = 0;
            // If parsing fails, the method shows 0 °C, which reads "32.00" in Fahrenheit mode.
            if (double.TryParse(t, out c))
            {
                return display(c);
            }
            return display(0.0);
        }

        static internal string diplayUnits(double t)
        {
            // No space separates the number from the unit, so 100 °C becomes "212.00°F" in
            // Fahrenheit mode.
            return display(t) + Units;
        }

        static internal string Units
        {
            get
            {
                if (Properties.Settings.Default.UseDegC) return "°C";
                else return "°F";
            }
        }

        /// <summary>
        /// Converts a temperature difference typed in the chosen unit into Celsius. It scales only
        /// and applies no 32 offset, so 9 °F becomes "5.00" and text that does not parse "0.00".
        /// </summary>
        static internal string degreeui(string t)
        {
            if (Properties.Settings.Default.UseDegC) return t;
            double c=0;
            if(double.TryParse(t,out c))
            {
                c = c * (5.0 / 9.0);
                return c.ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
            }
            return ("0.00");
        }


        /// <summary>
        /// Converts a stored Celsius difference for display by scaling only, so 5 becomes "9.00" in
        /// Fahrenheit mode and text that does not parse "0.00".
        /// </summary>
        static internal string degreedisplay(string t)
        {
            if (Properties.Settings.Default.UseDegC) return t;
            double c = 0;
            if (double.TryParse(t, out c))
            {
                c = c * (9.0 / 5.0);
                return c.ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
            }
            return ("0.00");
        }
    }
}
