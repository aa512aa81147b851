using System;

namespace Reporter
{
    /// <summary>
    /// This class is used by the drop-down box for the internal standards.  It allows the dropdown box to 
    /// look at each item in the dropdown list, and do some formatting.  The formatting that this does is make the 
    /// mass number show to one decimal place if it is zero.  Eg. 7Li and 115In both normallly display as x.0
    /// where as all other internals will show something.1
    /// </summary>
    public class RoundToPointFiveFormatter : IFormatProvider, ICustomFormatter
    {

        public object GetFormat(Type formatType)
        {
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
           // Any argument that is not SortData gets this fixed text back instead of an exception.
           if(!(arg is SortData)) return "This format provider cannot be used with SortData";

            // Mass is rounded to the nearest half and "0.#" drops a trailing zero, for example 7.0
            // shows as 7 and 114.5 as 114.5.
            return ((SortData)arg).AnalyteName + " " + CommonControls.RounderToPointFive.Round(((SortData)arg).Mass).ToString("0.#");
        }
    }
}
