/*
 * Lists the three kinds of file the upgrade tool can convert.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...

    #endregion

    public enum FileType
    {
        Method, Dac, SmartTune
    }

}
