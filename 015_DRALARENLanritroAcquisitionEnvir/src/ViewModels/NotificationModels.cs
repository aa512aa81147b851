/*
 * Carries data for the add and remove interaction requests. The remove notification names the type
 * being removed. The add notification carries a mode, and with the longer constructor also the
 * existing names and the next id; AcquisitionEnvironmentViewModel then reads the name, gas, mode
 * and flags back from it.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.Utility;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
	public class RemoveAcqEnvNotification : Notification
	{
		private readonly AcqEnvType _acqEnvType;

		public RemoveAcqEnvNotification(AcqEnvType acqEnvType)
		{
			_acqEnvType = acqEnvType;
		}

		public AcqEnvType AcqEnvType
		{
			get { return _acqEnvType; }
		}
	}

	public class AddAcqEnvNotification : Notification
	{
		private readonly List<string> _acqEnvNames;
		private readonly bool _isModelX;

        /// <summary>
        /// Used by a list's add command, where only the mode is known, so AcqEnvNames stays null.
        /// </summary>
        public AddAcqEnvNotification(Mode mode)
		{
			Mode = mode;
		}

        /// <summary>
        /// Used by AcquisitionEnvironmentViewModel to forward a request together with the names
        /// already in use and the proposed id.
        /// </summary>
        public AddAcqEnvNotification(List<string> acqEnvNames, int nextAcqEnvId, bool isModelX, Mode mode)
		{
			AcqEnvId = nextAcqEnvId;
			_acqEnvNames = acqEnvNames;
			Mode = mode;
			_isModelX = isModelX;
		}

        public int AcqEnvId { get; set; }
		public string AcqEnvName { get; set; }
		public string GasName { get; set; }
		public Mode Mode { get; set; }
		public bool CustomQid { get; set; }
		public bool DacsUnlinked { get; set; }
		public List<string> AcqEnvNames { get { return _acqEnvNames; } }
		public bool IsModelX { get { return _isModelX; } }
	}
}
