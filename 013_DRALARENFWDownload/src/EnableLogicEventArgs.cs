/*
 * Event arguments carrying one of seven EnableLogicArgType cases, set only by the constructor and
 * read through Type.
 */
using System;

namespace DRALAREN.FWDownload
{
	public class EnableLogicEventArgs : EventArgs
	{
		public EnableLogicArgType Type { get; private set; }

		public enum EnableLogicArgType
		{
			Configuration,
			Download,
			ServiceMode,
			Disconnected,
			Connected,
			ActionsStarted,
			ActionsCompleted
		}

		public EnableLogicEventArgs( EnableLogicArgType type )
		{
			Type = type;
		}
	}
}
