/*
 * Holds the folders offered for upgrade and derives name lists from them. Being an
 * ObservableCollection, it notifies listeners when folders are added or removed. Selected builds a
 * new collection of the folders marked Convert, and SelectedFolderNames chains that with
 * FolderNames, keeping the original order.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    #endregion
    public class FoldersModel : ObservableCollection<FolderModel>
    {
        #region Properties...

        public FoldersModel Selected
        {
            get
            {
                FoldersModel selected = new FoldersModel();

                foreach (FolderModel folder in this.Where( folder => folder.Convert))
                {
                    selected.Add(folder);
                }

                return selected;
            }
        }

        public Collection<string> FolderNames
        {
            get
            {
                Collection<string> folderNames = new Collection<string>();
                foreach (FolderModel folder in this)
                {
                    folderNames.Add(folder.Name);
                }
                return folderNames;
            }
        }

        public Collection<string> SelectedFolderNames
        {
            get
            {
                return Selected.FolderNames;
            }
        }
        #endregion
        #region Methods...

        public bool Exists(string name)
        {
            // Compares names ignoring case under the current culture, so "Data" and "DATA" count
            // as the same folder; an empty collection gives false.
            return this.Any(folder => string.Equals(folder.Name, name, StringComparison.CurrentCultureIgnoreCase));
        }

        #endregion Methods
    }
}
