using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Through the app that ./test starts on 127.0.0.1:$PORT.
    /// </summary>
    public class HostTests
    {
        static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080");

        [Fact]
        public void WebForm1StartsThreeDateInputs()
        {
            using (WebClient web = new WebClient())
            {
                string html = web.DownloadString(Root + "/WebForm1.aspx");
                Assert.Contains("<input id=\"C1InputDate1\" />", html);
                Assert.Contains("<input id=\"C1InputDate2\" />", html);
                Assert.Contains("<input id=\"C1InputDate3\" />", html);
                Assert.Contains("$('#C1InputDate1').c1inputdate();", html);
                Assert.Contains("$('#C1InputDate2').mycustomwijmo();", html);
                Assert.Contains("$('#C1InputDate3').datepicker();", html);
                Assert.Contains("<script>$.fn.mycustomwijmo = $.fn.c1inputdate</script>", html);
                Assert.Contains("<script>$.fn.datepicker = $.fn.c1inputdate</script>", html);
                MatchCollection scripts = Regex.Matches(html, "<script src=\"([^\"]+)\"");
                Assert.Equal(2, scripts.Count);
                foreach (Match script in scripts)
                    Assert.NotEmpty(web.DownloadString(Root + WebUtility.HtmlDecode(script.Groups[1].Value)));
            }
        }
    }
}
