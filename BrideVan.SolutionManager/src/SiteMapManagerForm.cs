/*
 * Edits the CRM site map from a WinForms panel so that one navigation Area with Id "ZalbeRio" can
 * be added, moved, retitled or removed. GetSiteMapXml fetches the site map record, parses its XML,
 * copies the Area elements into a list and sets the on-screen state through UpdateDisplay. The
 * Add/Update and Remove handlers change that list, rebuild the SiteMap root from it and save
 * through a BackgroundWorker while a modal progress dialog blocks the UI thread. The list, the
 * parsed document, the fetched record and the flags zalberioElementInSiteMap and siteMapSaved are
 * the state shared between these steps.
 */
#region console

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

#endregion

using System.IO;

namespace BrideVan.SolutionManager
{
    internal class SiteMapManagerForm : Form
    {
        #region Private Fields

        /// <summary>
        /// Working copy of the SiteMap's Area elements in document order; list index equals
        /// navigation position minus one, and the saved XML is rebuilt from this list.
        /// </summary>
        private readonly List<XElement> areaElementsInSiteMap = new List<XElement>();

        private Controller controller;
        /// <summary>
        /// The record returned by the last fetch; bw_DoWork writes the rebuilt XML back into this
        /// same object before saving it.
        /// </summary>
        private Microsoft.Xrm.Sdk.Entity siteMap = new Microsoft.Xrm.Sdk.Entity();
        private XDocument siteMapXML = new XDocument();

        /// <summary>
        /// Modal dialog shown while the save runs; the worker's completed handler hides it, which
        /// lets UpdateSiteMap return.
        /// </summary>
        private DownloadProgress siteMapUpdateProgress = new DownloadProgress();

        /// <summary>
        /// Set only by UpdateDisplay; it decides whether Add/Update inserts a new area or replaces
        /// the existing one.
        /// </summary>
        private bool zalberioElementInSiteMap;
        /// <summary>
        /// Set when a connection is made and cleared on the next activation after a reload, so the
        /// site map is fetched once per connection.
        /// </summary>
        private bool refreshRequired;
        /// <summary>
        /// Written on the worker thread and read by the caller after the progress dialog closes;
        /// false means the display is left unchanged.
        /// </summary>
        private bool siteMapSaved;

        #endregion

        #region Designer Fields

        private IContainer components;
        private Panel pnlHeader;
        private Panel panel1;
        private Label lblTitle;
        private PictureBox pictureBox1;
        private Label lblSpecifyPosition;
        private Label lblDescription;
        private Label lblPosition;
        private NumericUpDown numZalbeRioPosition;
        private Button btnRemove;
        private Button btnAddUpdate;
        private Label lblInfo;
        private Label label1;
        private PictureBox pictureBox2;
        private Label label2;
        private Label label3;
        private GroupBox grpNavigation;
        private Label lblNavigation;
        private ComboBox cmbAreaTitle;
        private Label label4;
        private Label label5;
        private ComboBox cmbGroupTitle;
        private Label label6;
        private ComboBox cmbSubAreaTitle;
        private Label label7;
        private Label label8;
        private Button btnSitemapDefaults;

        #endregion

        #region Initialization

        public SiteMapManagerForm(Controller controller)
        {
            // Any exception here is shown to the user and swallowed, so the form can exist without
            // its controller events wired up.
            try
            {
                InitializeComponent();

                this.controller = controller;
                this.controller.ConnectivityUpdate += controller_ConnectivityUpdate;
                this.controller.ModalModeChanged += controller_ModalModeChanged;
                this.controller.VerbPublished += controller_VerbPublished;
            }
            catch (Exception ex)
            {
                ApplicationExceptionHandlers.DisplayException(ex);
            }
        }

        #endregion

        #region Controller

        private void controller_VerbPublished(object sender, VerbPublishedEventArgs e)
        {
        }

        private void controller_ModalModeChanged(object sender, ModalModeChangedEventArgs e)
        {
        }

