/*
 * Pairs display text with an untyped value, as used for the items of a selection list.
 */
namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    public class DisplayValueItem
    {
        public DisplayValueItem(string displayName, object value)
        {
            DisplayName = displayName;
            Value = value;
        }
        public string DisplayName { get; set; }
        
        public object Value { get; set; }
    }
}
