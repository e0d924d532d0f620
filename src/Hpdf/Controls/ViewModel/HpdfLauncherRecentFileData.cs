/*
 * Holds one recent-file entry for the launcher list. The fixed flag, the check flag and the
 * preview image raise PropertyChanged when set, while path, index and the Netffice flag are fixed
 * at construction.
 */
using System.ComponentModel;
using System.IO;

namespace Hpdf.Controls.ViewModel
{
    /// <summary>
    /// 런처의 최근 문서 목록 한 항목 (파일, 고정 상태, 선택 상태, 미리보기).
    /// </summary>
    public class HpdfLauncherRecentFileData : INotifyPropertyChanged
    {
        public HpdfLauncherRecentFileData(string filePath, bool isFiexd, bool isNetffice, int index)
        {
            // The fixed flag goes straight to the field here, so construction raises no change
            // event.
            FilePath = filePath;
            this.isFiexd = isFiexd;
            IsNetffice = isNetffice;
            Index = index;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string FilePath { get; private set; }
        /// <summary>
        /// Derived from FilePath on each read, e.g. "reports\a.pdf" gives "a.pdf".
        /// </summary>
        public string FileName { get { return Path.GetFileName(FilePath); } }
        public bool IsNetffice { get; private set; }
        public int Index { get; private set; }

        public bool IsFiexd
        {
            get { return isFiexd; }
            // The event is raised even when the value does not change.
            set { isFiexd = value; OnPropertyChanged("IsFiexd"); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; OnPropertyChanged("IsChecked"); }
        }

        public Talretec.Controls.Image FilePreviewImage
        {
            get { return filePreviewImage; }
            set { filePreviewImage = value; OnPropertyChanged("FilePreviewImage"); }
        }

        /// <summary>
        /// These three setters raise no change event, so a listener is not told about later
        /// changes.
        /// </summary>
        public Talretec.Controls.Image PdfIconImage { get; set; }
        public int FilePreviewBorderWidth { get; set; }
        public int FilePreviewBorderHeight { get; set; }

        private void OnPropertyChanged(string name)
        {
            // Does nothing when there are no subscribers.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        private bool isFiexd;
        private bool isChecked;
        private Talretec.Controls.Image filePreviewImage;
    }
}
