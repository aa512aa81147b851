using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Collections.Specialized;


namespace Torsano.Elan.MNexusLayer
{
	/// <summary>
	/// Summary description for MNexus.
	/// </summary>
	public class MNexus : MarshalByRefObject
	{
        /// <summary>
        /// The helper object that is seen by the MNexus server.  This allows
        /// the ClientActivated singleton to create and have TerrapinConnectionHelper
        /// make the support calls to the remote object.
        /// </summary>
        public static TerrapinConnectionHelper helper = null;
        public static Torsano.Elan.INexusLayer.INexusToTerrapin nexusToTerrapin;

    #region threadStuff
        // Response loop to handle data inputs from instrument layer
        private ThreadStart responselLoop ;
        private Thread responselThread ;
        private ManualResetEvent responseEvent = new System.Threading.ManualResetEvent(false);
        private Queue xmlResponseQueue ;
        private Queue xmlSynchResponseQueue ;

        // Command loop to handle command inputs from UI layer
        private ThreadStart commandLoop ;
        private Thread commandThread ;
        private ManualResetEvent commandEvent = new System.Threading.ManualResetEvent(false);
        private Queue xmlCommandQueue ;
        private Queue xmlSynchCommandQueue ;

        // Kill events for thread synchronization
        private ManualResetEvent killRspEvent = new System.Threading.ManualResetEvent(false);
        private ManualResetEvent killCmdEvent = new System.Threading.ManualResetEvent(false);
    #endregion
	
  
    #region supportStuff
        // diagnostics
        private bool useDiagnostics ;
        private MNexusDiagnostic mNexusDiag ;

        // lone instance of this class
        static MNexus instance = null;

        // remote channel
        static HttpChannel remoteChannel = null;

        #region additionalSupport

        /// <summary>
        /// Additional time to wait for threads to exit on cleanup (msec)
        /// </summary>
        private const int THREAD_EXIT_TIMEOUT = 2000 ;
    #endregion


    #endregion
    #region initTermination
        /// <summary>
        /// Public static access
        /// </summary>
        public static MNexus Instance 
        { 
            get 
            {

                if ( instance == null ) 
                {
                    instance = new MNexus() ;
                }
                return instance;
            }
        }


        /// <summary>
        /// Default ctor
        /// </summary>
        public MNexus()
        {
        }

        public void CleanUp()
        {
            try
            {
                // stop the threads and wait 2 seconds to see if they exit - don't care if they do not...this is real cleanup.
                stopThreads();

                if(helper != null)
                {
                    RemotingServices.Disconnect(helper);
                }
            }
            catch(Exception e)
            {
                Trace.Write("MNexus::CleanUp " + e.Message + e.StackTrace);
            }
            finally
            {
                instance = null;
            }
        }

        /// <summary>
        /// Kill the threads
        /// </summary>
        private void stopThreads()
        {
            killCmdEvent.Set();
            killRspEvent.Set();

            if (useDiagnostics)
                mNexusDiag.Hide();

            responselThread.Join(THREAD_EXIT_TIMEOUT);
            commandThread.Join(THREAD_EXIT_TIMEOUT);
        }


        public bool UseDiagnostics
        {
            set
            {
                useDiagnostics = value;
            }
        }

        /// <summary>
        /// Lazy initialization of the MNexus layer
        /// </summary>
        public void Init()
        {
            // first start the worker Threads
            if (responselLoop == null)
            {
                responselLoop = new ThreadStart(ResponseThread);
                responselThread = new Thread(responselLoop);
                responselThread.Name = "MNexus Response Thread";
                responselThread.Start();
            }

            if (commandLoop == null)
            {
                commandLoop = new ThreadStart(CommandThread);
                commandThread = new Thread(commandLoop);
                commandThread.Name = "MNexus Command Thread";
                commandThread.Start();
            }

            // create a response and command inx queues for the response threads
            xmlResponseQueue = new Queue();
            xmlSynchResponseQueue = Queue.Synchronized(xmlResponseQueue);
            xmlCommandQueue = new Queue();
            xmlSynchCommandQueue = Queue.Synchronized(xmlCommandQueue);

            if(useDiagnostics)
            {
                mNexusDiag = new MNexusDiagnostic();
                mNexusDiag.CommandSchema = "NexusCommands.xsd";
                mNexusDiag.ResponseSchema = "NexusResponses.xsd";
                mNexusDiag.DataSchema = "NexusData.xsd";
                mNexusDiag.StatusSchema = "NexusStatus.xsd";
                mNexusDiag.Init(this);
                mNexusDiag.Show();
            }

        /// set up the pipe to the MNexus given the lone instance of the server
            TerrapinConnectionHelper.mNexus = this;

            try
            {
                if(remoteChannel == null)
                {
                    ServerRegister();

                }
                if(nexusToTerrapin == null)
                {
                    nexusToTerrapin = ServerConnect();

                }
            }
            catch(System.Exception e)
            {
                Trace.Write("MNexus::Init " + e.Message);
            }
        }
	
