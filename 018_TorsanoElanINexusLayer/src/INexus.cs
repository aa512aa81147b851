using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

namespace Torsano.Elan.INexusLayer
{
	#region INexus
	/// <summary>
	/// INexus implements the interface to the network Nexus layer.
	/// </summary>
	/// 
	public class INexus: MarshalByRefObject, ITerrapinToNexus, IOComponentInterface.IIOPublicInterface
	{
		#region Data_Members
		private INexusToTerrapin nexusToTerrapin;		
		private HttpChannel		 myChannel;
		private System.Exception error;
		#endregion Data_Members

		#region Construction
		private void   ClientRegister()
		{
			// The callback channel only serves the connection helper on this machine,
			// so it listens on the loopback interface alone.
			IDictionary props = new Hashtable();
			// Port 0 lets the system pick a free port; the channel only needs to listen so that
			// the service can call back into this object.
			props["port"] = 0;
			props["bindTo"] = IPAddress.Loopback.ToString();
			// Object references handed to the service name the loopback address, which matches the
			// binding above.
			props["machineName"] = IPAddress.Loopback.ToString();
			myChannel = new HttpChannel(props, null, null);
			ChannelServices.RegisterChannel(myChannel, false);
		}

		static INexusToTerrapin ClientConnect()
		{	
			// This only builds a proxy to the fixed local URL; a missing service shows up on the
			// first remote call, in ClientSubscribe.
			return (INexusToTerrapin)Activator.GetObject(
				typeof(Torsano.Elan.INexusLayer.INexusToTerrapin), 
				"http://127.0.0.1:1234/TerrapinConnectionHelper.soap");
		}

		private void ClientSubscribe()
		{
			// Passing this marshals it by reference, so ClientRegister must already have
			// registered the listening channel.
			nexusToTerrapin.SetTerrapinToNexus(this);

			// This line establishes an event handler that will be called when the peer 
			// is connected to an instrument, i.e. "system status ready for run".
			nexusToTerrapin.ElanAsynchResponse += new ElanResponseHandler(this.ElanRemoteResponse);
		}

		/// <summary>
		/// Construct the interface to the Network layer. StartIO connects to the
		/// connection helper running on the same machine.
		/// </summary>
		/// 
		public INexus()
		{
		}

		~INexus()
		{
		}
		#endregion Construction
		#region Event_Handlers
		#region ElanResponse
		/// <summary>
		/// Handles asynchronous responses from the Nexus layer and forwards
		/// each XML formatted response to all MessageReceived subscribers.
		/// </summary>
		/// <param name="rsp">XML formatted response string.</param>
		/// 
		public void ElanRemoteResponse(string rsp)
		{
			try
			{
				// Pass the parameter down to the UI component for processing:
				if (this.MessageReceived != null)
				{
					// Subscribers are called one by one, but the catch is outside the loop, so an
					// exception in one subscriber skips the rest.
					foreach (IOComponentInterface.MessageReceivedDelegate ev in MessageReceived.GetInvocationList())
					{
						ev(rsp);
					}
				}
			}
			catch (Exception e)
			{
				Trace.Write("Terrapin.INexus.ElanRemoteResponse receive error " 
								+ e.Message + "\n");
			}
		}
		#endregion ElanResponse
		#endregion Event_Handlers
		#region Public_Methods
		#region InicializeLifetimeService
		/// <summary>
		/// Overridden to return NULL so the remoted instance never expires.
		/// </summary>
		/// <returns>NULL</returns>
		public override Object InitializeLifetimeService()
		{
			// A null lease never expires, so the service keeps reaching this object for callbacks
			// however long it stays idle.
			return null;
		}
		#endregion InicializeLifetimeService
		#region ElanCommand
		/// <summary>
		/// Handles all the commands that can be sent to the PLL via the Nexus layer.
		/// </summary>
		/// <param name="cmd"> </param>
		/// 
		public void ElanCommand(string cmd)
		{
			// Unlike SendMessage, exceptions from the remote call reach the caller, and CommError
			// is not raised.
			nexusToTerrapin.ElanRemoteCommand(cmd);
		}
		#endregion ElanCommand
		#region GetError
		/// <summary>
		/// GetError returns the last error message.
		/// </summary>
		/// <returns>0</returns>
		public int GetError(string err)
		{
			if (err != null && error != null)
			{
				err = error.Message;
			}
			return 0;
		}
		#endregion GetError
		#region SendMessage
		/// <summary>
		/// Send a message to INexus. Errors that occur here passed
		/// to the error event handling code.
		/// </summary>
		/// <param name="msg">XML formatted message.</param>
		/// <returns>True for success, false for error.</returns>
		/// 
		public bool SendMessage(string msg)
		{
			try
			{
				nexusToTerrapin.ElanRemoteCommand(msg);
			}
			catch (Exception e)
			{
				Trace.Write("Terrapin.INexus.SendMessage command client side error: " + 
								e.Message + "\n");
				FireAllErrorEvents(e.Message);
				// This is set after the handlers run because FireAllErrorEvents may store a
				// handler's exception in error; this way error keeps the send failure.
				error = e;
				return false;
			}
			return true;
		}
		#endregion SendMessage

