/*
 * Runs a caller-supplied list of actions one after another on a background thread and reports
 * through events. Starting carries the subclass's starting text, each action's Update is relayed
 * while that action executes, and Finished carries the result that ended the run with a message
 * for it. Subclasses supply only the two texts. Timeout sums the actions' own limits for the whole
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Runs its actions in order on a background thread, relaying their Update events. The first
    /// result other than Success ends the run; Finished carries that result and its text.
    /// </summary>
    public abstract class ActionSequence : ActionEvents
    {
        /// <summary>
        /// Kept by reference, not copied, so the run and Timeout see the caller's list as it is
        /// when they read it.
        /// </summary>
        private readonly List<IAction> _actions;

        protected ActionSequence(List<IAction> actions)
        {
            _actions = actions;
        }

        /// <summary>
        /// Seconds that all actions may take together, one Update tick each.
        /// </summary>
        public int Timeout
        {
            // An empty list gives 0. An FWReset (40 + 20 = 60) followed by a
            // SaveXmlCustomConfiguration (1) gives 61.
            get { return _actions.Sum(action => action.Timeout); }
        }

        protected abstract string StartingText { get; }

        protected abstract string SuccessText { get; }

        /// <summary>
        /// Returns at once; the run reports through Starting, Update and Finished.
        /// </summary>
        public void Start()
        {
            // A background thread does not keep the process alive; the caller learns the outcome
            // only from Finished.
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            OnStarting(this, new StringEventArgs(StartingText));
            // With no actions the loop never runs, so Finished reports FailNoActions; otherwise
            // the first action's result replaces Success.
            var result = _actions.Count == 0 ? ActionResultType.FailNoActions : ActionResultType.Success;
            foreach (var action in _actions)
            {
                // Subscribed only around Execute, which runs on this thread, so only the running
                // action's Update ticks are relayed.
                action.Update += ActionUpdate;
                result = action.Execute();
                action.Update -= ActionUpdate;
                // The first result other than Success stops the run; after a TimeoutReset, for
                // instance, no later action executes.
                if (result != ActionResultType.Success)
                    break;
            }
            OnFinished(this, new ActionResultStringEventArgs(result, ResultText(result)));
        }

        /// <summary>
        /// The action stays the sender, so listeners can tell which action ticked.
        /// </summary>
        private void ActionUpdate(object sender, EventArgs args)
        {
            OnUpdate(sender, args);
        }

        /// <summary>
        /// Success takes the subclass's text; values without a case fall back to the enum member's
        /// name.
        /// </summary>
        private string ResultText(ActionResultType result)
        {
            switch (result)
            {
                case ActionResultType.Success:
                    return SuccessText;
                case ActionResultType.FailLostComm:
                    return "The connection to the instrument was lost.";
                case ActionResultType.TimeoutConfig:
                    return "The instrument did not confirm the configuration table in time.";
                case ActionResultType.TimeoutInstMain:
                    return "The instrument did not confirm the instrument main firmware in time.";
                case ActionResultType.TimeoutFpga:
                    return "The instrument did not confirm the FPGA configuration in time.";
                case ActionResultType.TimeoutBootCode:
                    return "The instrument did not confirm the boot code in time.";
                case ActionResultType.TimeoutXml:
                    return "The instrument did not confirm the settings file in time.";
                case ActionResultType.TimeoutReset:
                    return "The instrument did not reconnect in time after the reset.";
                case ActionResultType.FailReset:
                    return "The instrument could not be reconnected after the reset.";
                case ActionResultType.FailFirmwareFile:
                    return "The instrument rejected a firmware file.";
                case ActionResultType.FailIpAdapterTimeout:
                    return "The network adapter could not be set to the new address.";
                case ActionResultType.FailNoActions:
                    return "There was nothing to do.";
                case ActionResultType.FailWriteXml:
                    return "The settings could not be saved in " + DRALAREN.PelsaRa.PelsaRaSettings.PelsaraXmlWriter.PelsaraXmlFileName + ".";
                case ActionResultType.FirmwareFatalError:
                    return "The instrument firmware reported a fatal error.";
                default:
                    return result.ToString();
            }
        }
    }
}
