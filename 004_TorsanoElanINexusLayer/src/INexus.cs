/*
 * Defines the string-based command and response contracts between two sides, plus an event relay
 * that can be used across a remoting boundary and a timestamped file logger.
 */
using System;
using System.IO;

namespace Torsano.Elan.INexusLayer
{
  #region Delegates
  public delegate void ElanResponseHandler(string rsp);
  public class EventWrapper : MarshalByRefObject
  {
    public event ElanResponseHandler ResponseArrived;
    public void LocalResponseEvent(string rsp)
    {
      ResponseArrived(rsp);
    }
    /// <summary>
    /// Returning null gives this remoted object an unlimited lease, so its proxy stays valid while
    /// subscribers hold it.
    /// </summary>
    public override Object InitializeLifetimeService() { return null; }
  }
  public class Logger
  {
    private static object _guard = new object();
    public static void Log(string type, string log)
    {
      // Serializes writers within this process so concurrent entries don't interleave in the file.
      lock (_guard)
      {
        // Opens in append mode; the relative name resolves against the current working directory.
        using (var sw = new StreamWriter("Lanritro.log",true)) {
          sw.WriteLine(string.Format("{0} {1}\n {2}" ,DateTime.Now.ToString("yyyy-MM-dd hh-mm-ss.fff"),type,log));
        }
      }
      
    }
  }
  #endregion
    #region Interfaces
    public interface INexusToTerrapin
  {
    void ElanRemoteCommand(string cmd);
    void SetTerrapinToNexus(ITerrapinToNexus toN);
    event ElanResponseHandler ElanAsynchResponse;
    void SendData(string data);
  }
  public interface INexusToTerrapinTest : INexusToTerrapin
  {
    void ElanRemoteCommandTest(string cmd);
  }
  /// <summary>
  /// Interface for Terrapin to Nexus communication.
  /// </summary>
  public interface ITerrapinToNexus
  {
    void ElanRemoteResponse(string rsp);
  }
  #endregion
}
