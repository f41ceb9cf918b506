/*
 * Modal recording window backed by VoiceRecordViewModel. Either the view model's stop event or the
 * confirm button hands the captured file name back and closes with a DialogResult that is true
 * only if some time was recorded. Cancel closes with no result, so ShowDialog returns false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VoiceChanger.ViewModel;

namespace VoiceChanger.View
{
    /// <summary>
    /// VoiceRecord.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceRecord : Window
    {
        public string FileName { get; set; }
        private VoiceRecordViewModel context;

        public VoiceRecord()
        {
            InitializeComponent();
            context = new VoiceRecordViewModel();
            this.DataContext = context;

            context.RecordStop += recordStop;
        }

        private void recordStop()
        {
            this.FileName = context.captureDeviceFileName;
            // new TimeSpan() is zero, so a recording that never advanced reports false and callers
            // should ignore FileName.
            this.DialogResult = context.RecordTime != new TimeSpan();
            this.Close();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            this.FileName = context.captureDeviceFileName;
            this.DialogResult = context.RecordTime != new TimeSpan();
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
