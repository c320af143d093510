/*
 * Previews an email file. The model loads it as a MIME message and decodes the HTML body with the
 * body's own encoding. It then fills subject, sender, recipients, CC and sent time for the view.
 * The control holds a Chromium element and disposes it when the control is disposed.
 */
using AnalyzeUI.Common.Models;
using AnalyzeUI.Preview.Binder;
using MsgReader.Mime;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace AnalyzeUI.Preview.Previews
{
    /// <summary>
    /// PreviewEmail.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewEmail : UserControl, IDisposable
    {
        public PreviewEmail()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
            Chromium?.Dispose();
        }
    }

    public class PreviewEmail_Model : PreviewViewModel
    {
        private string subject;
        public string Subject
        {
            get => subject;
            set => SetValue(ref this.subject, value);
        }

        private string from;
        public string From
        {
            get => from;
            set => SetValue(ref this.from, value);
        }

        private string to;
        public string To
        {
            get => to;
            set => SetValue(ref this.to, value);
        }

        private string cc;
        public string Cc
        {
            get => cc;
            set => SetValue(ref this.cc, value);
        }

        private DateTime? time;
        public DateTime? Time
        {
            get => time;
            set => SetValue(ref this.time, value);
        }


        private string html;
        public string Html
        {
            get => html;
            set => SetValue(ref this.html, value);
        }

        public override Task OnPreviewAsync(PreviewData newData)
        {
            var message = Message.Load(new FileInfo(newData.FilePath));

            // Only the HTML part is used. Html stays null when the message has none, even if a
            // plain-text body exists.
            Html = message.HtmlBody?.BodyEncoding.GetString(message.HtmlBody.Body);
            Subject = message.Headers.Subject;
            // To and Cc are set only when their lists are non-empty, so otherwise they keep their
            // previous value. Entries without a MailAddress are dropped, and the rest are joined
            // by their ToString, e.g. two recipients become "first, second".
            if (message.Headers.To.Count > 0)
                To = string.Join(", ", message.Headers.To
                    .Where(o => o.MailAddress != null));

            From = message.Headers.From?.MailAddress?.ToString();
            // DateSent is converted to local time, so the nullable Time always gets a value here.
            Time = message.Headers.DateSent.LocalDateTime;

            if (message.Headers.Cc.Count > 0)
                Cc = string.Join(", ", message.Headers.Cc
                    .Where(o => o.MailAddress != null));

            return Task.CompletedTask;
        }
    }
}
