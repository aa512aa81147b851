/*
 * Exposes autosampler configuration: the selectable types and ports as read-only lists, the chosen
 * type, tray name and port index as settable values, plus initialize and standby commands.
 */
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IAutosamplerService
    {
        IEnumerable<string> AutosamplerTypes
        {
            get;
        }
        string AutosamplerType
        {
            get;
            set;
        }
        string TrayName
        {
            get;
            set;
        }
        IEnumerable<string> Ports
        {
            get;
        }
        int PortIndex
        {
            get;
            set;
        }
        void Initialize();
        void GotoStandby();
    }
}