		#region StartIO
		// This function is called when the peer is connected and ready for a run. 
		//
		public bool StartIO()
		{
			try
			{
				ClientRegister();
			
				nexusToTerrapin = ClientConnect();

				ClientSubscribe();
			}
			catch (Exception e)
			{
				// A failure in any of the three steps returns false and raises CommError.
				Trace.Write("Terrapin.INexus c'tor error " + 
								e.Message + "\n");
				FireAllErrorEvents(e.Message);
				error = e;
				return false;
			}
			return true;
		}
		#endregion StartIO
		#region StopIO
		/// <summary>
		/// Call the MarshalByRefObject's Disconnect method on this instance, and then shut down the 
		/// channel.
		/// </summary>
		/// <returns>True for success, false for error.</returns>
		public bool StopIO()
		{
			try
			{
				// Disconnect the remoting channel.
				RemotingServices.Disconnect(this);
				
				// The channel stops listening before it is unregistered.
				myChannel.StopListening(null);
				ChannelServices.UnregisterChannel(myChannel);
			}
			catch (Exception e)
			{
				Trace.Write("INexus OnShutdown error: " + 
								e.Message + "\n");
				FireAllErrorEvents(e.Message);
				error = e;
				return false;
			}
			return true;
		}
		#endregion StopIO
		#region CloseNexusToTerrapin
		/// <summary>
		/// Unsubscribes event handler and then releases nexusToTerrapin proxy.
		/// </summary>
		public void CloseNexusToTerrapin()
		{
			// Removal works with a new delegate because delegates are equal when their target and
			// method match.
			nexusToTerrapin.ElanAsynchResponse -= new ElanResponseHandler(this.ElanRemoteResponse);
			nexusToTerrapin = null;
		}
		#endregion CloseNexusToTerrapin
		#region Init
		public bool Init()
		{
			return true;
		}
		#endregion Init
		#endregion Public_Methods
		#region Private_Methods
		#region FireAllErrorEvents
		private void FireAllErrorEvents(string err)
		{
			try
			{
				// Pass the parameter down to the UI component for processing:
				if (this.CommError != null)
				{
					foreach (IOComponentInterface.CommErrorDelegate ev in CommError.GetInvocationList())
					{
						ev(err);
					}
				}
			}
			catch (Exception e)
			{
				Trace.Write("INexus.FireAllErrorEvents error " + e.Message);
				error = e;
			}
		}
		#endregion FireAllErrorEvents
		public bool GetMessage(string msg)
		{
			msg = ""; // For IIOPublicInterface compatibility.
			return true;
		}
		#endregion Private_Methods

		#region IIOPublicInterface_Members
		/// <summary>
		/// MessageReceived event for IIOPublicInterface. Responses received in
		/// INexus.ElanRemoteResponse are forwarded to its subscribers.
		/// </summary>
		///
		public event IOComponentInterface.MessageReceivedDelegate MessageReceived;
		#endregion IIOPublicInterface_Members

		#region IIOPrivateInterface_Members
		/// <summary>
		/// CommError event for IIOPublicInterface.
		/// </summary>
		public event IOComponentInterface.CommErrorDelegate CommError;
		#endregion IIOPrivateInterface_Members

		public delegate void ElanResponse(string sXML);
	}
	#endregion INexus
}
