using System;
using System.Xml.Serialization;


namespace Torsano.Elan.MNexusLayer
{
	//USE A SINGLETON since we have ELAN::MNexus and remote connections to do
	//	commands

	/// <summary>
	/// This class is the connection provider to the remote web-service that
	/// IS THE LOCAL HOST TERRAPIN APPLICATION
	/// </summary>
	public class TerrapinConnectionHelper : MarshalByRefObject, Torsano.Elan.INexusLayer.INexusToTerrapin, Torsano.Elan.INexusLayer.INexusToTerrapinTest
    {
        /// <summary>
        /// Set this so the remote app can see ELAN::MNexus
        /// </summary>
        public static MNexus mNexus = null;
        /// <summary>
        /// Set by the remote side through SetTerrapinToNexus. It stays null until then.
        /// </summary>
        public static Torsano.Elan.INexusLayer.ITerrapinToNexus terrapinToNexus = null;


		/// <summary>
		/// Constructor
		/// </summary>
		public TerrapinConnectionHelper()
		{
            // set up the static member here regardless
            MNexus.helper = this;
        }


        /// <summary>
        /// This is the callback for Terrapin commands to go back in via a MNexus invocation
        /// </summary>
        /// <param name="cmd"></param>
        public void ElanRemoteCommandTest(string cmd)
        {
            // Forwards the command with no type filtering, unlike ElanRemoteCommand.
            mNexus.ElanCommand(cmd);
        }


        /// <summary>
        /// This is the callback for Terrapin commands to go back in via a MNexus invocation
        /// </summary>
        /// <param name="cmd"></param>
        public void ElanRemoteCommand(string cmd)
        {

            //don't allow arbitrary commands into ELAN
            NexusCommandType cmdData = XMLSerialHelper.DeserializeNexusCommand(cmd);
            // Commands whose header type is above 99 are dropped without a trace. A command that
            // fails to deserialize (null) is still forwarded as it came.
            if(cmdData != null && cmdData.CommandHeader.Type > 99)
                return;
            mNexus.ElanCommand(cmd);
        }

        /// <summary>
        /// Set up the response path from Terrapin to ELAN app
        /// </summary>
        /// <param name="toN"></param>
        public void SetTerrapinToNexus(Torsano.Elan.INexusLayer.ITerrapinToNexus toN)
        {
            terrapinToNexus = toN;
        }

        public event Torsano.Elan.INexusLayer.ElanResponseHandler ElanAsynchResponse;

        /// <summary>
        /// Called from the MNexus response thread for every response.
        /// </summary>
        public void SendData(string data)
        {
            System.Net.WebException gone = null;
            // Iterates a snapshot, so removing a handler inside the loop does not disturb it.
            if(ElanAsynchResponse != null)
                foreach(Torsano.Elan.INexusLayer.ElanResponseHandler erh in ElanAsynchResponse.GetInvocationList())
                {
                    try
                    {
                        // Every subscriber is tried, even after an earlier one failed.
                        erh(data);
                    }
                    catch(System.Net.WebException e)
                    {
                        // a client that can no longer be reached is gone: drop it, serve the others
                        ElanAsynchResponse -= erh;
                        gone = e;
                    }
                }
            // Only the last WebException is rethrown, after all subscribers were served. MNexus
            // uses it to queue cmdRemoteClientGone.
            if(gone != null)
                throw gone;
        }

        /// <summary>
        /// The lifetime service of the reference is never reaped as long as this is here.
        /// </summary>
        /// <returns></returns>
        public override Object InitializeLifetimeService()
        {
            // A null lease keeps the singleton alive for the process lifetime, so subscribers are
            // not lost to lease expiry.
            return null;
        }


    }
}
