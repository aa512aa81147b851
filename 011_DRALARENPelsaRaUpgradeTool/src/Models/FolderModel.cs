/*
 * Pairs a folder name, fixed at construction, with that folder's file list and a flag saying
 * whether the folder is chosen for conversion.
 */
using DRALAREN.PelsaRa.UpgradeTool.Resources;

namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...

    using System;

    #endregion

    public class FolderModel
    {
        public string Name { get { return _name; } }
        #region Constructor

        public FolderModel(string name, FilesModel filesModel, bool convert)
        {
            _name = name;
            FilesModel = filesModel;
            Convert = convert;
        }
        #endregion
        /// <summary>
        /// The wizard replaces this list when it gets a fresh one for a folder of the same name.
        /// </summary>
        public FilesModel FilesModel { get; set; }
        readonly string _name;
        
        public bool Convert { get; set; }
    }
}
