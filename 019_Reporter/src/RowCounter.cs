
namespace Reporter
{
    //This class was added to replace the MaxSampleCount value in the singleton ReporterController
    //The idea was to simplify things by always displaying the Grid in RowCount = 1000 mode
    //If the sample count passes 1000 then it will stop incrementing
    public class RowCounter
    {
        public int SampleCount { get; private set; }
        /// <summary>
        /// True once the count reaches 1000, after which Increment does nothing.
        /// </summary>
        public bool AtMaxSampleCount { get { return (MaxRowCount == SampleCount); } }
        
        //This is the max row count for the grid - it is at a 1000 for some reason
        private const int MaxRowCount = 1000;

        public RowCounter()
        {
            SampleCount = 0;
        }
        
        public void Increment()
        {
            // The count stops at MaxRowCount and never goes beyond it.
            if (!AtMaxSampleCount) SampleCount++;
        }
    }
}
