/*
 * A recording is either idle, running or paused.
 */
namespace VoiceChanger.ViewModel
{
    /// <summary>
    /// 录制状态
    /// </summary>
    public enum RecorderState
    {
        NotRecording,
        Recording,
        Paused
    }
}
