/*
 * Gives an ActionSequence the firmware-download texts; the list the caller passes decides which
 * actions run and in what order.
 */
using System.Collections.Generic;

namespace Torsano.Elan.Actions
{
    public class FwDownloadProcActionSequence : ActionSequence
    {
        public FwDownloadProcActionSequence(List<IAction> actions)
            : base(actions)
        {
        }

        protected override string StartingText
        {
            get { return "Downloading firmware..."; }
        }

        protected override string SuccessText
        {
            get { return "The firmware download completed successfully."; }
        }
    }
}
