/*
 * Represents the instrument model option, with one Model subclass per ModelValue member that
 * records both the enum value and a group label. Make maps an integer to a member, appends its
 * name to "Model" to find the subclass, and builds it by reflection through the private
 * constructor. Members are numbered by position, so Q is 0 and GamaX is 6.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum ModelValue
    {
        /// <summary>
        /// Inserting a member shifts every later number and changes which subclass an existing
        /// integer selects.
        /// </summary>
        Q, S, X, D, GamaS, GamaD, GamaX
    }

    public abstract class Model : Item
    {
        private static Type GetClassFromEnumItem(ModelValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("Model", itemValue));
            return System.Type.GetType(className);
        }

        public static Model Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(ModelValue), itemValue))
            {
                // Make(4) casts to GamaS, resolves ModelGamaS and returns it with Group
                // "CellUctGama"; Make(7) returns null.
                return Activator.CreateInstance(GetClassFromEnumItem((ModelValue)itemValue), true) as Model;
            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.Model; }
        }

        protected Model()
        {
        }

    }

    public class ModelQ : Model
    {
        private ModelQ()
        {
            _value = ModelValue.Q;
            _group = "CellBasic";
        }
    }

    public class ModelS : Model
    {
        private ModelS()
        {
            _value = ModelValue.S;
            _group = "CellUct";
        }
    }

    public class ModelX : Model
    {
        private ModelX()
        {
            _value = ModelValue.X;
            _group = "CellUct";
        }
    }

    public class ModelD : Model
    {
        private ModelD()
        {
            _value = ModelValue.D;
            _group = "CellUct";
        }
    }

    public class ModelGamaS : Model
    {
        private ModelGamaS()
        {
            _value = ModelValue.GamaS;
            _group = "CellUctGama";
        }
    }

    public class ModelGamaD : Model
    {
        private ModelGamaD()
        {
            _value = ModelValue.GamaD;
            _group = "CellUctGama";
        }
    }

    public class ModelGamaX : Model
    {
        private ModelGamaX()
        {
            _value = ModelValue.GamaX;
            _group = "CellUctGamaX";
        }
    }
}
