/*
 * Popup form that downloads a list of news items from a product server and shows one item at a
 * time as HTML next to an image for its priority. The caller sets Config and calls LoadNews, which
 * starts an asynchronous download and returns whether it began. When the download completes, the
 * handler parses the text into _news, marks items whose Ids are stored in Config.Session.NewsIds
 * as shown before, and raises OnLoadNewsFinished with the number still to show. Loading the form
 * then picks the next item after _lastNews, records its Id in the session and renders it, and an
 * item's WaitBeforeOk keeps OK disabled and the form open for that many seconds. Flag buttons
 * re-render the same item in English, German or French, and links in the HTML are opened outside
 * the form.
 */
namespace Welnevik.Lib
{
    using Welnevik.Config;
    using Welnevik.Lib.Config;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Popup window with information about news.
    /// </summary>
    public class NewsPopup : Form
    {
        /// <summary>
        /// Picture box with the priority image.
        /// </summary>
        private PictureBox pictureBox_Display;

        /// <summary>
        /// OK button.
        /// </summary>
        private Button button_OK;

        /// <summary>
        /// Browser with the news message.
        /// </summary>
        private WebBrowser webBrowser_Information;

        /// <summary>
        /// English button.
        /// </summary>
        private Button buttonEn;

        /// <summary>
        /// Language images.
        /// </summary>
        private ImageList imageList_Languages;

        /// <summary>
        /// German button.
        /// </summary>
        private Button buttonDe;

        /// <summary>
        /// French button.
        /// </summary>
        private Button buttonFr;

        /// <summary>
        /// XML news.
        /// </summary>
        private XmlNews _news = null;

        /// <summary>
        /// Last item displayed.
        /// </summary>
        private int _lastNews = 0;

        /// <summary>
        /// Current news item
        /// </summary>
        private XmlNewsItem _currentNewsItem = null;

        /// <summary>
        /// Delegat for finish call.
        /// </summary>
        /// <param name="news">news</param>
        public delegate void LoadNewsFinished(Int32 news);

        /// <summary>
        /// Finish with load news.
        /// </summary>
        public event LoadNewsFinished OnLoadNewsFinished;

        /// <summary>
        /// Timer
        /// </summary>
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Wait counter
        /// </summary>
        private Int32 _waitCount = 0;

        /// <summary>
        /// all news
        /// </summary>
        bool _allMode = false;

        /// <summary>
        /// Designer components.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewsPopup" /> class.
        /// </summary>
        public NewsPopup()
        {
            this.InitializeComponent();
            this._timer.Tick += new EventHandler(this._timer_Tick);
            // With no current item yet, the priority is 0, so the empty image is shown until an
            // item is chosen.
            this.DisplayImage();
        }

        /// <summary>
        /// Timer tick event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // Each tick shows the remaining seconds and counts down; the tick after the count
            // reaches 0 restores the cursor and label, enables OK and stops the timer. With
            // WaitBeforeOk = 3 the label reads 3s at load, then 2s and 1s, and OK is enabled on
            // the fourth call, about three seconds later.
            if (this._waitCount > 0)
            {
                this.button_OK.Text = "&OK (wait " + this._waitCount + "s)";
                this._waitCount--;
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                this.Cursor = Cursors.Default;
                this.button_OK.Text = "&OK";
                this.button_OK.Enabled = true;
                this._timer.Stop();
            }
        }

        /// <summary>
        /// Display image.
        /// </summary>
        private void DisplayImage()
        {
            // Priorities 1, 2 and 3 pick the info, warning and critical images; any other value,
            // including no current item, picks the empty one.
            Stream s = null;
            int priority = 0;
            if (this._currentNewsItem != null)
                priority = this._currentNewsItem.Priority;

            switch (priority)
            {
                case 1:  // info
                    s = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Welnevik.Lib.Resources.News.news_info.png");
                    break;
                case 2:  // warning
                    s = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Welnevik.Lib.Resources.News.news_warning.png");
                    break;
                case 3:  // critical
                    s = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Welnevik.Lib.Resources.News.news_critical.png");
                    break;
                default:
                    s = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Welnevik.Lib.Resources.News.news_empty.png");
                    break;
            }

            // A missing manifest resource gives a null stream, in which case the previous image
            // stays.
            if (s != null)
            {
                this.pictureBox_Display.Image = new Bitmap(s);
            }
        }

        /// <summary>
        /// Welnevik Config
        /// </summary>
        public WelnevikConfig Config { get; set; }

