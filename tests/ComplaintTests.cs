/*
 * These tests cover the phone numbers ComplaintViewModel accepts, and its submit step. The submit
 * test starts an HttpListener on a free loopback port and points the FeedbackUrl app setting at
 * it. It then answers the posted JSON with code 200 and checks the path, the product, content, uid
 * and phone fields, and the closing. Finally it removes FeedbackUrl again.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Torlavex.AppBase;
using VoiceChanger.ViewModel;
using Xunit;

namespace VoiceChanger.Tests
{
    public class ComplaintTests
    {
        /// <summary>
        /// Accepted numbers have eleven digits, a first digit 1 and a second digit from 3 to 9. A
        /// second digit of 2, a first digit of 2, ten or twelve digits, a letter, or null are
        /// rejected.
        /// </summary>
        [Theory]
        [InlineData("13812345678", true)]
        [InlineData("19912345678", true)]
        [InlineData("12812345678", false)]
        [InlineData("23812345678", false)]
        [InlineData("1381234567", false)]
        [InlineData("138123456789", false)]
        [InlineData("1381234567a", false)]
        [InlineData(null, false)]
        public void PhoneNumberIsElevenDigitsStartingWithOneAndThreeToNine(string phone, bool valid)
        {
            Assert.Equal(valid, new ComplaintViewModel().IsPhoneNumber(phone));
        }

        [Fact]
        public async Task SubmitPostsTheComplaintToFeedbackUrlAndCloses()
        {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                AppSettings.Set("FeedbackUrl", $"http://127.0.0.1:{port}/api/saveComplaints");
                var closed = false;
                var viewModel = new ComplaintViewModel
                {
                    SubmitContent = "声音太小",
                    ContactInformation = "13812345678",
                    CloseAction = () => closed = true,
                };

                // The request is only taken after Execute returns, so Execute must not block
                // waiting for the reply.
                viewModel.SubmitCommand.Execute(null);

                var received = listener.GetContextAsync();
                // WhenAny returns received only if the request arrives within ten seconds;
                // otherwise Assert.Same fails instead of the test hanging.
                Assert.Same(received, await Task.WhenAny(received, Task.Delay(TimeSpan.FromSeconds(10))));
                var context = received.Result;
                JObject complaint;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    complaint = JObject.Parse(reader.ReadToEnd());
                }
                // The reply matches what the complaint server sends for an accepted complaint.
                var reply = Encoding.UTF8.GetBytes("{\"code\":\"200\"}");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();

                Assert.Equal("/api/saveComplaints", context.Request.Url.AbsolutePath);
                Assert.Equal("VoiceChanger", (string)complaint["product"]);
                Assert.Equal("声音太小", (string)complaint["content"]);
                Assert.Equal(AppManager.Current.Account.User.Id, (string)complaint["uid"]);
                Assert.Equal("13812345678", (string)complaint["phone"]);
                Assert.True(closed);
            }
            finally
            {
                // Passing null only removes the key, so later tests don't read a URL whose
                // listener has stopped.
                AppSettings.Set("FeedbackUrl", null);
                listener.Stop();
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free loopback port, which is read and then
        /// released for the HttpListener.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
