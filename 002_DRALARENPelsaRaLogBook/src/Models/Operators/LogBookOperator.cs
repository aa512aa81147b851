/*
 * Binary arithmetic operators on doubles, each a sealed subclass tagged with OperatorAttribute and
 * exposing one shared Instance. GetOperator finds the class whose attribute matches the requested
 * OperatorType by scanning the executing assembly and returns that Instance, so callers pick an
 * operator by enum value and then call Calculate.
 */
using System.Linq;
using System.Reflection;

namespace DRALAREN.PelsaRa.LogBook.Models.Operators
{
    public abstract class LogBookOperator
    {
        /// <summary>
        /// Reads the attribute on every access; a subclass without OperatorAttribute makes First
        /// throw.
        /// </summary>
        public OperatorType OperatorType { get { return GetType().GetCustomAttributes(typeof(OperatorAttribute), false).Cast<OperatorAttribute>().First().OperatorType; } }

        public static LogBookOperator GetOperator(OperatorType operatorType)
        {
            // The reflection scan runs on each call, and a matching class must declare a public
            // static field named exactly Instance.
            return (LogBookOperator)Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.GetCustomAttributes(typeof(OperatorAttribute), false).Any(attribute => ((OperatorAttribute)attribute).OperatorType == operatorType))
                .First().GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        public abstract double Calculate(double a, double b);
    }

    [Operator(OperatorType.Add)]
    public sealed class AddOperator : LogBookOperator
    {
        public static LogBookOperator Instance = new AddOperator();

        public override double Calculate(double a, double b)
        {
            return a + b;
        }
    }

    [Operator(OperatorType.Subtract)]
    public sealed class SubtractOperator : LogBookOperator
    {
        public static LogBookOperator Instance = new SubtractOperator();

        public override double Calculate(double a, double b)
        {
            return a - b;
        }
    }

    [Operator(OperatorType.Multiply)]
    public sealed class MultiplyOperator : LogBookOperator
    {
        public static LogBookOperator Instance = new MultiplyOperator();

        public override double Calculate(double a, double b)
        {
            return a*b;
        }
    }

    [Operator(OperatorType.Divide)]
    public sealed class DivideOperator : LogBookOperator
    {
        public static LogBookOperator Instance = new DivideOperator();

        public override double Calculate(double a, double b)
        {
            // Follows IEEE double rules: b of 0 yields Infinity, negative Infinity or NaN instead
            // of throwing.
            return a/b;
        }
    }

    [Operator(OperatorType.Percentage)]
    public sealed class PercentageOperator : LogBookOperator
    {
        public static LogBookOperator Instance = new PercentageOperator();

        public override double Calculate(double a, double b)
        {
            // Example: a 25 and b 200 give 0.125 × 100 = 12.5; b of 0 behaves as in Divide.
            return (a/b)*100;
        }
    }

}
