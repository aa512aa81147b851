using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.Exceptions
{
    /// <summary>
    /// A value set outside the range MinValue to MaxValue.
    /// </summary>
    public class ValueOutOfRanageException<T> : Exception
    {
        public ValueOutOfRanageException(T value, T minValue, T maxValue)
            : base(string.Format("{0} is out of the range {1} to {2}.", value, minValue, maxValue))
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MinValue { get; private set; }

        public T MaxValue { get; private set; }
    }
}
