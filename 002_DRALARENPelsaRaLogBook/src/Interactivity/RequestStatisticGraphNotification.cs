/*
 * Interaction payload for statistic graphs, holding the selected check mode and a map from each
 * mode to a stream with its graph data.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.LogBook.Models;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class RequestStatisticGraphNotification : Notification
    {
        #region Properties

        public PerformanceCheckMode CurrentMode { get; set; }

        public Dictionary<PerformanceCheckMode, MemoryStream> ModeGraphMap { get; private set; }

        #endregion

        #region Constructors and Destructor

        public RequestStatisticGraphNotification()
        {
            // The map is created once here; with a private setter, callers fill it rather than
            // replace it.
            ModeGraphMap = new Dictionary<PerformanceCheckMode, MemoryStream>();
        }

        #endregion
    }
}
