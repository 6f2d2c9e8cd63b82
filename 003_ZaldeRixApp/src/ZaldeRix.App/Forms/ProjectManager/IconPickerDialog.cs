/*
 * Lets the user browse PNG icons kept on disk under
 * Resources/IconGallery/<collection>/<category>/<name>_<size>.png and pick one, handing back its
 * collection/category/file path. The static catalog scans those folders for category names and
 * matching icon files. The dialog reads its filter controls (collections, checked categories,
 * size, search text) and asks the catalog for matching icons. It shows one page of up to 100 at a
 * time in reused tile controls. Each filter change or paging click ends in RebuildGrid, which
 * scans the disk again, while loaded images stay cached until the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.Windowing;

namespace ZaldeRix.App.Forms.ProjectManager
{
    /// <summary>
    /// One icon file found by GetIcons; RelativePath joins collection, category and file name with
    /// forward slashes and is the value the dialog returns.
    /// </summary>
    internal class IconGalleryItem
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string Collection { get; set; }
        public string RelativePath { get; set; }
        public string FullPath { get; set; }
    }

    internal static class IconGalleryCatalog
    {
        public static readonly string[] Collections = new[] { "Colored", "DevAV" };

        public static string RootPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "IconGallery"); }
        }

        /// <summary>
        /// Merges the subfolder names of every given collection into one case-insensitive sorted
        /// set, so a category such as "Actions" present in both collections is listed once;
        /// collection folders that do not exist are skipped, and no collections gives an empty
        /// list.
        /// </summary>
        public static IReadOnlyList<string> GetCategories(IEnumerable<string> collections)
        {
            var categories = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var collection in collections)
            {
                var path = Path.Combine(RootPath, collection);
                if (!Directory.Exists(path))
                    continue;
                foreach (var dir in Directory.GetDirectories(path))
                    categories.Add(Path.GetFileName(dir));
            }
            return categories.ToList();
        }

        /// <summary>
        /// Scans each existing collection, keeps only category folders named in categories
        /// (compared case-insensitively) and files ending in the size pattern, then filters by
        /// search text and sorts by name; icons with the same name in different folders are all
        /// kept.
        /// </summary>
        public static IReadOnlyList<IconGalleryItem> GetIcons(IEnumerable<string> collections, IEnumerable<string> categories, string sizeSuffix, string searchText)
        {
            var items = new List<IconGalleryItem>();
            var catSet = new HashSet<string>(categories, StringComparer.OrdinalIgnoreCase);
            var filePattern = "_" + sizeSuffix + ".png";

            foreach (var collection in collections)
            {
                var root = Path.Combine(RootPath, collection);
                if (!Directory.Exists(root))
                    continue;
                foreach (var catDir in Directory.GetDirectories(root))
                {
                    var catName = Path.GetFileName(catDir);
                    if (!catSet.Contains(catName))
                        continue;
                    foreach (var file in Directory.GetFiles(catDir, "*" + filePattern))
                    {
                        var fileName = Path.GetFileName(file);
                        // For sizeSuffix "16x16" the pattern is "_16x16.png" (10 characters), so
                        // "Save_16x16.png" (14) yields the name "Save".
                        var iconName = fileName.Substring(0, fileName.Length - filePattern.Length);
                        // A null or empty search matches every icon; otherwise the name must
                        // contain the text, ignoring case.
                        if (!string.IsNullOrEmpty(searchText) && iconName.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) < 0)
                            continue;
                        items.Add(new IconGalleryItem
                        {
                            Name = iconName,
                            Category = catName,
                            Collection = collection,
                            RelativePath = collection + "/" + catName + "/" + fileName,
                            FullPath = file
                        });
                    }
                }
            }
            return items.OrderBy(i => i.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Returns null for a null or empty path; otherwise converts the slashes to the platform
        /// separator and joins the result to RootPath without checking that the file exists.
        /// </summary>
        public static string ResolveFullPath(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath)) return null;
            var normalized = relativePath.Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(RootPath, normalized);
        }
    }

    public class IconPickerDialog : XtraForm
    {
        private const int PageSize = 100;

        public string SelectedIconRelativePath { get; private set; }

        /// <summary>
        /// Keyed by full path and kept across rebuilds, so paging back or changing filters reuses
        /// loaded images; failed loads are not stored and are retried on the next rebuild.
        /// </summary>
        private readonly Dictionary<string, Image> _imageCache = new Dictionary<string, Image>();
        /// <summary>
        /// Grows to the largest page shown so far (at most PageSize tiles) and never shrinks; tiles
        /// beyond the current page are hidden rather than removed.
        /// </summary>
        private readonly List<IconTile> _tilePool = new List<IconTile>();
        private readonly ToolTip _tileToolTip = new ToolTip();
        private IconTile _selectedTile;
        /// <summary>
        /// Set while categories are checked or unchecked in bulk, so the ItemCheck and Select All
        /// handlers do not start rebuilds of their own.
        /// </summary>
        private bool _suppressEvents;
        /// <summary>
        /// Zero-based page index, clamped to the valid range inside RebuildGrid.
        /// </summary>
        private int _currentPage;

        private IContainer components;
        private Panel pnlFilters;
        private CheckedListBox lstCategories;
        private GroupBox grpCollection;
        private CheckBox chkDevAV;
        private CheckBox chkColored;
        private GroupBox grpSize;
        private RadioButton rad32x32;
        private RadioButton rad16x16;
        private Label lblCategories;
        private CheckBox chkSelectAllCategories;
        private Panel pnlRight;
        private FlowLayoutPanel flowGrid;
        private Panel pnlSearch;
        private WaitTextBox txtSearch;
        private Label lblSearch;
        private Panel pnlPaging;
        private Label lblResultCount;
        private SimpleButton btnNextPage;
        private Label lblPageInfo;
        private SimpleButton btnPrevPage;
        private Panel pnlButtons;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public IconPickerDialog()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            // Categories must be filled before the first rebuild, because SelectedCategories reads
            // the checked list and would otherwise find nothing.
            RefreshCategories();
            RebuildGrid();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Releases every image loaded during the dialog's lifetime, along with the tooltip.
            foreach (var img in _imageCache.Values)
                img.Dispose();
            _imageCache.Clear();
            _tileToolTip.Dispose();
            base.OnFormClosed(e);
        }

        private void btnPrevPage_Click(object sender, EventArgs e)
        {
            // May step outside the page range; RebuildGrid clamps it, and passing false keeps the
            // new page instead of resetting to the first.
            _currentPage--;
            RebuildGrid(false);
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            _currentPage++;
            RebuildGrid(false);
        }

        /// <summary>
        /// Keeps a single selection by unmarking the previous tile; both tiles are invalidated so
        /// their borders repaint.
        /// </summary>
        private void Tile_Click(object sender, EventArgs e)
        {
            var tile = (IconTile)sender;
            if (_selectedTile != null)
            {
                _selectedTile.Selected = false;
                _selectedTile.Invalidate();
            }
            _selectedTile = tile;
            _selectedTile.Selected = true;
            _selectedTile.Invalidate();
        }

        private void Tile_DoubleClick(object sender, EventArgs e)
        {
            Tile_Click(sender, e);
            AcceptSelection();
        }

        private void chkSelectAllCategories_CheckedChanged(object sender, EventArgs e)
        {
            // Also returns when RefreshCategories sets Checked itself. The flag stops each
            // SetItemChecked from queuing its own rebuild, so only one rebuild follows the loop.
            if (_suppressEvents) return;
            _suppressEvents = true;
            try
            {
                for (var i = 0; i < lstCategories.Items.Count; i++)
                    lstCategories.SetItemChecked(i, chkSelectAllCategories.Checked);
            }
            finally
            {
                _suppressEvents = false;
            }
            RebuildGrid();
        }

        private void lstCategories_MouseDown(object sender, MouseEventArgs e)
        {
            if (!lstCategories.Focused)
                lstCategories.Focus();
        }

        private void lstCategories_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_suppressEvents)
                return;
            // ItemCheck fires before the item's checked state changes, so the rebuild is posted to
            // run afterwards; run inline, SelectedCategories would still see the old state.
            BeginInvoke((Action)(() => RebuildGrid()));
        }

        private void CollectionCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads the category list with every category checked, so categories the user had
            // unchecked are checked again, then rebuilds.
            RefreshCategories();
            RebuildGrid();
        }

        private void SizeRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the radio raises CheckedChanged on both buttons; only the newly checked one
            // triggers the rebuild, so it runs once.
            if (((RadioButton)sender).Checked)
                RebuildGrid();
        }

        private void txtSearch_TextWaitEnded(string text, int decimals)
        {
            RebuildGrid();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AcceptSelection();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private IEnumerable<string> SelectedCollections()
        {
            var list = new List<string>();
            if (chkColored.Checked) list.Add("Colored");
            if (chkDevAV.Checked) list.Add("DevAV");
            return list;
        }

        private IEnumerable<string> SelectedCategories()
        {
            var list = new List<string>();
            for (var i = 0; i < lstCategories.Items.Count; i++)
            {
                if (lstCategories.GetItemChecked(i))
                    list.Add(lstCategories.Items[i].ToString());
            }
            return list;
        }

        private string SelectedSizeSuffix()
        {
            // Any state other than 16x16 checked falls back to the 32x32 files.
            return rad16x16.Checked ? "16x16" : "32x32";
        }

        /// <summary>
        /// Fills the list with every category checked and sets Select All, keeping the flag raised
        /// so neither change starts a rebuild; callers rebuild afterwards.
        /// </summary>
        private void RefreshCategories()
        {
            _suppressEvents = true;
            try
            {
                lstCategories.Items.Clear();
                foreach (var cat in IconGalleryCatalog.GetCategories(SelectedCollections()))
                    lstCategories.Items.Add(cat, true);
                chkSelectAllCategories.Checked = true;
            }
            finally
            {
                _suppressEvents = false;
            }
        }

        /// <summary>
        /// Returns null when the file cannot be loaded, and the tile then draws only its background
        /// and border.
        /// </summary>
        private Image GetCachedImage(IconGalleryItem icon)
        {
            Image img;
            if (_imageCache.TryGetValue(icon.FullPath, out img))
                return img;
            try
            {
                img = Image.FromFile(icon.FullPath);
            }
            catch (Exception)
            {
                return null;
            }
            _imageCache[icon.FullPath] = img;
            return img;
        }

        /// <summary>
        /// Callers request indices in ascending order from zero, so a new tile appended to the pool
        /// lands at the requested index and in the same order inside flowGrid.
        /// </summary>
        private IconTile GetPooledTile(int index)
        {
            if (index < _tilePool.Count)
                return _tilePool[index];
            var tile = new IconTile();
            tile.Click += Tile_Click;
            tile.DoubleClick += Tile_DoubleClick;
            _tilePool.Add(tile);
            flowGrid.Controls.Add(tile);
            return tile;
        }

        /// <summary>
        /// Runs the catalog query again, clamps the page, fills the pooled tiles and updates the
        /// labels and buttons. With 250 matches, totalPages is 3; page 2 shows items 200–249 and
        /// hides tiles 50–99. With no matches, totalPages is 1 and both paging buttons are
        /// disabled.
        /// </summary>
        private void RebuildGrid(bool resetPage = true)
        {
            if (resetPage)
                _currentPage = 0;

            flowGrid.SuspendLayout();

            // Reads the selected item before tile tags are overwritten; the selection survives
            // only if the same RelativePath appears on the new page.
            IconGalleryItem selectedItem = _selectedTile != null ? (IconGalleryItem)_selectedTile.Tag : null;
            _selectedTile = null;
            var items = IconGalleryCatalog.GetIcons(SelectedCollections(), SelectedCategories(), SelectedSizeSuffix(), txtSearch.Text);

            var totalPages = Math.Max(1, (int)Math.Ceiling(items.Count / (double)PageSize));
            // Keeps the page valid after filters shrink the result, for example page 4 of a result
            // that now has 2 pages becomes page 1.
            _currentPage = Math.Max(0, Math.Min(_currentPage, totalPages - 1));

            var page = items.Skip(_currentPage * PageSize).Take(PageSize).ToList();

            for (var i = 0; i < page.Count; i++)
            {
                var item = page[i];
                var tile = GetPooledTile(i);
                tile.Tag = item;
                tile.IconImage = GetCachedImage(item);
                tile.Selected = selectedItem != null && selectedItem.RelativePath == item.RelativePath;
                if (tile.Selected) _selectedTile = tile;
                _tileToolTip.SetToolTip(tile, item.Name);
                tile.Visible = true;
                tile.Invalidate();
            }

            for (var i = page.Count; i < _tilePool.Count; i++)
            {
                _tilePool[i].Visible = false;
                // Clearing Tag keeps hidden tiles from holding items of an earlier result.
                _tilePool[i].Tag = null;
            }

            lblResultCount.Text = Localizer2.GetString("IconPickerDialog.status.ResultCount", "Filter results: {0} icons", items.Count);
            lblPageInfo.Text = Localizer2.GetString("IconPickerDialog.status.PageInfo", "Page {0} of {1}", _currentPage + 1, totalPages);
            // Prev is enabled only after the first page and Next only before the last, so the
            // handlers never step past the ends in normal use.
            btnPrevPage.Enabled = _currentPage > 0;
            btnNextPage.Enabled = _currentPage < totalPages - 1;

            flowGrid.ResumeLayout();
        }

        private void AcceptSelection()
        {
            // Without a selection a message is shown and the dialog stays open.
            if (_selectedTile == null)
            {
                XtraMessageBox.Show(this, Localizer2.GetString("IconPickerDialog.msg.SelectIcon", "Select an icon first."), Localizer2.GetString("IconPickerDialog.msg.Title", "Choose Icon"));
                return;
            }
            var item = (IconGalleryItem)_selectedTile.Tag;
            SelectedIconRelativePath = item.RelativePath;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlFilters = new Panel();
            lstCategories = new CheckedListBox();
            grpCollection = new GroupBox();
            chkDevAV = new CheckBox();
            chkColored = new CheckBox();
            grpSize = new GroupBox();
            rad32x32 = new RadioButton();
            rad16x16 = new RadioButton();
            lblCategories = new Label();
            chkSelectAllCategories = new CheckBox();
            pnlRight = new Panel();
            flowGrid = new FlowLayoutPanel();
            pnlPaging = new Panel();
            lblResultCount = new Label();
            btnNextPage = new SimpleButton();
            lblPageInfo = new Label();
            btnPrevPage = new SimpleButton();
            pnlSearch = new Panel();
            txtSearch = new WaitTextBox();
            lblSearch = new Label();
            pnlButtons = new Panel();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            pnlFilters.SuspendLayout();
            grpCollection.SuspendLayout();
            grpSize.SuspendLayout();
            pnlRight.SuspendLayout();
            pnlPaging.SuspendLayout();
            pnlSearch.SuspendLayout();
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // pnlFilters
            // 
            pnlFilters.Controls.Add(lstCategories);
            pnlFilters.Controls.Add(grpCollection);
            pnlFilters.Controls.Add(grpSize);
            pnlFilters.Controls.Add(lblCategories);
            pnlFilters.Controls.Add(chkSelectAllCategories);
            pnlFilters.Dock = DockStyle.Left;
            pnlFilters.Location = new Point(0, 0);
            pnlFilters.Name = "pnlFilters";
            pnlFilters.Padding = new Padding(8);
            pnlFilters.Size = new Size(230, 661);
            pnlFilters.TabIndex = 0;
            // 
            // lstCategories
            // 
            lstCategories.CheckOnClick = true;
            lstCategories.Dock = DockStyle.Fill;
            lstCategories.FormattingEnabled = true;
            lstCategories.Location = new Point(8, 52);
            lstCategories.Name = "lstCategories";
            lstCategories.Size = new Size(214, 441);
            lstCategories.TabIndex = 2;
            lstCategories.ItemCheck += lstCategories_ItemCheck;
            lstCategories.MouseDown += lstCategories_MouseDown;
            // 
            // grpCollection
            // 
            grpCollection.Controls.Add(chkDevAV);
            grpCollection.Controls.Add(chkColored);
            grpCollection.Dock = DockStyle.Bottom;
            grpCollection.Location = new Point(8, 493);
            grpCollection.Name = "grpCollection";
            grpCollection.Size = new Size(214, 80);
            grpCollection.TabIndex = 4;
            grpCollection.TabStop = false;
            grpCollection.Text = "Collection";
            // 
            // chkDevAV
            // 
            chkDevAV.Checked = true;
            chkDevAV.CheckState = CheckState.Checked;
            chkDevAV.Location = new Point(12, 48);
            chkDevAV.Name = "chkDevAV";
            chkDevAV.Size = new Size(120, 24);
            chkDevAV.TabIndex = 1;
            chkDevAV.Text = "DevAV";
            chkDevAV.CheckedChanged += CollectionCheck_CheckedChanged;
            // 
            // chkColored
            // 
            chkColored.Checked = true;
            chkColored.CheckState = CheckState.Checked;
            chkColored.Location = new Point(12, 24);
            chkColored.Name = "chkColored";
            chkColored.Size = new Size(120, 24);
            chkColored.TabIndex = 0;
            chkColored.Text = "Colored";
            chkColored.CheckedChanged += CollectionCheck_CheckedChanged;
            // 
            // grpSize
            // 
            grpSize.Controls.Add(rad32x32);
            grpSize.Controls.Add(rad16x16);
            grpSize.Dock = DockStyle.Bottom;
            grpSize.Location = new Point(8, 573);
            grpSize.Name = "grpSize";
            grpSize.Size = new Size(214, 80);
            grpSize.TabIndex = 3;
            grpSize.TabStop = false;
            grpSize.Text = "Size";
            // 
            // rad32x32
            // 
            rad32x32.Checked = true;
            rad32x32.Location = new Point(12, 48);
            rad32x32.Name = "rad32x32";
            rad32x32.Size = new Size(100, 24);
            rad32x32.TabIndex = 1;
            rad32x32.TabStop = true;
            rad32x32.Text = "32x32";
            rad32x32.CheckedChanged += SizeRadio_CheckedChanged;
            // 
            // rad16x16
            // 
            rad16x16.Location = new Point(12, 24);
            rad16x16.Name = "rad16x16";
            rad16x16.Size = new Size(100, 24);
            rad16x16.TabIndex = 0;
            rad16x16.Text = "16x16";
            rad16x16.CheckedChanged += SizeRadio_CheckedChanged;
            // 
            // lblCategories
            // 
            lblCategories.Dock = DockStyle.Top;
            lblCategories.Location = new Point(8, 32);
            lblCategories.Name = "lblCategories";
            lblCategories.Size = new Size(214, 20);
            lblCategories.TabIndex = 0;
            lblCategories.Text = "Categories";
            // 
            // chkSelectAllCategories
            // 
            chkSelectAllCategories.Checked = true;
            chkSelectAllCategories.CheckState = CheckState.Checked;
            chkSelectAllCategories.Dock = DockStyle.Top;
            chkSelectAllCategories.Location = new Point(8, 8);
            chkSelectAllCategories.Name = "chkSelectAllCategories";
            chkSelectAllCategories.Size = new Size(214, 24);
            chkSelectAllCategories.TabIndex = 1;
            chkSelectAllCategories.Text = "Select All";
            chkSelectAllCategories.CheckedChanged += chkSelectAllCategories_CheckedChanged;
            // 
            // pnlRight
            // 
            pnlRight.Controls.Add(flowGrid);
            pnlRight.Controls.Add(pnlPaging);
            pnlRight.Controls.Add(pnlSearch);
            pnlRight.Dock = DockStyle.Fill;
            pnlRight.Location = new Point(230, 0);
            pnlRight.Name = "pnlRight";
            pnlRight.Size = new Size(692, 661);
            pnlRight.TabIndex = 1;
            // 
            // flowGrid
            // 
            flowGrid.AutoScroll = true;
            flowGrid.Dock = DockStyle.Fill;
            flowGrid.Location = new Point(0, 36);
            flowGrid.Name = "flowGrid";
            flowGrid.Padding = new Padding(8);
            flowGrid.Size = new Size(692, 589);
            flowGrid.TabIndex = 1;
            // 
            // pnlPaging
            // 
            pnlPaging.Controls.Add(lblResultCount);
            pnlPaging.Controls.Add(btnNextPage);
            pnlPaging.Controls.Add(lblPageInfo);
            pnlPaging.Controls.Add(btnPrevPage);
            pnlPaging.Dock = DockStyle.Bottom;
            pnlPaging.Location = new Point(0, 625);
            pnlPaging.Name = "pnlPaging";
            pnlPaging.Size = new Size(692, 36);
            pnlPaging.TabIndex = 2;
            // 
            // lblResultCount
            // 
            lblResultCount.Location = new Point(8, 11);
            lblResultCount.Name = "lblResultCount";
            lblResultCount.Size = new Size(260, 20);
            lblResultCount.TabIndex = 0;
            lblResultCount.Text = "Filter results: 0 icons";
            // 
            // btnNextPage
            // 
            btnNextPage.Location = new Point(496, 7);
            btnNextPage.Name = "btnNextPage";
            btnNextPage.Size = new Size(64, 23);
            btnNextPage.TabIndex = 3;
            btnNextPage.Text = "Next ▶";
            btnNextPage.Click += btnNextPage_Click;
            // 
            // lblPageInfo
            // 
            lblPageInfo.Location = new Point(390, 11);
            lblPageInfo.Name = "lblPageInfo";
            lblPageInfo.Size = new Size(100, 20);
            lblPageInfo.TabIndex = 2;
            lblPageInfo.Text = "Page 1 of 1";
            lblPageInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnPrevPage
            // 
            btnPrevPage.Location = new Point(320, 7);
            btnPrevPage.Name = "btnPrevPage";
            btnPrevPage.Size = new Size(64, 23);
            btnPrevPage.TabIndex = 1;
            btnPrevPage.Text = "◀ Prev";
            btnPrevPage.Click += btnPrevPage_Click;
            // 
            // pnlSearch
            // 
            pnlSearch.Controls.Add(txtSearch);
            pnlSearch.Controls.Add(lblSearch);
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Location = new Point(0, 0);
            pnlSearch.Name = "pnlSearch";
            pnlSearch.Size = new Size(692, 36);
            pnlSearch.TabIndex = 0;
            // 
            // txtSearch
            // 
            txtSearch.DefaultImage = ImageResources.ResourceIcon41();
            txtSearch.ImageStretched = true;
            txtSearch.Location = new Point(64, 7);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(300, 21);
            txtSearch.StepInterval = 50;
            txtSearch.TabIndex = 1;
            txtSearch.WaitTime = 0.2f;
            txtSearch.TextWaitEnded += txtSearch_TextWaitEnded;
            // 
            // lblSearch
            // 
            lblSearch.Location = new Point(8, 10);
            lblSearch.Name = "lblSearch";
            lblSearch.Size = new Size(50, 20);
            lblSearch.TabIndex = 0;
            lblSearch.Text = "Search:";
            // 
            // pnlButtons
            // 
            pnlButtons.Controls.Add(btnOK);
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Location = new Point(0, 661);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(922, 44);
            pnlButtons.TabIndex = 2;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(604, 10);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(90, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(700, 10);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(90, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;
            // 
            // IconPickerDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(922, 705);
            Controls.Add(pnlRight);
            Controls.Add(pnlFilters);
            Controls.Add(pnlButtons);
            IconOptions.SvgImage = ImageResources.ResourceIcon40();
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "IconPickerDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Choose Icon";
            pnlFilters.ResumeLayout(false);
            grpCollection.ResumeLayout(false);
            grpSize.ResumeLayout(false);
            pnlRight.ResumeLayout(false);
            pnlPaging.ResumeLayout(false);
            pnlSearch.ResumeLayout(false);
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Fixed 48x48 owner-drawn square with a 2-pixel margin, showing one icon and a selection
    /// border; IconPickerDialog handles its click events.
    /// </summary>
    internal class IconTile : Control
    {
        public Image IconImage { get; set; }
        public bool Selected { get; set; }

        public IconTile()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Width = 48;
            Height = 48;
            Margin = new Padding(2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Window, ClientRectangle);
            if (IconImage != null)
            {
                // An image with either side outside 24–40 pixels is scaled to fit: a 16x16 image
                // gets scale 3 and fills the 48x48 tile, and a 64x32 image gets scale 0.75 and is
                // drawn 48x24 at offset (0,12). A 32x32 image is drawn at native size at offset
                // (8,8).
                if (IconImage.Width > 40 || IconImage.Height > 40 || IconImage.Width < 24 || IconImage.Height < 24)
                {
                    // Aspect-preserved fit scaling for all off-target sources.
                    var scale = Math.Min((float)Width / IconImage.Width, (float)Height / IconImage.Height);
                    var w = (int)(IconImage.Width * scale);
                    var h = (int)(IconImage.Height * scale);
                    e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    e.Graphics.DrawImage(IconImage, (Width - w) / 2, (Height - h) / 2, w, h);
                }
                else
                {
                    // Native size (24-40px) — direct draw preserves pixel-perfect look.
                    var x = (Width - IconImage.Width) / 2;
                    var y = (Height - IconImage.Height) / 2;
                    e.Graphics.DrawImage(IconImage, x, y, IconImage.Width, IconImage.Height);
                }
            }
            // The selected tile gets a 2-pixel highlight border, and other tiles a 1-pixel dark
            // border.
            using (var pen = new Pen(Selected ? SystemColors.Highlight : SystemColors.ControlDark, Selected ? 2 : 1))
            {
                // DrawRectangle includes its right and bottom edges, so Width-1 and Height-1 keep
                // the border inside the control.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
