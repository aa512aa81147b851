/*
 * Keeps the choices that the wizard pages share: the file type being upgraded, the folders with
 * their file lists and selection flags, gas information, the change-reason challenge and a log
 * path. The file type lives in one enum field and is exposed as three booleans, and each switch
 * raises change events for all three. FilesToConvert and FirstFile read the folder and file
 * Convert flags, so they reflect the selection at the moment they are read.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...

    using CommonControls;
    using System;
    using System.Linq;
    using CommonControls.Upgrade.Models;

    using DRALAREN.PelsaRa.Utility;

    using CommonControls.EnhancedSecurity;
    using System.Collections.ObjectModel;
    #endregion

    public class UpgradeFilesModel : ObservableModel
    {
        #region Fields...

        /// <summary>
        /// Backs IsMethod, IsDac and IsSmartTune; it starts as Method, the enum's first member,
        /// until a setter picks another.
        /// </summary>
        FileType _fileType;

        string _LogFilePath;
        #endregion // Fields...

        #region Constructors....
        /// <summary>
        /// Trace: with isMethod true, both assignments find nothing to change, so the type stays
        /// Method; with false, IsMethod = false only raises events and IsDac = true switches the
        /// type to Dac.
        /// </summary>
        public UpgradeFilesModel(bool isMethod)
        {
            GasesInfoModel = new GasesInfoModel();
            FoldersModel = new FoldersModel();
            IsMethod = isMethod;
            IsDac = !isMethod;
        }
        #endregion
        #region Properties...
        public FoldersModel FoldersModel { get; set; }
        public Collection<string> FolderNames
        {
            get { return FoldersModel.FolderNames; }
        }
        public string ChannelAGasName
        {
            get { return GasesInfoModel.CellGasAName; }
        }
        public string ChannelBGasName
        {
            get { return GasesInfoModel.CellGasBName; }
        }
        public Mode ChannelAGasMode
        {
            get { return GasesInfoModel.CellGasAMode; }
        }
        public Mode ChannelBGasMode
        {
            get { return GasesInfoModel.CellGasBMode; }
        }
        public GasesInfoModel GasesInfoModel { get; set; }
        /// <summary>
        /// The wizard sets this just before it hands this model to OnApplyUpgradeData subscribers.
        /// </summary>
        public ESChallenge Challenge { get; set; }

        #region FileType...

        #region IsMethod

        public bool IsMethod
        {
            get { return _fileType == FileType.Method; }
            // Setting false never changes the type and only raises events; setting true switches
            // to Method, which turns the other two flags off. IsDac and IsSmartTune follow the
            // same rule.
            set
            {
                if (IsMethod == value)
                {
                    return;
                }

                if (value)
                {
                    _fileType = FileType.Method;
                }

                OnFileTypeChanged();
            }
        }
        #endregion // IsMethod

        #region IsDac

        public bool IsDac
        {
            get { return FileType.Dac == _fileType; }
            set
            {
                if (IsDac == value)
                {
                    return;
                }

                if (value)
                {
                    _fileType = FileType.Dac;
                }

                OnFileTypeChanged();
            }
        }
        #endregion

        #region IsSmartTune
        public bool IsSmartTune
        {
            get { return FileType.SmartTune == _fileType; }
            set
            {
                if (IsSmartTune == value)
                {
                    return;
                }

                if (value)
                {
                     _fileType = FileType.SmartTune;
                }

                OnFileTypeChanged();
            }
        }
        #endregion
        /// <summary>
        /// All three names are raised because one switch turns one flag on and another off.
        /// </summary>
        void OnFileTypeChanged()
        {
            OnPropertyChanged("IsMethod");
            OnPropertyChanged("IsDac");
            OnPropertyChanged("IsSmartTune");
        }
        #endregion
        /// <summary>
        /// Flattens the files marked Convert inside folders marked Convert, skipping null entries.
        /// For example, one selected folder holding a (marked) and b (unmarked), plus an unselected
        /// folder, gives just [a].
        /// </summary>
        public Collection<FileModel> FilesToConvert
        {
            get
            {
                if (FoldersModel == null || FoldersModel.Selected == null)
                {
                    return new Collection<FileModel>();
                }
                Collection<FileModel> filesToConvert = new Collection<FileModel>();
                
                foreach (FileModel file in FoldersModel.Selected.Where(folder=>folder!=null).SelectMany(folder => folder.FilesModel.Selected.Where(file=> file != null)))
                {
                    filesToConvert.Add(file);
                }

                return filesToConvert;
            }
        }
        #region SelectedFolderNames...

        public Collection<string> SelectedFolderNames
        {
            get { return FoldersModel.SelectedFolderNames; }
        }
        #endregion
        /// <summary>
        /// Takes index 0 of the first selected folder that has any files, whether or not that file
        /// is marked Convert; gives null when no selected folder has files.
        /// </summary>
        public FileModel FirstFile
        {
            get
            {
                return FoldersModel.Where(folder => folder.Convert).Where(folder=> folder.FilesModel.Count > 0).Select(folder => folder.FilesModel[0]).FirstOrDefault();
            }
        }

        public string LogFilePath
        {
            get
            {
                return _LogFilePath;
            }

            set
            {
                // Raises the change event only when the path actually differs.
                if (_LogFilePath != value)
                {
                    _LogFilePath = value;
                    OnPropertyChanged(()=> this.LogFilePath);
                }
            }
        }

        #endregion // Properties...
    }
}