        private void controller_ConnectivityUpdate(object sender, ConnectivityUpdateEventArgs e)
        {
            // On each new connection the title combos are reset to one default entry at index 0,
            // which btnSitemapDefaults_Click relies on; titles found in the site map are appended
            // later by GetSiteMapXml.
            if (e.ConnectivityState == AppConnectivity.Connected)
            {
                refreshRequired = true;            
                
                //Init
                cmbAreaTitle.Items.Clear();
                cmbAreaTitle.Items.Add("Paribus");
                cmbAreaTitle.SelectedIndex = 0;

                cmbGroupTitle.Items.Clear();
                cmbGroupTitle.Items.Add("Paribus Interactive™");
                cmbGroupTitle.SelectedIndex = 0;

                cmbSubAreaTitle.Items.Clear();
                cmbSubAreaTitle.Items.Add("Enhanced Search");
                cmbSubAreaTitle.SelectedIndex = 0;
            }
        }

        #endregion

        #region Events

        private void SiteMapManagerForm_Activated(object sender, EventArgs e)
        {
            // The reload passes true so the combos and position show the values stored in the
            // newly connected system.
            if (refreshRequired)
            {
                GetSiteMapXml(true);
                refreshRequired = false;
            }

            UpdateStatus();
        }

        private void SiteMapManagerForm_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                UpdateStatus();
            }
        }

        private void SiteMapManagerForm_Load(object sender, EventArgs e)
        {
            UpdateStatus();
            GetSiteMapXml(true);
        }

        /// <summary>
        /// Restores the defaults added by the connectivity handler; setting SelectedIndex 0 throws
        /// if a combo is still empty, which is the case before any connection.
        /// </summary>
        private void btnSitemapDefaults_Click(object sender, EventArgs e)
        {
            cmbAreaTitle.SelectedIndex = 0;
            cmbGroupTitle.SelectedIndex = 0;
            cmbSubAreaTitle.SelectedIndex = 0;
        }

        private void btnAddUpdate_Click(object sender, EventArgs e)
        {
            // The combos accept typed text, so each title is checked for emptiness; the first
            // empty one gets focus and a beep, and nothing is saved.
            if (String.IsNullOrEmpty(cmbAreaTitle.Text))
            {
                cmbAreaTitle.Focus();
                Console.Beep();

                return;
            }

            if (String.IsNullOrEmpty(cmbGroupTitle.Text))
            {
                cmbGroupTitle.Focus();
                Console.Beep();

                return;
            }

            if (String.IsNullOrEmpty(cmbSubAreaTitle.Text))
            {
                cmbSubAreaTitle.Focus();
                Console.Beep();

                return;
            }

            //Ensure we have the latest data
            GetSiteMapXml(false);

            if (zalberioElementInSiteMap)
            {
                //Update
                UpdateZalbeRioElement(cmbAreaTitle.Text, cmbGroupTitle.Text, cmbSubAreaTitle.Text);
            }
            else if (!zalberioElementInSiteMap)
            {
                //Add New
                AddZalbeRioElement(cmbAreaTitle.Text, cmbGroupTitle.Text, cmbSubAreaTitle.Text);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            //Ensure we have the latest data
            GetSiteMapXml(true);

            if (zalberioElementInSiteMap)
            {
                //Remove
                RemoveZalbeRioElement();
            }
        }

        #endregion

        public void FormSectionChangeTo()
        {
        }

        #region Local Methods

        private void UpdateStatus()
        {
            // Points the shared info panel at the page for this section and releases modal mode
            // whenever the form is shown or re-enabled.
            controller.InfoPanelNavigate(SolutionManagerHelpers.GetWebResourcesURL("SiteMap"));
            controller.ModalMode = false;
        }

        /// <summary>
        /// The save happens before the display changes; if the save fails the list holds the new
        /// area but the screen still shows the previous state.
        /// </summary>
        private void AddZalbeRioElement(string AreaTitle, string GroupTitle, string SubAreaTitle)
        {
            //Add new
            AddNewZalbeRioElementToList(AreaTitle, GroupTitle, SubAreaTitle);

            //Clear existing & Add Paribus element back in its place
            ReplaceSiteMapNodesWithElementsInList();

            //Update CRM site map
            UpdateSiteMap();

            //Update Display, unless the site map could not be saved
            if (siteMapSaved)
                UpdateDisplay((int)numZalbeRioPosition.Value, UpdateType.Added);
        }

        /// <summary>
        /// The old area is removed first so the list shrinks by one before the insert, which keeps
        /// position-minus-one a valid index: with four areas including the existing one, Maximum is
        /// 4, the list drops to 3 and index 3 appends.
        /// </summary>
        private void UpdateZalbeRioElement(string AreaTitle, string GroupTitle, string SubAreaTitle)
        {
            //Remove existsing "ZalbeRio" element from List
            RemoveZalbeRioElementFromList();

            //Add new
            AddNewZalbeRioElementToList(AreaTitle, GroupTitle, SubAreaTitle);

            //Clear existing & Add Paribus element back in its place
            ReplaceSiteMapNodesWithElementsInList();

            //Update CRM site map
            UpdateSiteMap();

            //Update Display, unless the site map could not be saved
            if (siteMapSaved)
                UpdateDisplay((int)numZalbeRioPosition.Value, UpdateType.Updated);
        }

        private void AddNewZalbeRioElementToList(string AreaTitle, string GroupTitle, string SubAreaTitle)
        {
            //"ZalbeRio" element missing from list and CRM site map
            //so we just add it

            XElement newZalbeRioElement;

            // Versions 7.1 and any major version 8 or above get an Area without a Url, ShowGroups
            // "true" and larger area icon; anything else, such as 7.0 or 6.x, takes the second
            // branch, where the Area itself carries the Url and ShowGroups is "false".
            if ((Unity.ActiveConnection.CRMVersion.Major == 7 && Unity.ActiveConnection.CRMVersion.Minor == 1) || Unity.ActiveConnection.CRMVersion.Major >= 8)
            {
                //CRM 2016
                //Create new "Area" element
                newZalbeRioElement =
                    new XElement("Area",
                        new XAttribute("Id", "ZalbeRio"),
                        new XAttribute("Icon", "$webresource:qgpbi_img_search64.png"),
                        new XAttribute("Title", AreaTitle),
                        new XAttribute("ShowGroups", "true"));

                //Create a new "Group" element
                XElement newZalbeRioGroupElement =
                    new XElement("Group",
                        new XAttribute("Id", "SearchItems"),
                        new XAttribute("Title", GroupTitle),
                        new XAttribute("IsProfile", "false"));

                //Add "Group" element to "Area" element
                newZalbeRioElement.Add(newZalbeRioGroupElement);

                //Create a new "SubArea" element
                XElement newZalbeRioSubAreaElement =
                    new XElement("SubArea",
                        new XAttribute("Id", "nav_paribussearch"),
                        new XAttribute("Icon", "$webresource:qgpbi_img_search32.png"),
                        new XAttribute("Url", "$webresource:qgpbi_html_pbisearch.html"),
                        new XAttribute("Title", SubAreaTitle),
                        new XAttribute("AvailableOffline", "false"),
                        new XAttribute("PassParams", "false"));

                //Add "SubArea" subelement to "Group" element
                newZalbeRioElement.Element("Group").Add(newZalbeRioSubAreaElement);

                //Add new "ZalbeRio" element to list
                areaElementsInSiteMap.Insert((int)numZalbeRioPosition.Value - 1, newZalbeRioElement);
            }
            else
            {
                //CRM 2015
                //Create new "Area" element
                newZalbeRioElement =
                    new XElement("Area",
                        new XAttribute("Id", "ZalbeRio"),
                        new XAttribute("Url", "$webresource:qgpbi_html_pbisearch.html"),
                        new XAttribute("Icon", "$webresource:qgpbi_img_search32.png"),
                        new XAttribute("Title", AreaTitle),
                        new XAttribute("ShowGroups", "false"));

                //Create a new "Group" element
                XElement newZalbeRioGroupElement =
                    new XElement("Group",
                        new XAttribute("Id", "SearchItems"),
                        new XAttribute("Title", GroupTitle),
                        new XAttribute("IsProfile", "false"));

                //Add "Group" element to "Area" element
                newZalbeRioElement.Add(newZalbeRioGroupElement);

                //Create a new "SubArea" element
                XElement newZalbeRioSubAreaElement =
                    new XElement("SubArea",
                        new XAttribute("Id", "nav_search"),
                        new XAttribute("Icon", "$webresource:qgpbi_img_search32.png"),
                        new XAttribute("Url", "$webresource:qgpbi_html_pbisearch.html"),
                        new XAttribute("Title", SubAreaTitle),
                        new XAttribute("AvailableOffline", "false"),
                        new XAttribute("PassParams", "false"));

                //Add "SubArea" subelement to "Group" element
                newZalbeRioElement.Element("Group").Add(newZalbeRioSubAreaElement);

                //Add new "ZalbeRio" element to list
                areaElementsInSiteMap.Insert((int)numZalbeRioPosition.Value - 1, newZalbeRioElement);
            }
        }

        /// <summary>
        /// The item is dropped from the list and the rebuilt site map is saved. The display is then
        /// reset to the not-found state, unless the save failed.
        /// </summary>
        private void RemoveZalbeRioElement()
        {
            //"ZalbeRio" element exists in list (and CRM site map)so go ahead and remove it

            //Remove "ZalbeRio" element from list
            RemoveZalbeRioElementFromList();

            //Clear existing & Add Paribus element back in its place
            ReplaceSiteMapNodesWithElementsInList();

            //Update CRM site map
            UpdateSiteMap();

            //Update Display, unless the site map could not be saved
            if (siteMapSaved)
                UpdateDisplay(-1, UpdateType.Removed);
        }

        /// <summary>
        /// ShowDialog blocks here until bw_RunWorkerCompleted hides the dialog, so callers read
        /// siteMapSaved only after the save attempt has ended.
        /// </summary>
        private void UpdateSiteMap()
        {
            BackgroundWorker bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.RunWorkerAsync();

            if (siteMapUpdateProgress == null)
            {
                siteMapUpdateProgress = new DownloadProgress();
            }

            siteMapUpdateProgress.Description = "Updating Microsoft Dynamics 365/CRM Site Map...";
            siteMapUpdateProgress.ShowDialog(this);
        }

        /// <summary>
        /// Only Area elements were copied into the list, so any other child of the root SiteMap
        /// element is dropped by RemoveNodes and not restored; the root element must exist or the
        /// call throws.
        /// </summary>
        private void ReplaceSiteMapNodesWithElementsInList()
        {
            //Clear existing
            siteMapXML.Element("SiteMap").RemoveNodes();

            //Add elements in List back into site map
            foreach (XElement areaElement in areaElementsInSiteMap)
            {
                // RemoveNodes has detached each element, so Add attaches the list's elements in
                // list order and list order becomes the saved order.
                siteMapXML.Element("SiteMap").Add(areaElement);
            }
        }

        private void RemoveZalbeRioElementFromList()
        {
            // Walking backwards lets RemoveAt run inside the loop without skipping the element
            // that would shift into the removed slot. Every area whose Id is "ZalbeRio" is removed, not
            // just the first.
            for (var index = areaElementsInSiteMap.Count - 1; index >= 0; index--)
            {
                // Every Area must carry an Id attribute, otherwise Attribute returns null and
                // reading Value throws.
                if (areaElementsInSiteMap[index].Attribute("Id").Value == "ZalbeRio")
                    areaElementsInSiteMap.RemoveAt(index);
            }
        }

        /// <summary>
        /// Runs on a worker thread; the whole document is serialised into the fetched record's
        /// sitemapxml attribute and sent in one update call.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                siteMap["sitemapxml"] = siteMapXML.ToString();
                SolutionManagerHelpers.CRMApps.UpdateAppSiteMap(siteMap);
                siteMapSaved = true;
            }
            catch (Exception)
            {
                siteMapSaved = false;
                MessageBox.Show("A problem was encountered when attempting to update the site map.",
                    "Error Updating Site Map", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (siteMapUpdateProgress != null)
            {
                siteMapUpdateProgress.Hide();
            }
        }

        /// <summary>
        /// Must run before any add, update or remove so the list, document and record come from the
        /// server; SetDefaultComboSelection decides whether stored titles and position replace the
        /// user's current choices.
        /// </summary>
        private void GetSiteMapXml(bool SetDefaultComboSelection)
        {
            siteMap = SolutionManagerHelpers.CRMApps.GetAppSiteMap();
            var xr = new XmlTextReader(new StringReader(siteMap["sitemapxml"].ToString()));
            // DTD declarations in the stored XML are skipped instead of being processed.
            xr.DtdProcessing = DtdProcessing.Ignore;

            siteMapXML = XDocument.Load(xr);

            // Cleared so the list mirrors only the newly parsed document and holds its live
            // elements.
            areaElementsInSiteMap.Clear();

            using (IEnumerator<XElement> enumerator = siteMapXML.Element("SiteMap").Elements("Area").GetEnumerator())
            {
                while (enumerator.MoveNext())
                {

                    XElement siteMapElement = enumerator.Current;
                    if (siteMapElement != null)
                        areaElementsInSiteMap.Add(siteMapElement);
                }
            }

            // Only the first area with Id "ZalbeRio" is read, because the method returns as soon as it
            // is found. Its Title attributes and its first Group and SubArea must exist, or the
            // reads below throw.
            for (int index = 0; index < areaElementsInSiteMap.Count(); index++)
            {
                //Does "ZalbeRio" element exist in site map?
                if (areaElementsInSiteMap[index].Attribute("Id").Value == "ZalbeRio")
                {
                    string existingZalbeRioAreaTitle = areaElementsInSiteMap[index].Attribute("Title").Value;
                    string existingZalbeRioGroupTitle = areaElementsInSiteMap[index].Element("Group").Attribute("Title").Value;
                    string existingZalbeRioSubAreaTitle = areaElementsInSiteMap[index].Element("Group").Element("SubArea").Attribute("Title").Value;

                    // A stored title is appended only when not already present and is selected
                    // only in that case; a stored title equal to the default leaves the default at
                    // index 0 selected.
                    if (!cmbAreaTitle.Items.Contains(existingZalbeRioAreaTitle))
                    {
                        cmbAreaTitle.Items.Add(existingZalbeRioAreaTitle);

                        if (SetDefaultComboSelection)
                            cmbAreaTitle.SelectedItem = existingZalbeRioAreaTitle;
                    }

                    if (!cmbGroupTitle.Items.Contains(existingZalbeRioGroupTitle))
                    {
                        cmbGroupTitle.Items.Add(existingZalbeRioGroupTitle);

                        if (SetDefaultComboSelection)
                            cmbGroupTitle.SelectedItem = existingZalbeRioGroupTitle;
                    }
                    if (!cmbSubAreaTitle.Items.Contains(existingZalbeRioSubAreaTitle))
                    {
                        cmbSubAreaTitle.Items.Add(existingZalbeRioSubAreaTitle);

                        if (SetDefaultComboSelection)
                            cmbSubAreaTitle.SelectedItem = existingZalbeRioSubAreaTitle;
                    }


                    //"ZalbeRio" element exists in list
                    UpdateDisplay(index + 1, UpdateType.Added);
                    // The position shown is the area's own, except when refreshing before an
                    // update, where it is the position the user chose.
                    if (SetDefaultComboSelection)
                        numZalbeRioPosition.Value = index + 1;

                    return;
                }
            }

            // Reached when no Area has Id "ZalbeRio", including an empty site map, where Maximum
            // becomes 1.
            UpdateDisplay(-1, UpdateType.Removed);
        }

        /// <summary>
        /// The position is used only in the message text. For Removed, callers pass -1, which is
        /// ignored.
        /// </summary>
        private void UpdateDisplay(int position, UpdateType type)
        {
            // Besides the message, this sets the spinner limit, button caption, Remove
            // availability and the flag that chooses between add and update.
            if (type == UpdateType.Added || type == UpdateType.Updated)
            {
                //"ZalbeRio" element exists
                lblInfo.Text = string.Format(
                    "Paribus menu item exists within the Microsoft Dynamics 365/CRM navigation bar, {0}at position {1}.",
                    Environment.NewLine, position);

                // When the item is already present it occupies one of the slots, so the highest
                // position equals the area count; with four areas including "ZalbeRio", positions run 1
                // to 4.
                numZalbeRioPosition.Maximum = areaElementsInSiteMap.Count;
                btnAddUpdate.Text = "Update";
                btnRemove.Enabled = true;
                zalberioElementInSiteMap = true;
            }
            else if (type == UpdateType.Removed)
            {
                //"ZalbeRio" element does not exist
                lblInfo.Text = "Paribus menu item not found within the Microsoft Dynamics 365/CRM navigation bar.";
                // When absent, one extra slot is allowed so the new area can be appended: with
                // three areas, positions run 1 to 4, and 4 inserts at index 3, the end.
                numZalbeRioPosition.Maximum = areaElementsInSiteMap.Count + 1;
                btnAddUpdate.Text = "Add";
                btnRemove.Enabled = false;
                zalberioElementInSiteMap = false;
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // The designer container may be null, so it is disposed only when present.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header, explanatory labels and the navigation group with the title combos,
        /// position spinner and buttons, and wires the click, Load, Activated and EnabledChanged
        /// handlers used above; the spinner is read-only with Minimum 1, so positions change only
        /// through its arrows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SiteMapManagerForm));
            pnlHeader = new Panel();
            label1 = new Label();
            panel1 = new Panel();
            lblTitle = new Label();
            pictureBox1 = new PictureBox();
            lblSpecifyPosition = new Label();
            lblDescription = new Label();
            lblPosition = new Label();
            numZalbeRioPosition = new NumericUpDown();
            btnRemove = new Button();
            btnAddUpdate = new Button();
            lblInfo = new Label();
            pictureBox2 = new PictureBox();
            label2 = new Label();
            label3 = new Label();
            grpNavigation = new GroupBox();
            cmbSubAreaTitle = new ComboBox();
            cmbGroupTitle = new ComboBox();
            cmbAreaTitle = new ComboBox();
            lblNavigation = new Label();
            label7 = new Label();
            label8 = new Label();
            label4 = new Label();
            label6 = new Label();
            label5 = new Label();
            btnSitemapDefaults = new Button();
            pnlHeader.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)numZalbeRioPosition).BeginInit();
            ((ISupportInitialize)pictureBox2).BeginInit();
            grpNavigation.SuspendLayout();
            SuspendLayout();

            //pnlHeader
            pnlHeader.BackColor = Color.White;
            pnlHeader.Controls.Add(label1);
            pnlHeader.Controls.Add(panel1);
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Controls.Add(pictureBox1);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(710, 65);
            pnlHeader.TabIndex = 1;

            //label1
            label1.AutoEllipsis = true;
            label1.AutoSize = true;
            label1.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.DimGray;
            label1.Location = new Point(63, 40);
            label1.Name = "label1";
            label1.Padding = new Padding(0, 0, 0, 3);
            label1.Size = new Size(524, 16);
            label1.TabIndex = 5;
            label1.Text = "Use this section to update the Microsoft Dynamics 365/CRM site map of your CRM system.";

            //panel1
            panel1.BackgroundImage = (Image)resources.GetObject("panel1.BackgroundImage");
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 60);
            panel1.Name = "panel1";
            panel1.Size = new Size(710, 5);
            panel1.TabIndex = 1;

            //lblTitle
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTitle.ForeColor = Color.FromArgb(0, 94, 184);
            lblTitle.Location = new Point(60, 5);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(294, 32);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "CRM Site Map Editor";

            //pictureBox1
            pictureBox1.Image = Properties.Resources.earth_location_48;
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(8, 6);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(51, 51);
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;

            //lblSpecifyPosition
            lblSpecifyPosition.ForeColor = Color.FromArgb(0, 94, 184);
            lblSpecifyPosition.Location = new Point(19, 154);
            lblSpecifyPosition.Name = "lblSpecifyPosition";
            lblSpecifyPosition.Size = new Size(646, 16);
            lblSpecifyPosition.TabIndex = 7;
            lblSpecifyPosition.Text = "Specify the position of the Paribus search item icon within the Microsoft Dynamics 365/CRM navigation bar:";

            //lblDescription
            lblDescription.ForeColor = Color.FromArgb(0, 94, 184);
            lblDescription.Location = new Point(13, 327);
            lblDescription.MaximumSize = new Size(800, 35);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(676, 33);
            lblDescription.TabIndex = 14;
            lblDescription.Text = "Use this section of the Solution Manager to update the CRM site map to include/exclude the Paribus search icon within the Microsoft Dynamics 365/CRM navigation bar.";

            //lblPosition
            lblPosition.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPosition.ForeColor = Color.FromArgb(0, 94, 184);
            lblPosition.Location = new Point(48, 213);
            lblPosition.Name = "lblPosition";
            lblPosition.Padding = new Padding(0, 0, 0, 3);
            lblPosition.Size = new Size(156, 16);
            lblPosition.TabIndex = 10;
            lblPosition.Text = "Menu Item Icon Position:";

            //numZalbeRioPosition
            numZalbeRioPosition.BorderStyle = BorderStyle.FixedSingle;
            numZalbeRioPosition.Location = new Point(213, 210);
            numZalbeRioPosition.Minimum = 1;
            numZalbeRioPosition.Name = "numZalbeRioPosition";
            numZalbeRioPosition.ReadOnly = true;
            numZalbeRioPosition.Size = new Size(73, 21);
            numZalbeRioPosition.TabIndex = 11;
            numZalbeRioPosition.Value = 1;

            //btnRemove
            btnRemove.BackColor = Color.White;
            btnRemove.ForeColor = SystemColors.ControlText;
            btnRemove.Location = new Point(409, 209);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(100, 24);
            btnRemove.TabIndex = 13;
            btnRemove.Text = "Remove";
            btnRemove.UseVisualStyleBackColor = false;
            btnRemove.Click += btnRemove_Click;

            //btnAddUpdate
            btnAddUpdate.BackColor = Color.White;
            btnAddUpdate.ForeColor = SystemColors.ControlText;
            btnAddUpdate.Location = new Point(303, 209);
            btnAddUpdate.Name = "btnAddUpdate";
            btnAddUpdate.Size = new Size(100, 24);
            btnAddUpdate.TabIndex = 12;
            btnAddUpdate.Text = "Add";
            btnAddUpdate.UseVisualStyleBackColor = false;
            btnAddUpdate.Click += btnAddUpdate_Click;

            //lblInfo
            lblInfo.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblInfo.ForeColor = Color.FromArgb(0, 94, 184);
            lblInfo.Location = new Point(131, 173);
            lblInfo.Name = "lblInfo";
            lblInfo.Padding = new Padding(0, 0, 0, 3);
            lblInfo.Size = new Size(534, 33);
            lblInfo.TabIndex = 9;
            lblInfo.Text = "Paribus menu item not found within the Microsoft Dynamics 365/CRM navigation bar.";

            //pictureBox2
            pictureBox2.BackgroundImage = (Image)resources.GetObject("pictureBox2.BackgroundImage");
            pictureBox2.BackgroundImageLayout = ImageLayout.None;
            pictureBox2.Location = new Point(45, 151);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(610, 164);
            pictureBox2.TabIndex = 16;
            pictureBox2.TabStop = false;

            //label2
            label2.ForeColor = Color.FromArgb(0, 94, 184);
            label2.Location = new Point(13, 79);
            label2.MaximumSize = new Size(800, 35);
            label2.Name = "label2";
            label2.Size = new Size(676, 33);
            label2.TabIndex = 14;
            label2.Text = "Paribus Interactive™ for Microsoft Dynamics 365/CRM provides an intelligent search facility by which to search data within your Dynamics 365/CRM system.";

            //label3
            label3.ForeColor = Color.FromArgb(0, 94, 184);
            label3.Location = new Point(13, 114);
            label3.MaximumSize = new Size(800, 35);
            label3.Name = "label3";
            label3.Size = new Size(676, 30);
            label3.TabIndex = 14;
            label3.Text = "General access to this feature will appear within the Microsoft Dynamics 365/CRM navigation bar as a menu item icon.";

            //grpNavigation
            grpNavigation.Controls.Add(btnSitemapDefaults);
            grpNavigation.Controls.Add(cmbSubAreaTitle);
            grpNavigation.Controls.Add(cmbGroupTitle);
            grpNavigation.Controls.Add(cmbAreaTitle);
            grpNavigation.Controls.Add(lblNavigation);
            grpNavigation.Controls.Add(lblInfo);
            grpNavigation.Controls.Add(lblSpecifyPosition);
            grpNavigation.Controls.Add(label7);
            grpNavigation.Controls.Add(label8);
            grpNavigation.Controls.Add(label4);
            grpNavigation.Controls.Add(label6);
            grpNavigation.Controls.Add(label5);
            grpNavigation.Controls.Add(lblPosition);
            grpNavigation.Controls.Add(numZalbeRioPosition);
            grpNavigation.Controls.Add(btnAddUpdate);
            grpNavigation.Controls.Add(btnRemove);
            grpNavigation.ForeColor = Color.FromArgb(0, 94, 184);
            grpNavigation.Location = new Point(15, 368);
            grpNavigation.Name = "grpNavigation";
            grpNavigation.Size = new Size(673, 248);
            grpNavigation.TabIndex = 17;
            grpNavigation.TabStop = false;
            grpNavigation.Text = "Paribus Interactive Navigation Bar Content";

            //cmbSubAreaTitle
            cmbSubAreaTitle.FormattingEnabled = true;
            cmbSubAreaTitle.Location = new Point(213, 100);
            cmbSubAreaTitle.Name = "cmbSubAreaTitle";
            cmbSubAreaTitle.Size = new Size(216, 21);
            cmbSubAreaTitle.TabIndex = 5;

            //cmbGroupTitle
            cmbGroupTitle.FormattingEnabled = true;
            cmbGroupTitle.Location = new Point(213, 73);
            cmbGroupTitle.Name = "cmbGroupTitle";
            cmbGroupTitle.Size = new Size(216, 21);
            cmbGroupTitle.TabIndex = 3;

            //cmbAreaTitle
            cmbAreaTitle.FormattingEnabled = true;
            cmbAreaTitle.Location = new Point(213, 46);
            cmbAreaTitle.Name = "cmbAreaTitle";
            cmbAreaTitle.Size = new Size(216, 21);
            cmbAreaTitle.TabIndex = 1;

            //lblNavigation
            lblNavigation.AutoSize = true;
            lblNavigation.Location = new Point(19, 173);
            lblNavigation.Name = "lblNavigation";
            lblNavigation.Size = new Size(108, 13);
            lblNavigation.TabIndex = 8;
            lblNavigation.Text = "Item Icon Status:";

            //label7
            label7.AutoSize = true;
            label7.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.FromArgb(0, 94, 184);
            label7.Location = new Point(19, 103);
            label7.Name = "label7";
            label7.Padding = new Padding(0, 0, 0, 3);
            label7.Size = new Size(154, 16);
            label7.TabIndex = 4;
            label7.Text = "Sub Area Title (sub icon):";

            //label8
            label8.AutoSize = true;
            label8.Font = new Font("Verdana", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            label8.ForeColor = Color.FromArgb(0, 94, 184);
            label8.Location = new Point(19, 27);
            label8.Name = "label8";
            label8.Padding = new Padding(0, 0, 0, 3);
            label8.Size = new Size(186, 16);
            label8.TabIndex = 0;
            label8.Text = "Navigation Bar Icon Labels:";

            //label4
            label4.AutoSize = true;
            label4.Font = new Font("Verdana", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.FromArgb(0, 94, 184);
            label4.Location = new Point(19, 136);
            label4.Name = "label4";
            label4.Padding = new Padding(0, 0, 0, 3);
            label4.Size = new Size(199, 16);
            label4.TabIndex = 6;
            label4.Text = "Navigation Bar Icon Location:";

            //label6
            label6.AutoSize = true;
            label6.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.ForeColor = Color.FromArgb(0, 94, 184);
            label6.Location = new Point(19, 76);
            label6.Name = "label6";
            label6.Padding = new Padding(0, 0, 0, 3);
            label6.Size = new Size(173, 16);
            label6.TabIndex = 2;
            label6.Text = "Group Title (name of group):";

            //label5
            label5.AutoSize = true;
            label5.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label5.ForeColor = Color.FromArgb(0, 94, 184);
            label5.Location = new Point(19, 49);
            label5.Name = "label5";
            label5.Padding = new Padding(0, 0, 0, 3);
            label5.Size = new Size(157, 16);
            label5.TabIndex = 0;
            label5.Text = "Area Title (top level icon):";

            //btnSitemapDefaults
            btnSitemapDefaults.ForeColor = SystemColors.ControlText;
            btnSitemapDefaults.Location = new Point(453, 46);
            btnSitemapDefaults.Name = "btnSitemapDefaults";
            btnSitemapDefaults.Size = new Size(149, 23);
            btnSitemapDefaults.TabIndex = 14;
            btnSitemapDefaults.Text = "Site Map Defaults";
            btnSitemapDefaults.UseVisualStyleBackColor = false;
            btnSitemapDefaults.Click += btnSitemapDefaults_Click;

            //SiteMapManagerForm
            AutoScaleDimensions = new SizeF(7F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(710, 625);
            Controls.Add(grpNavigation);
            Controls.Add(pictureBox2);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(lblDescription);
            Controls.Add(pnlHeader);
            Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SiteMapManagerForm";
            ShowInTaskbar = false;
            Text = "SiteMapManagerForm";
            Activated += SiteMapManagerForm_Activated;
            Load += SiteMapManagerForm_Load;
            EnabledChanged += SiteMapManagerForm_EnabledChanged;
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)numZalbeRioPosition).EndInit();
            ((ISupportInitialize)pictureBox2).EndInit();
            grpNavigation.ResumeLayout(false);
            grpNavigation.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #region SimpleEnum

        /// <summary>
        /// Chooses the branch in UpdateDisplay; Added and Updated produce the same on-screen state,
        /// and Removed sets the not-found state.
        /// </summary>
        private enum UpdateType
        {
            Unknown,
            Added,
            Updated,
            Removed
        }

        #endregion
    }
}
