/*
 * Opens the help topic identified by a numeric help ID.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IWinHelpService
    {
        void ShowHelp(int helpId);
    }
}
