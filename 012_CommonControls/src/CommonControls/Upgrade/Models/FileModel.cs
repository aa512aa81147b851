/*
 * Describes one upgrade file. Its name, its item collection and whether cell gas B is used are
 * fixed at construction; only the Convert flag can change later. FileItems returns the collection
 * that was passed in, so items can still be added or removed through it.
 */
namespace CommonControls.Upgrade.Models
{
    public  class FileModel
    {
        private readonly string _fileName;
        private readonly FileItemsModel _fileItemsModel;
        private readonly bool _isCellGasBUsed;

        public string FileName
        {
            get { return _fileName; }
        }

        public FileItemsModel FileItems
        {
            get { return _fileItemsModel; }
        }

        public bool Convert { get; set; }

        public bool IsCellGasBUsed
        {
            get { return _isCellGasBUsed; }
        }

        public FileModel(string fileName, FileItemsModel fileItemsModel, bool convert, bool isCellGasBUsed)
        {
            _fileName = fileName;
            _fileItemsModel = fileItemsModel;
            Convert = convert;
            _isCellGasBUsed = isCellGasBUsed;
        }
    }
}
