/*
 * Declares paired close and start notifications for the Amv, each with a parameterless event and a
 * method that raises it.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
    public delegate void CloseAmv();
    public delegate void StartAmv();

    public interface IAmvService
    {
        event CloseAmv CloseAmvEvt;
        event StartAmv StartAmvEvt;

        void RaiseCloseAmvEvt();
        void RaiseStartAmvEvt();
    }
}
