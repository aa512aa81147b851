/*
 * Reads a property by name through reflection; a null or empty name returns the object itself.
 */
namespace DRALAREN.PelsaRa.LogBook.Utility
{
    internal static class ReflectionUtility
    {
        public static object GetProperty(object obj, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return obj;
            }

            return obj.GetType().GetProperty(name).GetValue(obj, null);
        }
    }
}
