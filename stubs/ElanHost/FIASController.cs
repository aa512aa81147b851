// Stand-in for the instrument application's FIAS flow injection unit (021's IFIASController). Plain: the
// unit holds a program of steps the host gives; initialising goes back to the first step, and each run
// reports what it ran, with the controls disabled while it runs.
using System;
using System.Collections.Generic;
using System.Linq;
using DRALAREN.PelsaRa.InstrumentPanel;

namespace ElanHost
{
    public class FIASController : IFIASController
    {
        private readonly List<string> steps;
        private int currentStep = -1;

        /// <param name="steps">The names of the program's steps, in order.</param>
        public FIASController(IEnumerable<string> steps)
        {
            this.steps = steps.ToList();
            RefASLocation = -1;
        }

        public short RefASLocation { get; set; }

        public event EventHandler<FiasStatusEventArgs> StatusChanged;

        public event EventHandler<FiasEnableControlsEventArgs> EnableControlsChanged;

        public void Initialize()
        {
            currentStep = 0;
            Report(string.Format("Initialized, reference at AS location {0}.", RefASLocation < 0 ? "none" : RefASLocation.ToString()));
        }

        /// <summary>
        /// Runs the current step and moves to the next one.
        /// </summary>
        public void RunCurrentStep()
        {
            if (currentStep < 0)
            {
                Report("Not initialized.");
                return;
            }
            Run(new[] { steps[currentStep] });
            currentStep = (currentStep + 1) % steps.Count;
        }

        public void RunCurrentProgram()
        {
            if (currentStep < 0)
            {
                Report("Not initialized.");
                return;
            }
            Run(steps);
            currentStep = 0;
        }

        private void Run(IEnumerable<string> run)
        {
            Enable(false);
            foreach (string step in run)
            {
                Report("Running step " + step + ".");
            }
            Report("Ready.");
            Enable(true);
        }

        private void Report(string status)
        {
            EventHandler<FiasStatusEventArgs> handler = StatusChanged;
            if (handler != null)
            {
                handler(this, new FiasStatusEventArgs(status));
            }
        }

        private void Enable(bool enable)
        {
            EventHandler<FiasEnableControlsEventArgs> handler = EnableControlsChanged;
            if (handler != null)
            {
                handler(this, new FiasEnableControlsEventArgs(enable));
            }
        }
    }
}
