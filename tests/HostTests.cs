/*
 * Requests pages from the running app over HTTP and checks the markup and postback results. One
 * test checks the date inputs, their startup scripts and the script resources they load. The other
 * posts a page's view state back with chosen picker values.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Through the app that ./test starts on 127.0.0.1:$PORT.
    /// </summary>
    public class HostTests
    {
        /// <summary>
        /// Reads the port from the PORT variable, or uses 8080 when it is unset.
        /// </summary>
        static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080");

        [Fact]
        public void WebForm1StartsThreeDateInputs()
        {
            using (WebClient web = new WebClient())
            {
                string html = web.DownloadString(Root + "/WebForm1.aspx");
                Assert.Contains("<input id=\"C1InputDate1\" />", html);
                Assert.Contains("<input id=\"C1InputDate2\" />", html);
                Assert.Contains("<input id=\"C1InputDate3\" value=\"\" />", html);
                // Each startup call uses its control's type name in lower case. So the second and
                // third inputs are built from types whose names lower-case to mycustomwijmo and
                // datepicker.
                Assert.Contains("$('#C1InputDate1').c1inputdate();", html);
                Assert.Contains("$('#C1InputDate2').mycustomwijmo();", html);
                Assert.Contains("$('#C1InputDate3').datepicker();", html);
                Assert.Contains("<script>$.fn.mycustomwijmo = $.fn.c1inputdate</script>", html);
                Assert.Contains("<script>$.fn.datepicker = $.fn.c1inputdate</script>", html);
                // Exactly two script tags are expected, because each resource is registered once
                // for all three controls. The src is HTML-decoded because its query string is
                // written with &amp;.
                MatchCollection scripts = Regex.Matches(html, "<script src=\"([^\"]+)\"");
                Assert.Equal(2, scripts.Count);
                foreach (Match script in scripts)
                    Assert.NotEmpty(web.DownloadString(Root + WebUtility.HtmlDecode(script.Groups[1].Value)));
            }
        }

        [Fact]
        public void OldDatePickerPostsBackNormalisedDates()
        {
            using (WebClient web = new WebClient())
            {
                string url = Root + "/OldDatePickerExample.aspx";
                string html = web.DownloadString(url);
                Assert.Contains("document.all['OKButton'].click();", html);
                // The posted __VIEWSTATE makes the request a postback, so the pickers read their
                // hidden ViewState fields.
                string viewState = Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
                Func<string, string, string> post = (day, month) => Encoding.UTF8.GetString(web.UploadValues(url,
                    new NameValueCollection { { "__VIEWSTATE", viewState }, { "DayPicker_ViewState", day }, { "MonthPicker_ViewState", month } }));

                html = post("20240305", "20240315");
                Assert.Contains("name=\"DayPicker_ViewState\" type=\"hidden\" value=\"20240305\"", html);
                Assert.Contains("name=\"MonthPicker_ViewState\" type=\"hidden\" value=\"202403\"", html);
                // February 30 is not a real date, so the day picker falls back to today. An empty
                // month stays empty.
                html = post("20230230", "");
                Assert.Contains("name=\"DayPicker_ViewState\" type=\"hidden\" value=\"" + DateTime.Now.ToString("yyyyMMdd") + "\"", html);
                Assert.Contains("name=\"MonthPicker_ViewState\" type=\"hidden\" value=\"\"", html);
            }
        }
    }
}
