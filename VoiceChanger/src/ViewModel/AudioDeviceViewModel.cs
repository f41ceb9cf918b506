/*
 * Pairs an NAudio MMDevice with an index and display text for MVVM data binding.
 */
using NAudio.CoreAudioApi;
using GalaSoft.MvvmLight;

namespace VoiceChanger.ViewModel
{
    public class AudioDeviceViewModel : ViewModelBase
    {

        private string description;
        public int Index { get; set; }
        /// <summary>
        /// Raises a change notification on every set, even for an unchanged value, while Index and
        /// ThisDevice never notify.
        /// </summary>
        public string Description { get => description; set { description = value; RaisePropertyChanged(() => Description); } }
        public MMDevice ThisDevice { get; set; }
    }
}
