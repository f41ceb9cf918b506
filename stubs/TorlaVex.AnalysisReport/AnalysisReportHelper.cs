// Stand-in for the usage-report service, not its code: writes each event and its source to the
// trace log and sends nothing.
using System.Diagnostics;

namespace TorlaVex.AnalysisReport
{
    public static class AnalysisReportHelper
    {
        public static void Report_ClickLogin()
        {
            Trace.WriteLine("Report: ClickLogin");
        }

        public static void Report_OpenVipPage(string source)
        {
            Trace.WriteLine("Report: OpenVipPage, source " + source);
        }
    }
}
