/*
 * Builds HTML text from drive alarms for sharing. GenerateAlarmLogTemplateListAsync makes a
 * document with a heading and one paragraph per alarm. GenerateAlarmLogTemplate makes one
 * paragraph with a line per recorded parameter. Every label, value and heading passes through
 * Encode, so characters such as < or & in drive texts appear as text and cannot break the markup.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Core.Device;
using WLCP.Core.Helpers;

namespace WLCP.Common.Source.Helpers
{
    /// <summary>
    /// HTML texts of shared alarms: one paragraph per alarm, or one line per recorded value, so
    /// that the plain text a mail app makes of it stays readable.
    /// </summary>
    public class AlarmLogTemplateService : IAlarmLogTemplateService
    {
        public string MessageSubject => AppResources.Alarm_MessageSubject;

        /// <summary>
        /// The work is synchronous and the result is returned as a completed task. An empty list
        /// gives a document with only the heading.
        /// </summary>
        public Task<string> GenerateAlarmLogTemplateListAsync(IList<IDeviceAlarm> alarmList)
        {
            var html = new StringBuilder("<html><body>");
            html.Append("<h2>").Append(Encode(MessageSubject)).Append("</h2>");
            foreach (var alarm in alarmList)
            {
                // For an alarm with identifier E1 and name Fault, this writes "<p><b>E1 -
                // Fault</b><br/>".
                html.Append("<p><b>").Append(Encode(alarm.Identifier)).Append(" - ").Append(Encode(alarm.Name)).Append("</b><br/>");
                AppendLine(html, AppResources.Alarm_Type, alarm.Type);
                AppendLine(html, AppResources.Alarm_Time, alarm.Time);
                AppendLine(html, AppResources.Alarm_Value, alarm.Value);
                // Help is appended without a label. An empty Help adds nothing, but the paragraph
                // is still closed.
                html.Append(Encode(alarm.Help)).Append("</p>");
            }

            return Task.FromResult(html.Append("</body></html>").ToString());
        }

        public string GenerateAlarmLogTemplate(IList<IDeviceAlarmParameter> alarm)
        {
            var html = new StringBuilder("<html><body><p>");
            foreach (var parameter in alarm)
            {
                html.Append(Encode(parameter.Name)).Append(": ").Append(Encode(parameter.Value));
                // The unit follows the value after a space, as in "Current: 12 A<br/>". With no
                // unit, the line ends at the value.
                if (!string.IsNullOrEmpty(parameter.Unit))
                {
                    html.Append(' ').Append(Encode(parameter.Unit));
                }

                html.Append("<br/>");
            }

            return html.Append("</p></body></html>").ToString();
        }

        /// <summary>
        /// Empty values are left out.
        /// </summary>
        private static void AppendLine(StringBuilder html, string label, string value)
        {
            // An alarm without a time gets no "Time:" line at all, rather than a label with
            // nothing after it.
            if (!string.IsNullOrEmpty(value))
            {
                html.Append(Encode(label)).Append(": ").Append(Encode(value)).Append("<br/>");
            }
        }

        private static string Encode(string text)
        {
            // Null becomes an empty string, so a missing field adds nothing instead of throwing.
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
