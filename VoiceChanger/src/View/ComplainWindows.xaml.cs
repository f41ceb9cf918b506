/*
 * The complaint window hands its own Close to the view model as CloseAction, so the view model can
 * close it.
 */
using System.Windows;
using VoiceChanger.ViewModel;

namespace VoiceChanger.View
{
    /// <summary>
    /// 投诉/建议
    /// </summary>
    public partial class ComplainWindows : Window
    {
        public ComplainWindows()
        {
            InitializeComponent();
            ComplaintViewModel context = new ComplaintViewModel();
            context.CloseAction = Close;
            this.DataContext = context;
        }
    }
}
