/*
 * Records audio from a chosen WaveIn input into a timestamped WAV file in the Voice save folder,
 * and exposes the device list, button flags, elapsed time and a voice-activity flag for WPF
 * binding. Device discovery runs off the UI thread at construction and publishes its result
 * through the dispatcher. Starting a recording creates a WaveInEvent, opens a WaveFileWriter,
 * starts capture and launches a polling loop that updates RecordTime every half second and stops
 * at 59 seconds. The recorderState field is shared by the commands and the capture callback, which
 * writes only while Recording, so pausing drops incoming buffers. Stop cancels the loop and stops
 * capture, and the RecordingStopped handler then disposes the writer and device; the restart and
 * cancel commands rely on this by hooking that event before calling Stop.
 */
using Common.Core;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace VoiceChanger.ViewModel
{
    public class VoiceRecordViewModel : ViewModelBase
    {
        /// <summary>
        /// Enumeration runs on the thread pool so the constructor returns at once; the device
        /// collection and selection stay null until the dispatcher block in DeviceChangeAction
        /// runs.
        /// </summary>
        public VoiceRecordViewModel()
        {
            Task.Run(() =>
            {
                DeviceChangeAction();
            });
        }

        /// <summary>
        /// Stays false until discovery finds at least one matching device.
        /// </summary>
        private bool audioIsEnable = false;
        public bool AudioIsEnable
        {
            get { return audioIsEnable; }
            set { Set(ref audioIsEnable, value); }
        }

        private ObservableCollection<AudioDeviceViewModel> audioDeviceViewModels;
        public ObservableCollection<AudioDeviceViewModel> AudioDeviceViewModels
        {
            get { return audioDeviceViewModels; }
            set { Set(ref audioDeviceViewModels, value); }
        }

        private AudioDeviceViewModel selectedAudioDevice;
        public AudioDeviceViewModel SelectedAudioDevice
        {
            get { return selectedAudioDevice; }
            set { Set(ref selectedAudioDevice, value); }
        }

        /// <summary>
        /// StartRecord and PauseRecord are kept opposite: Start sets them to false and true, and
        /// Pause sets them back; StartAction reads PauseRecord to decide whether the stopwatch
        /// runs.
        /// </summary>
        private bool startRecord = true;
        public bool StartRecord
        {
            get { return startRecord; }
            set { Set(ref startRecord, value); }
        }

        private bool pauseRecord = false;
        public bool PauseRecord
        {
            get { return pauseRecord; }
            set { Set(ref pauseRecord, value); }
        }

        private bool showVoice = false;
        public bool ShowVoice
        {
            get { return showVoice; }
            set { Set(ref showVoice, value); }
        }


        private TimeSpan recordTime = TimeSpan.Zero;
        public TimeSpan RecordTime
        {
            get { return recordTime; }
            set { Set(ref recordTime, value); }
        }

        /// <summary>
        /// Written by the commands and read by OnDataAvailable on the capture callback; only
        /// Recording lets buffers reach the file.
        /// </summary>
        private RecorderState recorderState = RecorderState.NotRecording;

        /// <summary>
        /// Invoked by StartAction on the UI thread, right after Stop, when the elapsed time reaches
        /// 59 seconds.
        /// </summary>
        public Action RecordStop;

        /// <summary>
        /// Pairs each WASAPI capture endpoint with WaveIn device numbers by checking that the
        /// endpoint's friendly name starts with the WaveIn product name, because recording goes
        /// through WaveInEvent, which opens a number. One endpoint can match several numbers and
        /// several endpoints can share one; each pair becomes its own entry. Endpoints in every
        /// state are enumerated, and an exception abandons only that endpoint's remaining matches.
        /// </summary>
        public void DeviceChangeAction()
        {
            List<AudioDeviceViewModel> AudioDevices = new List<AudioDeviceViewModel>();
            MMDeviceEnumerator captureDevicesEnum = new MMDeviceEnumerator();
            foreach (var device in captureDevicesEnum.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.All))
            {
                try
                {
                    for (int i = 0; i < WaveInEvent.DeviceCount; i++)
                    {
                        var deviceCapabilities = WaveInEvent.GetCapabilities(i);
                        if (device.FriendlyName.StartsWith(deviceCapabilities.ProductName))
                        {
                            var audioDeviceViewModel = new AudioDeviceViewModel();
                            audioDeviceViewModel.ThisDevice = device;
                            audioDeviceViewModel.Description = device.FriendlyName;
                            // The WaveIn device number, which CreateWaveInDevice opens.
                            audioDeviceViewModel.Index = i;
                            AudioDevices.Add(audioDeviceViewModel);
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            // With no matches, a placeholder with a localized description is selected and
            // AudioIsEnable goes false; otherwise the first match is selected. The bound
            // collection is replaced, not modified.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (AudioDevices.Count == 0)
                {
                    var audioDeviceViewModel = new AudioDeviceViewModel();
                    audioDeviceViewModel.Description = LanguageHelper.GetValue("NullCaptureDevice");
                    AudioIsEnable = false;
                    SelectedAudioDevice = audioDeviceViewModel;
                    AudioDevices.Add(audioDeviceViewModel);
                }
                else
                {
                    AudioIsEnable = true;
                    SelectedAudioDevice = AudioDevices[0];
                }
                AudioDeviceViewModels = new ObservableCollection<AudioDeviceViewModel>(AudioDevices);
            });

        }


        /// <summary>
        /// Each get builds a new RelayCommand. From Paused it only resumes the stopwatch and state,
        /// keeping the same file and device; from any other state it starts a new file. The button
        /// flags flip before the device is created.
        /// </summary>
        public RelayCommand StartRecordCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    StartRecord = false;
                    PauseRecord = true;
                    if (recorderState == RecorderState.Paused)
                    {
                        stopwatch.Start();
                        recorderState = RecorderState.Recording;
                    }
                    else
                    {
                        CreateWaveInDevice();
                        // CreateWaveInDevice leaves captureDevice null when it fails.
                        if (captureDevice == null)
                        {
                            return;
                        }
                        try
                        {
                            // The name is kept in captureDeviceFileName so CancelCommand can
                            // delete the same file, and the writer takes the device's format so
                            // buffers from OnDataAvailable are written unchanged.
                            captureDeviceFileName = GetFileName();
                            captureWriter = new WaveFileWriter(Path.Combine(App.Locator.Voice.SaveFolder, captureDeviceFileName), captureDevice.WaveFormat);
                            StartRecording();
                            // Buffers arriving before this line are dropped by OnDataAvailable; if
                            // StartRecording threw, the state is never set.
                            recorderState = RecorderState.Recording;
                            // The timer loop blocks with Thread.Sleep, so it runs on the thread
                            // pool.
                            Task.Run(() =>
                            {
                                StartAction();
                            });
                        }
                        catch (Exception ex)
                        {
                            Stop();
                            captureWriter = null;
                            MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                        }
                    }
                }, false);
            }
        }
        /// <summary>
        /// Wraps the device start so a failure releases the writer and resets state before
        /// rethrowing to StartRecordCommand.
        /// </summary>
        private void StartRecording()
        {
            try
            {
                captureDevice?.StartRecording();
            }
            catch (Exception ex)
            {
                // The caller's catch reports the failure, and no recording or timing starts.
                captureWriter?.Dispose();
                captureWriter = null;
                Stop();
                throw;
            }
        }
        /// <summary>
        /// Only the state, the capture and the timer loop's token are touched here; once capture
        /// stops, RecordingStopped fires and OnRecordingStopped releases the writer and device.
        /// </summary>
        private void Stop()
        {
            // Whatever was recording or paused, the next start is a fresh one.
            recorderState = RecorderState.NotRecording;
            try
            {
                captureDevice?.StopRecording();
                cancellationTokenSource?.Cancel();
            }
            catch (Exception ex)
            {
                captureWriter = null;
            }
        }
        /// <summary>
        /// The device keeps capturing and the file stays open; OnDataAvailable discards buffers
        /// while Paused, and StartAction stops the stopwatch on its next tick because PauseRecord
        /// is now false.
        /// </summary>
        private void Pause()
        {
            StartRecord = true;
            PauseRecord = false;
            recorderState = RecorderState.Paused;
        }
        WaveFileWriter captureWriter = null;
        WaveFileWriter speakerWriter = null;
        /// <summary>
        /// File name only, combined with the Voice save folder wherever a path is needed.
        /// </summary>
        public string captureDeviceFileName;
        IWaveIn captureDevice;
        /// <summary>
        /// Replaced by each StartAction; Stop cancels the most recent one.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        Stopwatch stopwatch;
        /// <summary>
        /// 生成wav文件名
        /// </summary>
        private string GetFileName()
        {
            // Hyphens replace colons, which Windows file names do not allow; two starts within the
            // same second produce the same name.
            return DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".wav";
        }
        /// <summary>
        /// 创建录制设备
        /// </summary>
        private void CreateWaveInDevice()
        {
            // A WasapiLoopbackCapture is created only to read its WaveFormat and is then disposed;
            // the WaveInEvent opens the selected entry's number with that format. Any exception
            // leaves captureDevice null. Handlers attached here run before those added later by
            // ReStartRecordCommand or CancelCommand.
            try
            {
                var loopbackCapture = new WasapiLoopbackCapture();
                captureDevice = new WaveInEvent
                {
                    DeviceNumber = SelectedAudioDevice.Index,
                    WaveFormat = loopbackCapture.WaveFormat
                };
                loopbackCapture.Dispose();
                captureDevice.DataAvailable += OnDataAvailable;
                captureDevice.RecordingStopped += OnRecordingStopped;
            }
            catch
            {
                captureDevice = null;
            }
        }
        /// <summary>
        /// 停止事件
        /// </summary>
        private void OnRecordingStopped(object sender, StoppedEventArgs e)
        {
            // Disposing the writer finalizes the WAV file and closes it; nulling both fields makes
            // the next start create a new device and file.
            captureWriter?.Dispose();
            captureWriter = null;
            captureDevice?.Dispose();
            captureDevice = null;

        }
        /// <summary>
        /// 数据已经录制
        /// </summary>
        private void OnDataAvailable(object sender, WaveInEventArgs e)
        {
            // Buffers are discarded unless Recording, and any exception, including one from a null
            // writer, is swallowed.
            try
            {
                if (recorderState == RecorderState.Recording)
                {
                    captureWriter.Write(e.Buffer, 0, e.BytesRecorded);

                    var data = e.Buffer;
                    long result = 0;
                    for (int i = 0; i < e.BytesRecorded; i++)
                    {
                        result += data[i] * data[i];
                    }
                    // The recorded bytes are squared, summed and divided by their count.
                    var num = (double)result / e.BytesRecorded;
                    // Each byte is taken as an unsigned value from 0 to 255, so num ranges up to
                    // 65025 and the level tops out near 48.1; a buffer of bytes all 128 gives num
                    // 16384 and about 42.1, under the threshold.
                    double decibel = 10.0 * Math.Log10(num);

                    // With zero bytes recorded num is NaN, and with all-zero bytes the log is
                    // negative infinity; both comparisons fail, so ShowVoice becomes false.
                    if (decibel > 43)
                    {
                        ShowVoice = true;
                    }
                    else
                    {
                        ShowVoice = false;
                    }

                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Serves one recording: the loop wakes every 500 ms and ends when Stop cancels its token,
        /// or after 60 s of stopwatch time as a backstop.
        /// </summary>
        private void StartAction()
        {
            try
            {
                // Locals, so the loop of an earlier recording keeps to its own stopwatch and token.
                var stopwatch = this.stopwatch = new Stopwatch();
                stopwatch.Start();
                var cancellationTokenSource = this.cancellationTokenSource = new CancellationTokenSource();
                while (!cancellationTokenSource.IsCancellationRequested && !(stopwatch.ElapsedMilliseconds >= 60 * 1000))
                {
                    // PauseRecord is true between start and pause, so time is published then;
                    // while paused the stopwatch is stopped and the loop keeps waiting until
                    // StartRecordCommand restarts it.
                    if (PauseRecord)
                    {
                        // RecordTime is bound, so it is set on the UI thread. The truncated
                        // seconds read 59 on a tick during the 59th second, for example at 59.3 s,
                        // which triggers the automatic stop and RecordStop.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            RecordTime = stopwatch.Elapsed;
                            var totalSeconds = (int)RecordTime.TotalSeconds;
                            if (totalSeconds == 59)
                            {
                                Stop();
                                RecordStop.Invoke();
                            }
                        });
                    }
                    else
                    {
                        stopwatch.Stop();
                    }

                    Thread.Sleep(500);
                }
                stopwatch.Stop();
            }
            catch (Exception e)
            {
                // An exception here, including one rethrown by Dispatcher.Invoke, releases the
                // writers directly instead of waiting for RecordingStopped.
                captureWriter?.Dispose();
                captureWriter = null;
                speakerWriter?.Dispose();
                speakerWriter = null;
            }
        }
        public RelayCommand PauseRecordCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Pause();

                }, false);
            }
        }

        /// <summary>
        /// The current file is kept and closed and a new timestamped file starts. This handler is
        /// added after OnRecordingStopped, so device and writer are already null and Stop has set
        /// NotRecording when StartRecordCommand runs, which takes the new-recording path. With no
        /// device it only resets the state.
        /// </summary>
        public RelayCommand ReStartRecordCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // A fresh recording starts once RecordingStopped has released the old writer
                    // and device.
                    if (captureDevice != null)
                    {
                        captureDevice.RecordingStopped += (sender, e) => StartRecordCommand.Execute(null);
                    }
                    Stop();
                }, false);
            }
        }
        /// <summary>
        /// The path is built now, while captureDeviceFileName still names this recording, and the
        /// delete runs on the thread pool after OnRecordingStopped has closed the file. When
        /// RecordTime is zero or no device exists, it only stops and any file stays.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (RecordTime != TimeSpan.Zero && captureDevice != null)
                    {
                        // RecordingStopped disposes the writer, which releases the file so it can
                        // be deleted.
                        string fileName = Path.Combine(App.Locator.Voice.SaveFolder, captureDeviceFileName);
                        captureDevice.RecordingStopped += (sender, e) => Task.Run(() => File.Delete(fileName));
                    }
                    Stop();
                }, false);
            }
        }
        /// <summary>
        /// Keeps the file: Stop lets OnRecordingStopped finalize it, and RecordTime is left as it
        /// is.
        /// </summary>
        public RelayCommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Stop();
                }, false);
            }
        }
    }
}
