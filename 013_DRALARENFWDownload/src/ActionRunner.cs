/*
 * Runs one ActionSequence and re-raises its Starting, Update and Finished events through the
 * inherited ActionEvents methods, while Running reports whether a run is in progress. Start
 * subscribes before starting the sequence, so its first events reach listeners.
 */
using Torsano.Elan.Actions;
using Torsano.Elan.CommandClient;

namespace DRALAREN.FWDownload
{
	public class ActionRunner : ActionEvents
	{
		ActionSequence _actionSequence;
		bool _running = false;

		public bool Running
		{
			get { return _running; }
		}

		public void Start( ActionSequence actionSequence )
		{
			_actionSequence = actionSequence;

			_actionSequence.Starting += ActionSequenceStarting;
			_actionSequence.Update += ActionSequenceUpdate;
			_actionSequence.Finished += ActionSequenceFinished;

			_running = true;
			actionSequence.Start();
		}

		void ActionSequenceUpdate( object sender, System.EventArgs args )
		{
			OnUpdate( sender, args );
		}

		void ActionSequenceStarting( object sender, StringEventArgs args )
		{
			OnStarting( sender, args );
		}
		
		void ActionSequenceFinished( object sender, ActionResultStringEventArgs args )
		{
			// Unsubscribes from the sequence passed to the latest Start call.
			_actionSequence.Starting -= ActionSequenceStarting;
			_actionSequence.Update -= ActionSequenceUpdate;
			_actionSequence.Finished -= ActionSequenceFinished;

			// Cleared before OnFinished, so Finished listeners already see Running as false.
			_running = false;
			OnFinished( sender, args );
		}
	}
}
