/*
 * Checks that a DatePicker keeps its Text across a view-state round trip and renders it into its
 * input. PostedPicker opens up the protected save and load calls, so one picker's saved state can
 * be loaded into a second picker with the same ID, as a postback would.
 */
using System.IO;
using System.Web.UI;
using ScriptDatePicker;
using Xunit;

namespace Tests
{
    public class DatePickerTests
    {
        /// <summary>
        /// Saves and loads view state as the page does between a request and its postback.
        /// </summary>
        class PostedPicker : DatePicker
        {
            public object Save() { return SaveViewState(); }
            public void Restore(object state) { TrackViewState(); LoadViewState(state); }
        }

        [Fact]
        public void TextIsRenderedAndKeptOverPostback()
        {
            PostedPicker first = new PostedPicker { ID = "Date" };
            // Tracking must start before Text is set, so that the value counts as changed and goes
            // into what Save returns.
            first.Restore(null);
            first.Text = "2024-03-05";
            PostedPicker posted = new PostedPicker { ID = "Date" };
            posted.Restore(first.Save());
            StringWriter html = new StringWriter();
            posted.RenderControl(new HtmlTextWriter(html));
            Assert.Equal("2024-03-05", posted.Text);
            Assert.Equal("<input id=\"Date\" value=\"2024-03-05\" />", html.ToString());
        }
    }
}
