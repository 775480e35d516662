/*
 * Renders a date or date-time picker that a client script function builds in the browser, keeping
 * its value as a compact digit string in yyyyMMddHHmmss form, cut to the chosen precision. SetDate
 * normalizes that string on each read and at render time, falling back to the current time or the
 * session's CurTime when the value is missing or out of range. AddSlash turns the normalized
 * string into display form. Render writes the value into a hidden "<ID>_ViewState" field, and a
 * client handler keeps that field in step with the picker, so OnInit can read the user's choice
 * back on postback. In the designer a static select preview is drawn instead of the script.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using XERP;

namespace ScriptDatePicker
{
	[ToolboxData("<{0}:OldDatePicker runat=server></{0}:OldDatePicker>")]
	[DefaultProperty("Text")]
	public class OldDatePicker : WebControl
	{
        #region AddSlash
        /// <summary>
        /// Formats a compact digit string for display at the current precision; Year is returned
        /// unchanged. For Month, "201403" gets "01" appended so it converts as a full date, then
        /// keeps the first 7 characters; an empty value stays empty.
        /// </summary>
        private string AddSlash(string strDate)
        {
            // SetYMD decides how much of the digit string is shown; the default branch is reached
            // only by values outside the five named members.
            switch (m_SetYMD)
            {
                case YMD.Year:
                    return strDate;
                case YMD.Month:
                    return strDate == "" ? strDate : CFL.DateConvert(strDate + "01", CFL.DCType.New_Format).Substring(0, 7);
                case YMD.Day:
                    return CFL.DateConvert(strDate, CFL.DCType.New_Format);
                case YMD.DayHHmm:
                    return CFL.DateConvert(strDate, CFL.DCType.D_HHMM);
                case YMD.DayHHmmss:
                    return CFL.DateConvert(strDate, CFL.DCType.D_HHMMSS);
                default:
                    return CFL.DateConvert(strDate, CFL.DCType.FULL);
            }
        }
        #endregion

        #region SetDate
        /// <summary>
        /// 기본값 적용
        /// </summary>
        private string SetDate(string strDate)
        {
            // These defaults fill the parts the current precision does not parse, so the day check
            // below still has a valid month: with Year precision, "2014" becomes 2014-10-01, then
            // "20141001000000", and is cut back to "2014".
            int nY = 1978, nM = 10, nD = 1, nH = 0, nm = 0, ns = 0;
            bool bIsValid = true;
            // A null value, which OnInit stores when the hidden field was not posted, goes
            // straight to the fallback date.
            if (strDate == null)
            {
                bIsValid = false;
            }
            if (bIsValid)
            {
                // An empty string stays empty only when DefaultDate is false; otherwise it fails
                // the length check below and becomes the fallback date.
                if (m_bDefaultDate == false && strDate == "")
                    return strDate;
                // Each precision needs at least its own digit count (4, 6, 8, 12 or 14). Longer
                // input is accepted and its extra characters are ignored; shorter input is treated
                // as invalid.
                if (m_SetYMD == YMD.Year && strDate.Length >= 4)
                    nY = CFL.Toi(strDate.Substring(0, 4));
                else if (m_SetYMD == YMD.Month && strDate.Length >= 6)
                {
                    nY = CFL.Toi(strDate.Substring(0, 4));
                    nM = CFL.Toi(strDate.Substring(4, 2));
                }
                else if (m_SetYMD == YMD.Day && strDate.Length >= 8)
                {
                    nY = CFL.Toi(strDate.Substring(0, 4));
                    nM = CFL.Toi(strDate.Substring(4, 2));
                    nD = CFL.Toi(strDate.Substring(6, 2));
                }
                else if (m_SetYMD == YMD.DayHHmm && strDate.Length >= 12)
                {
                    nY = CFL.Toi(strDate.Substring(0, 4));
                    nM = CFL.Toi(strDate.Substring(4, 2));
                    nD = CFL.Toi(strDate.Substring(6, 2));
                    nH = CFL.Toi(strDate.Substring(8, 2));
                    nm = CFL.Toi(strDate.Substring(10, 2));
                }
                else if (m_SetYMD == YMD.DayHHmmss && strDate.Length >= 14)
                {
                    nY = CFL.Toi(strDate.Substring(0, 4));
                    nM = CFL.Toi(strDate.Substring(4, 2));
                    nD = CFL.Toi(strDate.Substring(6, 2));
                    nH = CFL.Toi(strDate.Substring(8, 2));
                    nm = CFL.Toi(strDate.Substring(10, 2));
                    ns = CFL.Toi(strDate.Substring(12, 2));
                }
                else
                    bIsValid = false;
            }

            if (bIsValid)
            {
                // The year and month tests come first in this || chain, so DateTime.DaysInMonth is
                // only reached with a year of 1800 to 9999 and a month of 1 to 12, where it cannot
                // throw.
                if (nY < 1800 || nY > 9999 || nM < 1 || nM > 12 ||
                    nD < 1 || nD > DateTime.DaysInMonth(nY, nM))
                    bIsValid = false;
            }

            if (bIsValid)
            {
                // Rebuilds a full 14-digit string with zero padding; Day precision "20140315"
                // becomes "20140315000000".
                strDate = nY.ToString();
                strDate += nM < 10 ? "0" + nM.ToString() : nM.ToString();
                strDate += nD < 10 ? "0" + nD.ToString() : nD.ToString();
                strDate += nH < 10 ? "0" + nH.ToString() : nH.ToString();
                strDate += nm < 10 ? "0" + nm.ToString() : nm.ToString();
                strDate += ns < 10 ? "0" + ns.ToString() : ns.ToString();
            }
            else
            {
                // In the designer, or when there is no page, no session entry "G", or no non-empty
                // UserID on it, the fallback is the server's local current time; otherwise the
                // session object's CurTime is used.
                if ((Site != null && Site.DesignMode) ||
                    (Parent == null || Parent.Page == null ||
                    Parent.Page.Session["G"] == null ||
                    ((GObj)Parent.Page.Session["G"]).UserID == null ||
                    ((GObj)Parent.Page.Session["G"]).UserID == ""))
                {
                    strDate = DateTime.Now.Year.ToString();
                    strDate += DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
                    strDate += DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
                    strDate += DateTime.Now.Hour < 10 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
                    strDate += DateTime.Now.Minute < 10 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
                    strDate += DateTime.Now.Second < 10 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();
                }
                else
                {
                    // The Substring calls below need CurTime to be at least as long as the
                    // precision takes, 14 characters for DayHHmmss.
                    strDate = ((GObj)Parent.Page.Session["G"]).CurTime;
                }
            }

            // Cuts the 14-digit result back to the precision, so Month keeps "201403" of
            // "20140301000000".
            switch (m_SetYMD)
            {
                case YMD.Year:
                    return strDate.Substring(0, 4);
                case YMD.Month:
                    return strDate.Substring(0, 6);
                case YMD.Day:
                    return strDate.Substring(0, 8);
                case YMD.DayHHmm:
                    return strDate.Substring(0, 12);
                case YMD.DayHHmmss:
                    return strDate.Substring(0, 14);
                default:
                    return strDate;
            }
        }
        #endregion

        #region public Property
        /// <summary>
        /// ID of a client element that the rendered script clicks on the picker's OnChange event;
        /// this happens only when UseOKServerEvent is true and the control is enabled.
        /// </summary>
        [
        System.ComponentModel.Category("Event"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Bindable(true)
        ]
        public string EventButtonID
        {
            get
            {
                return m_strEventButtonID;
            }
            set
            {
                m_strEventButtonID = value;
            }
        }
        protected string m_strEventButtonID = "";

        /// <summary>
        /// Turns on the OnChange click of EventButtonID; it has no effect while EventButtonID is
        /// null or empty.
        /// </summary>
        [
        System.ComponentModel.Category("Event"),
        System.ComponentModel.DefaultValue(false),
        System.ComponentModel.Bindable(true)
        ]
        public bool UseOKServerEvent
        {
            get
            {
                 return m_bUseOKServerEvent;
            }
            set
            {
                m_bUseOKServerEvent = value;
            }
        }
        protected bool m_bUseOKServerEvent = false;

        /// <summary>
        /// Precision of the value: it sets how many digits SetDate keeps, how AddSlash formats
        /// them, the minimum rendered width and the code passed to CreateDatePicker.
        /// </summary>
        [
        System.ComponentModel.Category("Calendar"),
        System.ComponentModel.DefaultValue(YMD.Day),
        System.ComponentModel.Bindable(true)
        ]
        public YMD SetYMD
        {
            get
            {
                return m_SetYMD;
            }
            set
            {
                m_SetYMD = value;
            }
        }
        YMD m_SetYMD = YMD.Day;
        /// <summary>
        /// These numbers are not what Render sends to the script, which gets Year as 0 and Day as
        /// 2, so that code is chosen case by case rather than by casting.
        /// </summary>
        public enum YMD { Day=0, Month=1, Year=2, DayHHmm=3, DayHHmmss=4 };

        [
        System.ComponentModel.Category("Data"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Bindable(true)
        ]
        public string Text
        {
            get
            {
                // Reading Text normalizes the stored string through SetDate and writes the result
                // back, so a read can replace an empty or invalid value with a default date that
                // later reads and Render then see.
                m_strDate = SetDate(m_strDate);
                return m_strDate;
            }
            set
            {
                m_strDate = value;
            }
        }
        private string m_strDate = "";

        [
        System.ComponentModel.Category("Data"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Bindable(true)
        ]
        public string Value
        {
            get
            {
                // Uses the same write-back normalization as Text, then formats through AddSlash,
                // so Value returns the display form while Text returns plain digits.
                m_strDate = SetDate(m_strDate);
                return AddSlash(m_strDate);
            }
            set
            {
                // Strips slashes, colons and spaces, so "2014/03/15 10:20" is stored as
                // "201403151020" and SetDate can parse it by position.
                m_strDate = value.Replace("/","").Replace(":","").Replace(" ","");
            }
        }

        [
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(BorderStyle.Inset),
        System.ComponentModel.Bindable(true)
        ]
        public override BorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                m_BorderStyle = value;
            }
        }
        /// <summary>
        /// Held in a private field rather than the base control's style, so a value set in code
        /// lasts only for the current request; it defaults to Inset.
        /// </summary>
        private BorderStyle m_BorderStyle = BorderStyle.Inset;

        [
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(""),
        System.ComponentModel.Bindable(true)
        ]
        public override Unit BorderWidth
        {
            get
            {

                return m_BorderWidth;
            }
            set
            {
                m_BorderWidth = value;
            }
        }
        /// <summary>
        /// Defaults to 1 pixel and, like BorderStyle, lives only in this field for the current
        /// request.
        /// </summary>
        private Unit m_BorderWidth = Unit.Pixel(1);

        [
        System.ComponentModel.Category("Calendar"),
        System.ComponentModel.DefaultValue(true),
        System.ComponentModel.Bindable(true)
        ]
        public bool DefaultDate
        {
            get
            {
                return m_bDefaultDate;
            }
            set
            {
                m_bDefaultDate = value;
            }
        }

        /// <summary>
        /// When false, an empty value is kept empty instead of being replaced by a date, Render
        /// raises each minimum width by 10 pixels, and "true" is passed as the seventh script
        /// argument.
        /// </summary>
        private bool m_bDefaultDate = true;
        #endregion
        /// <summary>
        /// On postback the value is taken from the hidden "&lt;ID&gt;_ViewState" field written by
        /// Render, replacing anything set before Init or by its handlers.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // There is no request to read in the designer. Request returns null when the field was
            // not posted, and SetDate then falls back to a default date.
            if (Site == null || !Site.DesignMode)
            {
                if (Parent != null && Parent.Page != null &&
                    Parent.Page.IsPostBack)
                {
                    m_strDate = Parent.Page.Request[ID + "_ViewState"];
                }
            }
        }

        protected override void Render(HtmlTextWriter output)
        {
            StringBuilder strOutput = new StringBuilder();
            // Render normalizes its own copy here and does not write it back to m_strDate.
            string data = SetDate(m_strDate);
            String WidthValue = Width.ToString();

            // Minimum widths are 60, 75 and 90 px for Year, Month and Day and 120 and 135 px for
            // the time formats, each 10 px more when DefaultDate is false. Only Width.Value is
            // compared: an unset Width (0), or 80px with Day precision and DefaultDate true,
            // becomes "90px", while 120px stays as Width.ToString().
            if (m_SetYMD == YMD.Year && m_bDefaultDate)
            {
                if (Width.Value < 60)
                {
                    WidthValue = "60px";
                }
            }
            else if (m_SetYMD == YMD.Month && m_bDefaultDate)
            {
                if (Width.Value < 75)
                {
                    WidthValue = "75px";
                }
            }
            else if(m_SetYMD == YMD.Day && m_bDefaultDate)
            {
                if (Width.Value < 90)
                {
                    WidthValue = "90px";
                }
            }
            if (m_SetYMD == YMD.Year && !m_bDefaultDate)
            {
                if (Width.Value < 70)
                {
                    WidthValue = "70px";
                }
            }
            else if (m_SetYMD == YMD.Month && !m_bDefaultDate)
            {
                if (Width.Value < 85)
                {
                    WidthValue = "85px";
                }
            }
            else if (m_SetYMD == YMD.Day && !m_bDefaultDate)
            {
                if (Width.Value < 100)
                {
                    WidthValue = "100px";
                }
            }
            if (m_SetYMD == YMD.DayHHmm && m_bDefaultDate)
            {
                if (Width.Value < 120)
                {
                    WidthValue = "120px";
                }
            }
            else if (m_SetYMD == YMD.DayHHmmss && m_bDefaultDate)
            {
                if (Width.Value < 135)
                {
                    WidthValue = "135px";
                }
            }
            if (m_SetYMD == YMD.DayHHmm && !m_bDefaultDate)
            {
                if (Width.Value < 130)
                {
                    WidthValue = "130px";
                }
            }
            else if (m_SetYMD == YMD.DayHHmmss && !m_bDefaultDate)
            {
                if (Width.Value < 145)
                {
                    WidthValue = "145px";
                }
            }

            // Design-time preview: a single-option select showing the formatted date, after which
            // the method returns without writing any script.
            if (Site != null && Site.DesignMode)
            {
                strOutput.Append("\r\n<select style=\"height: 20px; width:");
                strOutput.Append(WidthValue);
                strOutput.Append("; ");
                strOutput.Append(this.Attributes["Style"]);
                strOutput.Append("\">\r\n\t<option>");
                // data is empty only when DefaultDate is false and no value is set; the preview
                // then shows the current date built to the precision's digit count.
                if (data == "")
                {
                    if (m_SetYMD == YMD.Day || m_SetYMD == YMD.Month || m_SetYMD == YMD.Year ||m_SetYMD == YMD.DayHHmm || m_SetYMD == YMD.DayHHmmss )
                        data += DateTime.Now.Year.ToString();
                    if (m_SetYMD == YMD.Day || m_SetYMD == YMD.Month || m_SetYMD == YMD.DayHHmm || m_SetYMD == YMD.DayHHmmss )
                        data += DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
                    if (m_SetYMD == YMD.Day || m_SetYMD == YMD.DayHHmm || m_SetYMD == YMD.DayHHmmss)
                        data += DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
                    if (m_SetYMD == YMD.DayHHmm || m_SetYMD == YMD.DayHHmmss)
                    {
                        data += DateTime.Now.Hour < 10 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
                        data += DateTime.Now.Minute < 10 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
                    }
                    if (m_SetYMD == YMD.DayHHmmss)
                        data += DateTime.Now.Second < 10 ? "0" + DateTime.Now.Second.ToString() : DateTime.Now.Second.ToString();
                }
                strOutput.Append(AddSlash(data));
                strOutput.Append("</option>\r\n</select>\r\n");
                output.Write(strOutput);
                return;
            }

            // The generated <ID>_SetFocus ignores its first call, only clearing <ID>_Init, and on
            // later calls focuses the element and calls that element's own SetFocus method.
            output.WriteLine("\n<script language=\"javascript\">");
            output.Write("var ");
            output.Write(ID);
            output.Write("_Init = true;\r\nfunction ");
            output.Write(ID);
            output.Write("_SetFocus()\r\n{\r\n\tif (");
            output.Write(ID);
            output.Write("_Init)\r\n\t\t");
            output.Write(ID);
            output.Write("_Init = false;\r\n\telse\r\n\t{\r\n\t\tif (document.getElementById('");
            output.Write(ID);
            output.Write("')!= null)\r\n            { \r\n\t\t\t    document.getElementById('");
            output.Write(ID);
            output.Write("').focus();\r\n                document.all['");
            output.Write(ID);
            output.Write("'].SetFocus();\r\n            }\r\n        \r\n\t}\r\n;\r\n}\r\n</script>\r\n");

            string strScript;

            strScript =
                "\n<script language=\"JScript\" src=\"/XERP/Common/Script/CreateControl.js\"> </script>\n";
            output.Write(strScript);

            // Placeholder div "<ID>_Div", whose ID the CreateDatePicker call below receives as its
            // first argument.
            strScript = "<div id=";
            strScript += "\"" + ID + "_Div\"";
            strScript += " style=\"DISPLAY:inline;Position:relative;";
            strScript += "\"";
            strScript += ">DatePicker</div>\n";
            strScript += "<script language=\"JScript\">\n";
            strScript += "<!--\n";

            // Arguments, all passed as strings in this order: div ID, control ID, width, Enabled,
            // TabIndex, precision code, !DefaultDate, whether precision is Year or Month, the
            // inline style, and a fixed "false".
            strScript += "CreateDatePicker(";
            strScript += "\"" + ID + "_Div\"";
            strScript += ", \"" + ID + "\"";
            strScript += ", \"" + WidthValue + "\"";
            if ( Enabled )
                strScript += ", \"true\"";
            else
                strScript += ", \"false\"";
            strScript += ", \"" + TabIndex.ToString() + "\"";
            // Day is the final else, so any value outside the named members is also sent as "2".
            if (m_SetYMD == YMD.Year )
                strScript += ", \"0\"";
            else if (m_SetYMD == YMD.Month )
                strScript += ", \"1\"";
            else if (m_SetYMD == YMD.DayHHmm )
                strScript += ", \"3\"";
            else if (m_SetYMD == YMD.DayHHmmss )
                strScript += ", \"4\"";
            else
                strScript += ", \"2\"";

            if (m_bDefaultDate == false)
                strScript += ", \"true\"";
            else
                strScript += ", \"false\"";

            if (m_SetYMD == YMD.Year || m_SetYMD == YMD.Month )
                strScript += ", \"true\"";
            else
                strScript += ", \"false\"";

            strScript += ", \"" + Attributes["Style"] + "\"";

            strScript += ", \"false\"";
            strScript += ");\n";
            strScript += "//-->\n";
            strScript += "</script>\n";

            output.Write(strScript);

            // OnInit reads this hidden field on the next postback; it starts with the normalized
            // digits, so a postback without a change keeps the current value.
            strOutput.Append("<input id=\"");
            strOutput.Append(ID);
            strOutput.Append("_ViewState\" name=\"");
            strOutput.Append(ID);
            strOutput.Append("_ViewState\" type=\"hidden\" value=\"");
            strOutput.Append(data);
            strOutput.Append("\">\r\n");

            strOutput.Append("\r\n<script language=\"javascript\" src=\"/XERP/Common/Script/ColorConvert.js\">\r\n</script>\r\n");

            // Sets the picker's DateTime to the same digits; a non-empty BackColor is passed as
            // the OLE color integer from ColorTranslator.ToOle.
            strOutput.Append("\r\n<script language=\"javascript\">\r\n");
            strOutput.Append("\tdocument.all['");
            strOutput.Append(ID);
            strOutput.Append("'].DateTime = '");
            strOutput.Append(data);
            strOutput.Append("';\r\n");
            if (!BackColor.IsEmpty)
            {
                strOutput.Append("\tdocument.all['");
                strOutput.Append(ID);
                strOutput.Append("'].BackColor = ");
                strOutput.Append(ColorTranslator.ToOle(BackColor));
                strOutput.Append(";\r\n");
            }

            // Runs after the BackColor assignment, so a background color on the rule ".<CssClass>"
            // overrides it whenever GetColorVal returns a value above -1; the scan covers every
            // rule of every stylesheet.
            if (CssClass != "")
            {
                strOutput.Append(
                    "\r\n\tfor ( var i = 0; i < document.styleSheets.length; i++ )\r\n"
                    + "\t{\r\n\t\tfor ( var j = 0; j < document.styleSheets[i].rules.length; j++ )\r\n\t\t{\r\n"
                    + "\t\t\tif ( document.styleSheets[i].rules[j].selectorText == '." + CssClass + "' )\r\n\t\t\t{\r\n"
                    + "\t\t\t\tvar bColor = GetColorVal ( document.styleSheets[i].rules[j].style.backgroundColor );\r\n"
                    + "\t\t\t\t\r\n\t\t\t\tif ( bColor > -1 )\r\n"
                    + "\t\t\t\t\tdocument.all['" + ID + "'].BackColor = bColor;\r\n\t\t\t}\r\n\t\t}\r\n\t}\r\n");
            }
            strOutput.Append("</script>\r\n");

            // Copies each DateTimeChange value into the hidden field, which is how the client's
            // choice reaches OnInit.
            strOutput.Append("\r\n<script language=\"javascript\" for=\"");
            strOutput.Append(ID);
            strOutput.Append("\" event=\"DateTimeChange(strDateTime);\">\r\n");
            strOutput.Append("document.all['");
            strOutput.Append(ID);
            strOutput.Append("_ViewState'].value = strDateTime;\r\n");
            strOutput.Append("</script>\r\n");

            // On the picker's OnChange event, the script clicks the client element whose ID is
            // EventButtonID.
            if (Enabled && m_bUseOKServerEvent && m_strEventButtonID != null && m_strEventButtonID != "")
            {
                strOutput.Append("\r\n<script language=\"javascript\" for=\"");
                strOutput.Append(ID);
                strOutput.Append("\" event=\"OnChange();\">\r\n");
                strOutput.Append("document.all['");
                strOutput.Append(m_strEventButtonID);
                strOutput.Append("'].click();\r\n");
                strOutput.Append("</script>\r\n");
            }
            
            output.Write(strOutput);
        }
	}
}