        /// <summary>
        /// Load the News.
        /// <param name="all">all news</param>
        /// </summary>
        /// <returns>true : find news; false : no news</returns>
        public bool LoadNews(bool all, string profile)
        {
            // Config must be set before this call, since the server URL and session settings are
            // read from it.
            bool startDone = false;
            this._allMode = all;

            // Requests go through the default proxy, using the logged-on user's default
            // credentials.
            NetworkCredential theNetworkCredential = CredentialCache.DefaultNetworkCredentials;
            WebClient webClient = new WebClient();
            // Proxy
            webClient.Proxy = WebRequest.DefaultWebProxy;
            webClient.Proxy.Credentials = theNetworkCredential;
            int count = 0;
            // Waits up to 20 × 100 ms for the client to become idle before starting a request.
            while (webClient.IsBusy && count < 20)
            {
                System.Threading.Thread.Sleep(100);
                count++;
            }

            if (!webClient.IsBusy)
            {
                webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(this._client_DownloadStringCompleted);
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this._client_DownloadProgressChanged);

                // prepare the server url
                string url = string.Format(this.Config.Common.Product.ProductServerUrlEx, this.Config.Common.Product.ProductServerEx);
                 // The external server pattern is the default; sessions marked InternalUse switch
                 // to the internal pattern, and each pattern is formatted with its own server
                 // value.
                 if (this.Config.Session.InternalUse)
                    url = string.Format(this.Config.Common.Product.ProductServerUrl, this.Config.Common.Product.ProductServer);

                // remove
                url = url.Substring(0, url.LastIndexOf('/'));

                // ugii news
                url = url + @"/news.php";
                // The base URL has already been cut to the part before its last '/', so …/dir/page
                // becomes …/dir/news.php. Then all=1 asks for every item; otherwise a non-empty
                // profile is passed as a query value, and with neither the plain news.php URL is
                // used.
                if (this._allMode)
                    url = url + @"?all=1";
                else if (!string.IsNullOrEmpty(profile))
                    url = url + @"?k1caxprofile=" + profile;

                // startDone is true only when the download was started; the news itself arrives
                // later through _client_DownloadStringCompleted.
                if (!string.IsNullOrEmpty(url))
                {
                    webClient.DownloadStringAsync(new Uri(url), null);
                    startDone = true;
                }
            }

