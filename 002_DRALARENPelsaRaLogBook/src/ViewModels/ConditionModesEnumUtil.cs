/*
 * Maps condition modes to localized text from the resources, as extension methods on the mode
 * enum: a long title for mode lists and a short tag used inside statistics titles.
 */
namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    internal static class ConditionModesEnumUtil
    {
        public static string GetDisplayName(this ConditionModes mode)
        {
            switch (mode)
            {
                case ConditionModes.AllModes: 
                    return Properties.Resources.AllModes;
                case ConditionModes.StdMode:
                    return Properties.Resources.StdModeTitle;
                case ConditionModes.KedMode:
                    return Properties.Resources.KedModeTitle;
                case ConditionModes.DrcMode:
                    return Properties.Resources.DrcModeTitle;
                default:
                    // Any value outside the four listed cases yields an empty string rather than
                    // throwing.
                    return string.Empty;
            }
        }
        
        public static string GetShortDisplayName(this ConditionModes mode)
        {
            switch (mode)
            {
                case ConditionModes.StdMode:
                    return Properties.Resources.StdModeShort;
                case ConditionModes.KedMode:
                    return Properties.Resources.KedModeShort;
                case ConditionModes.DrcMode:
                    return Properties.Resources.DrcModeShort;
                // AllModes has no short form, so it falls here too and returns an empty string.
                default:
                    return string.Empty;
            }
        }
    }
}
