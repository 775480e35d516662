/*
 * Runs OldDatePicker without a server and checks how Text and Value are normalised to the SetYMD
 * precision, how missing dates fall back, and what Render writes. OnPage fakes an HttpContext with
 * a session holding a GObj in Session["G"], so the picker can take its default from the user's
 * time. DesignSite switches the control into design mode to check the designer markup. Tests that
 * set HttpContext.Current must clear it again afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using ScriptDatePicker;
using XERP;
using Xunit;

namespace Tests
{
    public class OldDatePickerTests
    {
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// Puts the picker on a page whose session holds the given user object in Session["G"];
        /// the caller clears HttpContext.Current again.
        /// </summary>
        static OldDatePicker OnPage(OldDatePicker picker, GObj g)
        {
            // Drops any context left over from an earlier call before the new page is created.
            HttpContext.Current = null;
            Page page = new Page();
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            SessionStateItemCollection items = new SessionStateItemCollection();
            items["G"] = g;
            // Attaches an in-process session that is new and not read-only, so Session["G"]
            // returns the given user object.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", items,
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            page.Controls.Add(picker);
            return picker;
        }

        static string Render(OldDatePicker picker)
        {
            StringWriter writer = new StringWriter();
            picker.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }

        /// <summary>
        /// Assigning this as Site makes the control's DesignMode true, because Control.DesignMode
        /// reads Site.DesignMode. It offers no services.
        /// </summary>
        class DesignSite : ISite
        {
            public IComponent Component { get { return null; } }
            public IContainer Container { get { return null; } }
            public bool DesignMode { get { return true; } }
            public string Name { get; set; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void TextAndValueNormaliseByPrecision()
        {
            OldDatePicker picker = new OldDatePicker { Text = "20240305" };
            Assert.Equal("20240305", picker.Text);
            Assert.Equal("2024/03/05", picker.Value);

            // At Month precision "20240305" is cut to "202403", and Value becomes "2024/03".
            picker = new OldDatePicker { SetYMD = OldDatePicker.YMD.Month, Text = "20240305" };
            Assert.Equal("202403", picker.Text);
            Assert.Equal("2024/03", picker.Value);

            // A separated Value is turned back into the 14 compact digits at DayHHmmss precision.
            picker = new OldDatePicker { SetYMD = OldDatePicker.YMD.DayHHmmss, Value = "2024/03/05 14:25:30" };
            Assert.Equal("20240305142530", picker.Text);
            Assert.Equal("2024/03/05 14:25:30", picker.Value);
        }

        [Fact]
        public void MissingOrImpossibleDatesFallBackToTheDefault()
        {
            // An impossible date and a missing date both become today. With DefaultDate off, they
            // stay empty.
            Assert.Equal(Today, new OldDatePicker { Text = "20230230" }.Text);
            Assert.Equal(Today, new OldDatePicker().Text);
            Assert.Equal("", new OldDatePicker { DefaultDate = false }.Text);
            Assert.Equal("", new OldDatePicker { SetYMD = OldDatePicker.YMD.Month, DefaultDate = false }.Value);

            // With a signed-in user, the default comes from CurTime: "20200102030405" gives
            // "2020/01/02". The next line shows that without a UserID the picker uses the
            // machine's date instead.
            GObj user = new GObj { UserID = "kim", CurTime = "20200102030405" };
            Assert.Equal("2020/01/02", OnPage(new OldDatePicker(), user).Value);
            Assert.Equal(Today, OnPage(new OldDatePicker(), new GObj { CurTime = "20200102030405" }).Text);
            // Clears the context so later tests do not see this session.
            HttpContext.Current = null;
        }

        [Fact]
        public void RenderWritesTheNormalisedDateModeAndMinimumWidth()
        {
            // The hidden field is named ID plus "_ViewState" and holds the normalised text. The
            // script sets the same value on the element, and the width argument is 75px when Width
            // is unset.
            string html = Render(new OldDatePicker { ID = "P", SetYMD = OldDatePicker.YMD.Month, Text = "20240305" });
            Assert.Contains("<input id=\"P_ViewState\" name=\"P_ViewState\" type=\"hidden\" value=\"202403\">", html);
            Assert.Contains("document.all['P'].DateTime = '202403';", html);
            Assert.Contains("CreateDatePicker(\"P_Div\", \"P\", \"75px\", \"true\", \"0\", \"1\", \"false\", \"true\"", html);

            // An explicit Width of 200px is passed through. With DefaultDate off and no Text, the
            // hidden value is empty.
            html = Render(new OldDatePicker { ID = "P", SetYMD = OldDatePicker.YMD.Year, DefaultDate = false, Width = Unit.Pixel(200) });
            Assert.Contains("CreateDatePicker(\"P_Div\", \"P\", \"200px\", \"true\", \"0\", \"0\", \"true\", \"true\"", html);
            Assert.Contains("type=\"hidden\" value=\"\">", html);
        }

        [Fact]
        public void OkButtonScriptNeedsEnabledServerEventAndButton()
        {
            // The click script appears only when the picker is enabled, UseOKServerEvent is on and
            // EventButtonID is set.
            const string click = "document.all['OK'].click();";
            Assert.Contains(click, Render(new OldDatePicker { ID = "P", UseOKServerEvent = true, EventButtonID = "OK" }));
            Assert.DoesNotContain(click, Render(new OldDatePicker { ID = "P", Enabled = false, UseOKServerEvent = true, EventButtonID = "OK" }));
            Assert.DoesNotContain(click, Render(new OldDatePicker { ID = "P", EventButtonID = "OK" }));
            Assert.DoesNotContain("click()", Render(new OldDatePicker { ID = "P", UseOKServerEvent = true }));
        }

        [Fact]
        public void DesignerShowsOnlyTheFormattedDate()
        {
            // In design mode the output is a single fixed-size select whose only option is the
            // formatted date.
            Assert.Equal("\r\n<select style=\"height: 20px; width:90px; \">\r\n\t<option>2024/03/05</option>\r\n</select>\r\n",
                Render(new OldDatePicker { ID = "P", Text = "20240305", Site = new DesignSite() }));
            // At Month precision the designer shows the current month even with DefaultDate off.
            Assert.Contains("<option>" + DateTime.Now.ToString("yyyy/MM") + "</option>",
                Render(new OldDatePicker { ID = "P", SetYMD = OldDatePicker.YMD.Month, DefaultDate = false, Site = new DesignSite() }));
        }
    }
}
