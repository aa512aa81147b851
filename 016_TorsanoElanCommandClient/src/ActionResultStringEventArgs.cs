/*
 * Adds a string to the ActionResultType event data for results that come with text; both values
 * are set once in the constructor.
 */
namespace Torsano.Elan.CommandClient
{
    public class ActionResultStringEventArgs : ActionResultEventArgs
    {
        public string StringValue { get; private set; }

        public ActionResultStringEventArgs(ActionResultType resultType, string resultString)
            : base(resultType)
        {
            StringValue = resultString;
        }

    }
}
