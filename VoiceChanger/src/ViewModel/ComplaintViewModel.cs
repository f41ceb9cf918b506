/*
 * View model for the complaint dialog. Its two text fields raise change notifications for binding,
 * and three commands handle submit, close and customer service. Submit checks the input, starts
 * the JSON post on a pool thread, and closes the dialog at once through the host-supplied
 * CloseAction; the reply is later judged by a text match. Result from IDialogResultable is never
 * assigned here.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Controls;
using HandyControl.Tools.Extension;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace VoiceChanger.ViewModel
{
    internal class ComplaintViewModel : ViewModelBase,IDialogResultable<bool>
    {
        public bool Result { get; set; }

        /// <summary>
        /// Set by whoever hosts the dialog. Both Close and a passing Submit call it, and if it is
        /// unset, closing does nothing.
        /// </summary>
        public Action CloseAction { get; set; }

        private string _submitContent;

        public string SubmitContent
        {
            get { return _submitContent; }
            set 
            {
                _submitContent = value;
                this.RaisePropertyChanged("SubmitContent");
            }
        }

        private string _contactInformation;

        public string ContactInformation
        {
            get { return _contactInformation; }
            set 
            {
                _contactInformation = value;
                this.RaisePropertyChanged("ContactInformation");
            }
        }

        public RelayCommand SubmitCommand { get; set; }
        public RelayCommand CloseCommand { get; set; }
        public RelayCommand CustomerServiceCommand { get; set; }

        /// <summary>
        /// A plain auto-property with no notifying setter, so bindings see a change only through
        /// the manual raise in CustomerService. The shown code never sets it back to false.
        /// </summary>
        public bool IsShowWxServer { get; set; } = false;

        public ComplaintViewModel()
        {
            SubmitCommand = new RelayCommand(Submit);
            CloseCommand = new RelayCommand(Close);
            CustomerServiceCommand = new RelayCommand(CustomerService);
        }

        /// <summary>
        /// The pattern is 11 digits starting with 1, where the second digit is 3 to 9.
        /// "13812345678" matches, "12812345678" fails on the second digit, and null returns false
        /// without reaching Regex.
        /// </summary>
        public bool IsPhoneNumber(string str_phone)
        {
            //验证手机号
            return str_phone != null && Regex.IsMatch(str_phone, @"^1[3456789]\d{9}$");
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void Submit()
        {
            // This rejects only when both fields are blank. The phone check below then still
            // requires a valid number, so content "x" with an empty contact gets past here but
            // stops at the next check.
            if (string.IsNullOrWhiteSpace(SubmitContent) && string.IsNullOrWhiteSpace(ContactInformation))
            {
                MessageBox.Error("请输入联系方式或投诉/建议内容");
                return;
            }

            if (!IsPhoneNumber(ContactInformation))
            {
                MessageBox.Error("请输入正确的联系方式");
                return;
            }

            // The post runs on a pool thread. Close runs right away, before any reply arrives. A
            // failed post or reply shows an error message.
            Task.Run(async () => 
            {
                try
                {
                    // The property names of the anonymous object become the JSON keys. The uid is
                    // read from the current user inside the try block.
                    var data = new
                    {
                        product = "VoiceChanger",
                        packageName = "windows.torlavex.voicechanger",
                        platform = "windows",
                        content = SubmitContent,
                        uid = Torlavex.AppBase.AppManager.Current.Account.User.Id,
                        phone = ContactInformation
                    };

                    // The App.config setting FeedbackUrl, as the file holds it now, else the default.
                    string url = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["FeedbackUrl"]?.Value ?? "https://feedback.example/Statistics_branch/api/saveComplaints";
                    using (HttpClient http = new HttpClient())
                    using (StringContent content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
                    using (HttpResponseMessage res = await http.PostAsync(url, content))
                    {
                        string message = await res.Content.ReadAsStringAsync();
                        // Success means the raw reply text contains "code":"200" with the code as
                        // a quoted string. A reply with a numeric 200, or any other body, is
                        // treated as a failure.
                        if (message.Contains("\"code\":\"200\""))
                        {
                            HandyControl.Controls.MessageBox.Success("提交成功！");
                        }
                        else
                        {
                            HandyControl.Controls.MessageBox.Error("提交失败！");
                        }
                    }
                }
                catch (Exception)
                {
                    HandyControl.Controls.MessageBox.Error("提交失败！");
                }
            });

            Close();
        }

        private void  Close()
        {
            CloseAction?.Invoke();
        }

        /// <summary>
        /// 客服
        /// </summary>
        private void CustomerService()
        {
            // Sets the flag and then notifies by hand, since the auto-property cannot raise the
            // change itself.
            IsShowWxServer = true;
            this.RaisePropertyChanged("IsShowWxServer");
        }
    }
}
