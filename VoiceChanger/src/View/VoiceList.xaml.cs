/*
 * Voice list panel whose radio buttons are all cleared when a "CancelReturn" message arrives. When
 * the panel loads, it gathers its eighteen label text blocks and sets one shared font size for all
 * of them from the longest label. Its VIP button reports the click and then opens the VIP view.
 */
using Common.Core;
using FactoryControl;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using TorlaVex.AccountPay;
using TorlaVex.AnalysisReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VoiceChanger.Util;
using VoiceChanger.ViewModel;

namespace VoiceChanger.View
{
    /// <summary>
    /// VoiceList.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceList : UserControl
    {
        public VoiceList()
        {
            InitializeComponent();
            // Listens for object messages sent with the "CancelReturn" token. Each one searches
            // this control's visual tree and unchecks every CustomRadioButton found, so no voice
            // stays selected.
            Messenger.Default.Register<object>(this, "CancelReturn", (obj) =>//控件离开判断
            {
                List<CustomRadioButton> list = TreeHelper.GetChildObjects<CustomRadioButton>(this, typeof(CustomRadioButton));
                foreach (CustomRadioButton radio in list)
                {
                    radio.IsChecked = false;
                }
            });
            this.Loaded += VoiceList_Loaded;
        }
        /// <summary>
        /// Stays null until Loaded fills it, and AdjustFontSize indexes it directly, so the font
        /// pass must not run before load.
        /// </summary>
        List<TextBlock> textlength;
        private void VoiceList_Loaded(object sender, RoutedEventArgs e)
        {
            textlength = new List<TextBlock>();//存放文字块，判断文字长度
            textlength.Add(text1);
            textlength.Add(text2);
            textlength.Add(text3);
            textlength.Add(text4);
            textlength.Add(text5);
            textlength.Add(text6);
            textlength.Add(text7);
            textlength.Add(text8);
            textlength.Add(text9);
            textlength.Add(text10);
            textlength.Add(text11);
            textlength.Add(text12);
            textlength.Add(text13);
            textlength.Add(text14);
            textlength.Add(text15);
            textlength.Add(text16);
            textlength.Add(text17);
            textlength.Add(text18);
            // The sizes are set once, from the texts present at load; labels changed later are not
            // measured again.
            AdjustFontSize();
        }

        //字体动态调整
        private void AdjustFontSize()
        {
            // Compares every pair and keeps the larger length, which ends as the longest text
            // among the blocks. For lengths 3, 7 and 5 the pairs give 7, 7 and 5, so the result is
            // 7. With fewer than two blocks the inner loop never runs and the result stays 0.
            int longestLength = 0;
            for (int i = 0; i < textlength.Count; i++)
            {
                for (int j = i + 1; j < textlength.Count; j++)
                {
                    if (textlength[i].Text.Length > textlength[j].Text.Length)
                    {
                        longestLength = Math.Max(longestLength, textlength[i].Text.Length);
                    }
                    else
                    {
                        longestLength = Math.Max(longestLength, textlength[j].Text.Length);
                    }
                }
            }
            // Longest above 15 gives every block size 8, and 5 to 15 gives size 9. At 4 or less
            // nothing is set, so the XAML size stays. For example, a longest label of 10 puts all
            // eighteen blocks at 9.
            if (longestLength > 15)
            {
                for (int i = 0; i < textlength.Count; i++)
                {
                    textlength[i].FontSize = 8;
                }
            }
            if (15 >= longestLength && longestLength > 4)
            {
                for (int i = 0; i < textlength.Count; i++)
                {
                    textlength[i].FontSize = 9;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void OpenVipBtn_Click(object sender,RoutedEventArgs e)
        {
            // The report is tagged with the middle-prompt source, so it can be told apart from the
            // title bar's entry to the same VIP view.
            AnalysisReportHelper.Report_OpenVipPage("中间提示打开");
            PayHelper.Instance.ShowVipView("Default", "Main");
        }
    }
}
