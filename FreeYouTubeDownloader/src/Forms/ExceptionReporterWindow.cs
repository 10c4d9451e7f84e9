using System;
using System.Drawing;
using System.Windows.Forms;
using App.Startup;

namespace FreeYouTubeDownloader
{
    /// <summary>
    /// Reports an error that no code handled.
    /// </summary>
    public class ExceptionReporterWindow : Form
    {
        private readonly TextBox report = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public ExceptionReporterWindow()
        {
            Text = "Error report";
            ClientSize = new Size(560, 320);
            StartPosition = FormStartPosition.CenterScreen;
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(report);
            Controls.Add(close);
            AcceptButton = close;
        }

        /// <summary>
        /// Shows the report of the exception, or of an unknown error for null, until it is closed.
        /// </summary>
        public void SetException(Exception exception)
        {
            report.Text = (exception == null ? "An unknown error occurred." : exception.ToString())
                + Environment.NewLine + Environment.NewLine + "Version: " + Bootstrap.Version;
            ShowDialog();
        }
    }
}
