/*
 * Builds the main window in code: a Language menu, a search bar, and a details list with thumbnail
 * images. Choosing a language checks only that item and passes its code to Localization. Search
 * calls YoutubeHelper synchronously with the keyword, the title column's width and the fixed
 * values 1 and 10. It then rebuilds the list and its image list from the returned records.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FreeYouTubeDownloader.Youtube;

namespace FreeYouTubeDownloader
{
    /// <summary>
    /// The main window: searches videos by keyword and lists the results.
    /// </summary>
    public class MainWindow : Form
    {
        /// <summary>
        /// Codes shown in the Language menu. A saved LanguageCode that is not in this list leaves
        /// no item checked.
        /// </summary>
        private static readonly string[] Languages = { "en-US", "de-DE", "fr-FR", "es-ES", "ru-RU" };

        internal readonly TextBox KeywordBox = new TextBox { Dock = DockStyle.Fill };
        internal readonly Button SearchButton = new Button { Text = "Search", Dock = DockStyle.Right };
        internal readonly ListView Results = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
        private readonly ColumnHeader titleColumn = new ColumnHeader { Text = "Title", Width = 300 };

        public MainWindow()
        {
            Text = "Free YouTube Downloader";
            ClientSize = new Size(800, 500);
            // Search adds thumbnails here keyed by video id, and each item finds its picture by
            // that same key.
            Results.SmallImageList = new ImageList { ImageSize = new Size(64, 48), ColorDepth = ColorDepth.Depth32Bit };
            Results.Columns.AddRange(new[]
            {
                titleColumn,
                new ColumnHeader { Text = "Description", Width = 340 },
                new ColumnHeader { Text = "Duration", Width = 90 },
            });

            var language = new ToolStripMenuItem("Language");
            foreach (string code in Languages)
            {
                var item = new ToolStripMenuItem(code) { Checked = code == AppSettings.Instance.LanguageCode };
                // The foreach variable is fresh on each pass, so each handler captures its own
                // item.
                item.Click += (sender, e) => ChangeLanguage(language, item);
                language.DropDownItems.Add(item);
            }

            var menu = new MenuStrip();
            menu.Items.Add(language);

            var searchBar = new Panel { Dock = DockStyle.Top, Height = 32, Padding = new Padding(4) };
            // KeywordBox is added first, so it docks last and fills the width that the
            // right-docked button leaves.
            searchBar.Controls.Add(KeywordBox);
            searchBar.Controls.Add(SearchButton);
            SearchButton.Click += (sender, e) => Search();
            // Enter in the keyword box runs the search.
            AcceptButton = SearchButton;

            // WinForms docks the last-added control first. So the menu takes the top edge, the
            // search bar sits below it, and Results fills what remains.
            Controls.Add(Results);
            Controls.Add(searchBar);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private static void ChangeLanguage(ToolStripMenuItem language, ToolStripMenuItem chosen)
        {
            foreach (ToolStripMenuItem item in language.DropDownItems)
            {
                item.Checked = item == chosen;
            }

            Localization.Localization.Instance.ChangeLanguage(chosen.Text);
        }

        /// <summary>
        /// Runs on the UI thread, so an error of the search reaches the application's handler.
        /// </summary>
        private void Search()
        {
            var records = YoutubeHelper.GetYoutubeVideoData(KeywordBox.Text, titleColumn.Width, 1, 10);
            Results.BeginUpdate();
            Results.Items.Clear();
            // The images are cleared together with the items, so keys from an earlier search don't
            // linger.
            Results.SmallImageList.Images.Clear();
            foreach (YoutubeVideoRecord record in records)
            {
                if (record.Thumbnail != null)
                {
                    // A record without a thumbnail still gets its id as image key, and since no
                    // image has that key, its row shows no picture.
                    Results.SmallImageList.Images.Add(record.VideoId, record.Thumbnail);
                }

                // Duration is read as milliseconds: 90000 prints as 00:01:30.
                Results.Items.Add(new ListViewItem(
                    new[] { record.Title, record.Description, TimeSpan.FromMilliseconds(record.Duration).ToString() },
                    record.VideoId));
            }

            Results.EndUpdate();
        }
    }
}
