using System.Collections.Generic;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Models
{
    /// <summary>
    /// A list of environments; being a List, it goes back into SetAcquisitionEnvironmentData as it is.
    /// </summary>
    public class AcqEnvItemModelCollection : List<AcqEnvItemModel>
    {
    }
}