        private void ServerRegister()
        {
            ListDictionary channelSettings = new ListDictionary();
            channelSettings.Add("port", 1234) ;
            channelSettings.Add("bindTo", IPAddress.Loopback.ToString()) ;
            SoapClientFormatterSinkProvider clientSettings = new SoapClientFormatterSinkProvider();
            SoapServerFormatterSinkProvider serverSettings = new SoapServerFormatterSinkProvider();
            serverSettings.TypeFilterLevel = TypeFilterLevel.Full;
            remoteChannel = new HttpChannel(channelSettings, clientSettings, serverSettings);
            ChannelServices.RegisterChannel(remoteChannel, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(TerrapinConnectionHelper), "TerrapinConnectionHelper.soap",
                WellKnownObjectMode.Singleton);
        }

        private Torsano.Elan.INexusLayer.INexusToTerrapin ServerConnect()
        {
            Torsano.Elan.INexusLayer.INexusToTerrapin localServerObject;
            localServerObject = 
                (Torsano.Elan.INexusLayer.INexusToTerrapin)Activator.GetObject(typeof(Torsano.Elan.INexusLayer.INexusToTerrapin), "http://127.0.0.1:1234/TerrapinConnectionHelper.soap");

            if (localServerObject == null)
                Trace.Write("Server object down.");
 
            return localServerObject;
        }

    #endregion

        // event to wrangle command duties
        public event DataPush DataReceiver;
        public event DoElanCommand DoCommand;

        public void ElanResponse(string xmlContent)
        {
            xmlSynchResponseQueue.Enqueue(xmlContent);
            responseEvent.Set();
        }

        // FOLLOWING FUNCTIONS TO BE CALLED BY AMIS OR LINKED TO ASYNCH DELEGATES

        /// <summary>
        /// Post an XML command to the ELAN Instrument Layer
        /// </summary>
        /// <param name="xmlContent"></param>
        public void ElanCommand(string xmlContent)
        {
            xmlSynchCommandQueue.Enqueue(xmlContent);
            commandEvent.Set();
        }


        #region responmseWork
        private void ResponseThread()
        {
            ManualResetEvent[] evArray = new ManualResetEvent[2];
            evArray[0] = responseEvent ;
            evArray[1] = killRspEvent ;
            int n = 0 ;
			bool bContinue = true;
			while (bContinue)
			{
				n = WaitHandle.WaitAny(evArray);
                if (n >= 128)
                    n -= 128;

				if (n == 1)
			    {
					bContinue = false;
			    }
				else
				{
                    try
                    {
                        // Reset before draining, so a response queued after the last check sets the event again.
                        responseEvent.Reset();
                        while (xmlSynchResponseQueue.Count != 0)
                        {
                            string x = (string)xmlSynchResponseQueue.Dequeue();
                            if (DataReceiver != null)
                                foreach(DataPush dp in DataReceiver.GetInvocationList())
                                    dp(x);
                            if (nexusToTerrapin != null)
                                nexusToTerrapin.SendData(x);
                        }
                    }
                    catch(WebException e)
                    {
                        responseEvent.Reset();
                        Trace.Write("MNexus::ResponseThread " + e.Message);

                        if(e.Status == WebExceptionStatus.UnknownError 
                            || e.Status == WebExceptionStatus.ConnectionClosed)
                        {
                            ElanCommand(CreateCommand(EnumCommandType.cmdRemoteClientGone));
                        }
                    }
				}
			}
            
        }

        /// <summary>
        /// Use to let the Terrapin app know that client is gone.
        /// </summary>
        /// <returns>XML command request for remote client termination</returns>
        private string CreateCommand(EnumCommandType type)
        {
            NexusCommandType cmdData = new NexusCommandType();
            cmdData.CommandHeader = new CommandHeaderType();
            cmdData.CommandHeader.Type = (int) type;

            TextWriter writer = new StringWriter();
            XmlSerializer ser = new XmlSerializer(typeof(NexusCommandType));
            ser.Serialize(writer, cmdData);
            return writer.ToString();

        }


        #endregion //responseWork
        #region commandWork

        /// <summary>
        /// Thread method to handle MNexus commands from the UI layer
        /// </summary>
        private void CommandThread()
        {
            ManualResetEvent[] evArray = new ManualResetEvent[2];
            evArray[0] = commandEvent ;
            evArray[1] = killCmdEvent ;
            int n = 0 ;
            bool bContinue = true;
            while (bContinue)
            {
                n = WaitHandle.WaitAny(evArray);
                if (n >= 128)
                    n -= 128;

                if (n == 1)
                {
                    bContinue = false;
                }
                else
                {
                    // Reset before draining, so a command queued after the last check sets the event again.
                    commandEvent.Reset();
                    if (DoCommand != null)
                    {
                        while (xmlSynchCommandQueue.Count != 0)
                        {
                            string x = (string)xmlSynchCommandQueue.Dequeue();
                            DoCommand(x);
                        }
                    }
                }

            }
        }
        #endregion // commandWork
    }
}
