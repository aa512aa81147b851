/*
 * Holds a list of file models and can produce a separate list of only those marked for conversion.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CommonControls.Upgrade.Models;

    #endregion

    public class FilesModel : Collection<FileModel>
    {
        #region Properties...

        /// <summary>
        /// Builds a new collection on each read, in the original order, so adding to or removing
        /// from the result leaves this list unchanged.
        /// </summary>
        public FilesModel Selected
        {
            get
            {
                FilesModel selected = new FilesModel();

                foreach (FileModel file in this.Where( file => file.Convert))
                {
                    selected.Add(file);
                }

                return selected;
            }
        }
        #endregion
    }
}