            return startDone;
        }

        /// <summary>
        /// download progress event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void _client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Download complete event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void _client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // newsCount stays 0 when the download was cancelled or failed or the text did not
            // parse, so listeners still get a call, with 0.
            Int32 newsCount = 0;
            if (!e.Cancelled && e.Error == null)
            {
                this._news = XmlNews.LoadString(e.Result);
                Int32 count = 0;
                if (this._news != null)
                {
                    foreach (XmlNewsItem item in this._news.Items)
                    {
                        // An Id already stored in the session marks the item as shown before,
                        // which the title shows in all mode.
                        if (this.Config.Session.NewsIds.Contains(item.Id))
                            item.isShownInThePast = true;

                        // An item counts if it shows every time or has not been shown yet; items
                        // (every time, seen), (once, seen) and (once, new) give a count of 2.
                        if (item.ShowEveryTime > 0)
                            count++;
                        else if (!item.isShownInThePast)
                            count++;
                    }

                    newsCount = count;
                }
            }

            // Raised on every completion, whether or not the download succeeded.
            this.RaiseLoadNewsFinished(newsCount);
        }

        /// <summary>
        /// Raise the load news finished event.
        /// </summary>
        /// <param name="news">news</param>
        private void RaiseLoadNewsFinished(Int32 news)
        {
            // Nothing happens when no listener is attached.
            if (this.OnLoadNewsFinished != null)
            {
                this.OnLoadNewsFinished(news);
            }
        }

        /// <summary>
        /// Close [OK] button pressed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Load news
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void NewsPopup_Load(object sender, EventArgs e)
        {
            // Reset so an item is shown only when this pass finds one; the countdown, image and
            // title all follow that choice.
            this._currentNewsItem = null;

            StringBuilder html = new StringBuilder();

            if (this._news != null)
            {
                if (this._lastNews >= 0)
                {
                    bool isFind = false;
                    // With _lastNews at 0 every item is a candidate from the start; otherwise
                    // items are skipped up to and including the one whose Id equals _lastNews, and
                    // only later items are candidates. If that Id is not in the list, nothing is
                    // chosen.
                    for (int i = 0; i < this._news.Items.Count; i++)
                    {
                        if (this._lastNews == 0)
                            isFind = true;

                        if (!isFind)
                        {
                            if (this._news.Items[i].Id == this._lastNews)
                                isFind = true;
                        }
                        else
                        {
                            // show always or not shown
                            if (this._news.Items[i].ShowEveryTime > 0 || (this._news.Items[i].ShowEveryTime == 0 && !this.Config.Session.NewsIds.Contains(this._news.Items[i].Id)))
                            {
                                // The first candidate that shows every time, or that has
                                // ShowEveryTime 0 and is not in the session list, becomes current;
                                // a negative ShowEveryTime never qualifies. _lastNews moves to it,
                                // so the next load continues after it.
                                this._currentNewsItem = this._news.Items[i];
                                this._lastNews = this._currentNewsItem.Id;

                                // add new shown news
                                if (!this.Config.Session.NewsIds.Contains(this._lastNews))
                                {
                                    // The Id is saved to the session at once so a show-once item
                                    // is not offered again; the Contains check keeps the list free
                                    // of duplicates.
                                    this.Config.Session.NewsIds.Add(this._lastNews);
                                    this.Config.Session.Save();
                                }

                                break;
                            }
                        }
                    }

                    // With no item chosen, this yields the "No next news found" page.
                    html.Append(this.ShowMessage(null, false));
                }
                else
                {
                    html.Append(@"<html><body><b>No News found</b><br></body></html>");
                }
            }
            else
            {
                // _news is null when no download completed successfully or its text did not parse.
                html.Append(@"<html><body><b>No News</b><br></body></html>");
            }

            // A wait time disables OK and starts a one-second countdown; the direct tick call
            // shows the first count at once rather than after one second.
            if (this._currentNewsItem != null && this._currentNewsItem.WaitBeforeOk > 0)
            {
                this._waitCount = this._currentNewsItem.WaitBeforeOk;
                this.button_OK.Enabled = false;
                this._timer.Interval = 1000;
                this._timer_Tick(null, null);
                this._timer.Start();
            }
            else
            {
                this.button_OK.Enabled = true;
            }

            // The image is loaded after the item is chosen, so it matches that item's priority.
            this.DisplayMessage(html.ToString());
            this.DisplayImage();
        }

        /// <summary>
        /// Display the message.
        /// </summary>
        /// <param name="message">message html</param>
        private void DisplayMessage(string message)
        {
            // The browser control is replaced on each display with the same layout as in
            // InitializeComponent and is added back to Controls.
            this.webBrowser_Information.Dispose();
            this.webBrowser_Information = null;
            this.webBrowser_Information = new WebBrowser();
            this.webBrowser_Information.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.webBrowser_Information.Location = new Point(186, 12);
            this.webBrowser_Information.MinimumSize = new Size(20, 20);
            this.webBrowser_Information.Name = "webBrowser_Information";
            this.webBrowser_Information.Size = new Size(476, 309);
            this.webBrowser_Information.TabIndex = 2;
            // With navigation off, a clicked link does not load inside the popup;
            // _elementLink_Click opens it instead.
            this.webBrowser_Information.AllowNavigation = false;
            this.webBrowser_Information.AllowWebBrowserDrop = false;
            this.webBrowser_Information.WebBrowserShortcutsEnabled = false;
            this.webBrowser_Information.Visible = true;
            this.Controls.Add(this.webBrowser_Information);

            // The handler is attached before DocumentText is set, so the links of the new document
            // get their click handlers once it has loaded.
            this.webBrowser_Information.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser_Information_DocumentCompleted);
            this.webBrowser_Information.DocumentText = message;

            this.Text = "NEWS";

            // In all mode the title also lists the item's dates, flags, shown-before state and
            // profile.
            if (this._allMode && this._currentNewsItem != null)
            {
                this.Text += string.Format(" - {0} to {1}; Active={2}; WaitBeforeOk={3}; ShowEveryTime={4}/{5}; Profile={6}",
                    this._currentNewsItem.StartDate.ToShortDateString(), this._currentNewsItem.EndDate.ToShortDateString(),
                    this._currentNewsItem.Active, this._currentNewsItem.WaitBeforeOk, this._currentNewsItem.ShowEveryTime, this._currentNewsItem.isShownInThePast, this._currentNewsItem.Profile);
            }
        }

        /// <summary>
        /// Language
        /// </summary>
        /// <param name="language">language</param>
        /// <param name="updateDisplay">update display</param>
        /// <returns>message</returns>
        private string ShowMessage(string language, bool updateDisplay)
        {
            string message = "";
            if (this._currentNewsItem != null)
            {
                // Without a language, the session language picks the text; if that text is empty,
                // the fallback order is English, then German, then French.
                if (string.IsNullOrEmpty(language))
                {
                    if (string.Compare(this.Config.Session.Language.Key, "en", true) == 0 && !string.IsNullOrEmpty(this._currentNewsItem.MessageEn))
                        message = this._currentNewsItem.MessageEn;

                    if (string.Compare(this.Config.Session.Language.Key, "de", true) == 0 && !string.IsNullOrEmpty(this._currentNewsItem.MessageDe))
                        message = this._currentNewsItem.MessageDe;

                    if (string.Compare(this.Config.Session.Language.Key, "fr", true) == 0 && !string.IsNullOrEmpty(this._currentNewsItem.MessageFr))
                        message = this._currentNewsItem.MessageFr;

                    // default
                    if (string.IsNullOrEmpty(message))
                        message = this._currentNewsItem.MessageEn;

                    if (string.IsNullOrEmpty(message))
                        message = this._currentNewsItem.MessageDe;

                    if (string.IsNullOrEmpty(message))
                        message = this._currentNewsItem.MessageFr;
                }
                else
                {
                    // An explicit language from a flag button uses only that language's text, with
                    // no fallback.
                    if (string.Compare(language, "en", true) == 0 && !string.IsNullOrEmpty(this._currentNewsItem.MessageEn))
                        message = this._currentNewsItem.MessageEn;

                    if (string.Compare(language, "de", true) == 0 && !string.IsNullOrEmpty(this._currentNewsItem.MessageDe))
                        message = this._currentNewsItem.MessageDe;

                    if (string.Compare(language, "fr", true) == 0 && !string.IsNullOrEmpty(this._currentNewsItem.MessageFr))
                        message = this._currentNewsItem.MessageFr;
                }

                // If every candidate text is empty, a fixed notice page is used.
                if (string.IsNullOrEmpty(message))
                    message = @"<html><body><b>Language message not found!</b><br></body></html>";
            }
            else
            {
                message = @"<html><body><b>No next news found</b><br></body></html>";
            }

            // NewsPopup_Load passes false and renders the result itself; the flag buttons pass
            // true so the page is redrawn at once.
            if (updateDisplay)
                this.DisplayMessage(message);

            return message;
        }

        /// <summary>
        /// Document completed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void webBrowser_Information_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Every link gets the click handler, and any exception while hooking links is
                // ignored.
                foreach (HtmlElement element in this.webBrowser_Information.Document.Links)
                {
                    element.Click += new HtmlElementEventHandler(this._elementLink_Click);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Element clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void _elementLink_Click(object sender, HtmlElementEventArgs e)
        {
            // Any failure, such as a failed environment lookup, is caught and ignored, so the
            // click then has no effect.
            try
            {
                HtmlElement element = sender as HtmlElement;
                if (element != null)
                {
                    String url = element.GetAttribute("href");
                    if (!string.IsNullOrEmpty(url))
                    {
                        // Only absolute http or https links are opened, by handing the URI to the
                        // system shell.
                        if (url.StartsWith("http", true, CultureInfo.InvariantCulture))
                        {
                            Uri uri;
                            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                            {
                                System.Diagnostics.Process.Start(uri.AbsoluteUri);
                            }
                        }
                        else if (url.StartsWith("about:index.php", true, CultureInfo.InvariantCulture))
                        {
                            // about:index.php links point to help pages: "about:" is removed and
                            // the rest is joined to a prefix from the current profile's
                            // environment, so about:index.php?p=1 becomes prefix/index.php?p=1. An
                            // empty prefix opens nothing.
                            string prefix = this.Config.Session.GlobalSettings.CurrentProfile.Environments.CurrentEnvironmentItems["ugii_welnevik_help"].Value;
                            if (!string.IsNullOrEmpty(prefix))
                            {
                                System.Diagnostics.Process.Start(prefix + @"/" + url.Replace("about:", ""));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// English clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void buttonEn_Click(object sender, EventArgs e)
        {
            // Redraws the current item in English; the choice is not stored, so the next load uses
            // the session language again.
            this.ShowMessage("en", true);
        }

        /// <summary>
        /// German clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void buttonDe_Click(object sender, EventArgs e)
        {
            this.ShowMessage("de", true);
        }

        /// <summary>
        /// French clicked
        /// </summary>
        /// <param name="sender">ender</param>
        /// <param name="e">event args</param>
        private void buttonFr_Click(object sender, EventArgs e)
        {
            this.ShowMessage("fr", true);
        }

        /// <summary>
        /// Form closing.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void NewsPopup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the countdown keeps OK disabled, every attempt to close the form is cancelled,
            // including the title-bar close button.
            if (!this.button_OK.Enabled)
                e.Cancel = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the language image list.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer initialization.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewsPopup));
            this.pictureBox_Display = new PictureBox();
            this.button_OK = new Button();
            this.webBrowser_Information = new WebBrowser();
            this.buttonEn = new Button();
            this.imageList_Languages = new ImageList(this.components);
            this.buttonDe = new Button();
            this.buttonFr = new Button();
            ((ISupportInitialize)(this.pictureBox_Display)).BeginInit();
            this.SuspendLayout();
            //
            // pictureBox_Display
            //
            this.pictureBox_Display.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.pictureBox_Display.Location = new Point(0, 0);
            this.pictureBox_Display.Name = "pictureBox_Display";
            this.pictureBox_Display.Size = new Size(180, 362);
            this.pictureBox_Display.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_Display.TabIndex = 0;
            this.pictureBox_Display.TabStop = false;
            //
            // button_OK
            //
            this.button_OK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.button_OK.Location = new Point(456, 327);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(206, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "&OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            //
            // webBrowser_Information
            //
            this.webBrowser_Information.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.webBrowser_Information.Location = new Point(186, 12);
            this.webBrowser_Information.MinimumSize = new Size(20, 20);
            this.webBrowser_Information.Name = "webBrowser_Information";
            this.webBrowser_Information.Size = new Size(476, 309);
            this.webBrowser_Information.TabIndex = 2;
            //
            // buttonEn
            //
            this.buttonEn.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.buttonEn.ImageKey = "uk.png";
            this.buttonEn.ImageList = this.imageList_Languages;
            this.buttonEn.Location = new Point(186, 327);
            this.buttonEn.Margin = new Padding(0);
            this.buttonEn.Name = "buttonEn";
            this.buttonEn.Size = new Size(25, 25);
            this.buttonEn.TabIndex = 3;
            this.buttonEn.TextAlign = ContentAlignment.BottomRight;
            this.buttonEn.UseVisualStyleBackColor = true;
            this.buttonEn.Click += new EventHandler(this.buttonEn_Click);
            //
            // imageList_Languages
            //
            this.imageList_Languages.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList_Languages.ImageStream")));
            this.imageList_Languages.TransparentColor = Color.Transparent;
            this.imageList_Languages.Images.SetKeyName(0, "uk.png");
            this.imageList_Languages.Images.SetKeyName(1, "ge.png");
            this.imageList_Languages.Images.SetKeyName(2, "fr.png");
            //
            // buttonDe
            //
            this.buttonDe.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.buttonDe.ImageKey = "ge.png";
            this.buttonDe.ImageList = this.imageList_Languages;
            this.buttonDe.Location = new Point(215, 327);
            this.buttonDe.Name = "buttonDe";
            this.buttonDe.Size = new Size(25, 25);
            this.buttonDe.TabIndex = 4;
            this.buttonDe.UseVisualStyleBackColor = true;
            this.buttonDe.Click += new EventHandler(this.buttonDe_Click);
            //
            // buttonFr
            //
            this.buttonFr.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.buttonFr.ImageKey = "fr.png";
            this.buttonFr.ImageList = this.imageList_Languages;
            this.buttonFr.Location = new Point(244, 327);
            this.buttonFr.Name = "buttonFr";
            this.buttonFr.Size = new Size(25, 25);
            this.buttonFr.TabIndex = 5;
            this.buttonFr.UseVisualStyleBackColor = true;
            this.buttonFr.Click += new EventHandler(this.buttonFr_Click);
            //
            // NewsPopup
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.White;
            this.ClientSize = new Size(674, 362);
            this.Controls.Add(this.buttonFr);
            this.Controls.Add(this.buttonDe);
            this.Controls.Add(this.buttonEn);
            this.Controls.Add(this.webBrowser_Information);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.pictureBox_Display);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(680, 390);
            this.Name = "NewsPopup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "News";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.NewsPopup_FormClosing);
            this.Load += new EventHandler(this.NewsPopup_Load);
            ((ISupportInitialize)(this.pictureBox_Display)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
