/*
 * Observer contract for real-time sessions: observers registered with AddObserver receive started,
 * changed and stopped callbacks, and CurrentRealTime exposes the current RealTime.
 */
namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
    public interface IRealTimeServiceObserver
    {
        void OnRealTimeStarted();
        void OnRealTimeChanged();
        void OnRealTimeStopped();
    }
    public interface IRealTimeService
    {
        RealTime CurrentRealTime { get; }
        void AddObserver(IRealTimeServiceObserver observer);
        void RemoveObserver(IRealTimeServiceObserver observer);
    }
}
