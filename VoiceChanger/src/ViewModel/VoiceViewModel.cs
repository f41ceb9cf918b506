using GalaSoft.MvvmLight;
using System;
using System.IO;

namespace VoiceChanger.ViewModel
{
    public class VoiceViewModel : ViewModelBase
    {
        /// <summary>
        /// 录音保存目录: VoiceChanger in the user's documents, created when missing.
        /// </summary>
        public string SaveFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "VoiceChanger");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
