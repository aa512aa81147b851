/*
 * Tests the audit trail of acquisition profile changes, and through its explicit
 * IAuditTrailService members is also the audit double that AcquisitionEnvironmentTests installs.
 * The constructor puts this instance into AuditTrailServiceLocator and Dispose puts the previous
 * service back. GetChangeReason answers with _answer and the reason test, and WriteAuditTrail
 * records each action text in _written. AuditTrailManager.Instance is static and so shared between
 * tests: changes made through the view models are queued there, and Save writes the queue while
 * Quit drops it.
 */
using System;
using System.Collections.Generic;
using CommonControls.EnhancedSecurity;
using DRALAREN.Lanritro.AcquisitionEnvironment;
using CommonControls.Gases;
using DRALAREN.PelsaRa.Utility;
using Xunit;

namespace AcquisitionEnvironment.Tests
{
    /// <summary>
    /// Enhanced security on: each change asks for a reason, is queued when accepted, and the
    /// queue is written or dropped as the host decides (the controller's WriteAuditTrails).
    /// </summary>
    public class AuditTrailTests : IAuditTrailService, IDisposable
    {
        /// <summary>
        /// This is read in the field initializer, which runs before the constructor replaces the
        /// service with this instance, so it holds the service that was there before.
        /// </summary>
        private readonly IAuditTrailService _previous = AuditTrailServiceLocator.AuditTrailService;
        private readonly List<string> _written = new List<string>();
        /// <summary>
        /// The answer given to every change challenge; a test sets it before acting, as the refusal
        /// test does with Cancelled.
        /// </summary>
        private ESChallenge_Result _answer = ESChallenge_Result.Accepted;

        public AuditTrailTests()
        {
            AuditTrailServiceLocator.AuditTrailService = this;
        }

        public void Dispose()
        {
            // Quit runs before the service is restored, so nothing this test queued is left on the
            // shared manager.
            AuditTrailManager.Instance.Quit();
            AuditTrailServiceLocator.AuditTrailService = _previous;
        }

        [Fact]
        public void AcceptedChangesAreQueuedThenWrittenOnceOrDiscarded()
        {
            var host = Host.Q();
            host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen));
            var viewModel = host.ViewModel;
            // The change is made between the got-focus and lost-focus commands, as in the view,
            // and the assert below shows it is queued but not yet written.
            viewModel.ChannelDelayGotFocusCommand.Execute(null);
            viewModel.ChannelDelay = 30;
            viewModel.ChannelDelayLostFocusCommand.Execute(null);
            Assert.Empty(_written);

            // The two queued entries (the profile creation and the delay change) are written once,
            // because the first Save empties the queue and the second finds nothing.
            AuditTrailManager.Instance.Save();
            AuditTrailManager.Instance.Save();
            Assert.Equal(new[] { "Acquisition profile Oxygen DRC created", "Channel delay changed to 30" }, _written);

            var helium = host.Item("Helium KED");
            helium.FlowDelayGotFocusCommand.Execute(null);
            helium.Delay = 20;
            helium.FlowDelayLostFocusCommand.Execute(null);
            // Quit drops the queued delay entry, so the next Save writes nothing, yet the delay
            // itself stays at 20.
            AuditTrailManager.Instance.Quit();
            AuditTrailManager.Instance.Save();
            Assert.Equal(2, _written.Count);
            Assert.Equal(20, helium.Delay);
        }

        [Fact]
        public void RefusedChangesAreNotMadeAndNotQueued()
        {
            var host = Host.Q();
            // Every challenge is now cancelled, so neither the add nor the two delay edits should
            // take effect.
            _answer = ESChallenge_Result.Cancelled;

            host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen));
            var viewModel = host.ViewModel;
            viewModel.PressurizeDelayGotFocusCommand.Execute(null);
            viewModel.PressurizeDelay = 30;
            viewModel.PressurizeDelayLostFocusCommand.Execute(null);
            var helium = host.Item("Helium KED");
            helium.SettlingDelayGotFocusCommand.Execute(null);
            helium.SettlingDelay = 10;
            helium.SettlingDelayLostFocusCommand.Execute(null);

            Assert.Null(host.Item("Oxygen DRC"));
            // Neither the refused 30 nor the refused 10 was kept.
            Assert.Equal(60, viewModel.PressurizeDelay);
            Assert.Equal(0, helium.SettlingDelay);
            AuditTrailManager.Instance.Save();
            Assert.Empty(_written);
        }

        /// <summary>
        /// All three switches are on, so every change goes through both challenge and audit.
        /// </summary>
        bool IAuditTrailService.IsSecurityEnabled { get { return true; } }

        bool IAuditTrailService.IsAuditingEnabled { get { return true; } }

        bool IAuditTrailService.IsChallengingEnabled { get { return true; } }

        ESChallenge IAuditTrailService.GetChangeReason(ESOperationType operationType, ESPermissionIndex permissionIndex)
        {
            // Checks that each challenge is for an acquisition profile change, then answers with
            // _answer and the reason test.
            Assert.Equal(ESOperationType.AcquisitionProfileCtrl, operationType);
            return new ESChallenge { ChallengeResult = _answer, Reason = "test" };
        }

        void IAuditTrailService.WriteAuditTrail(ESChallenge challenge, ESOperationType operationType, string actionInfo, Guid guid)
        {
            // The reason handed out by GetChangeReason must come back with the written entry; the
            // action text is kept for the tests to compare.
            Assert.Equal("test", challenge.Reason);
            _written.Add(actionInfo);
        }
    }
}
