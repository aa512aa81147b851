using System.Collections.Generic;

namespace CommonControls.PeriodicTable
{
    /// <summary>
    /// Supplies the elements with their isotopes (masses and abundances). The host sets one as
    /// PeriodicTableElementDataManager.Provider before the first periodic table is shown.
    /// </summary>
    public interface IPeriodicTableElementDataProvider
    {
        List<PeriodicTableElement> GetElements();
    }
}
