using System.Data;
using App2;

namespace GalaxyTrack.Pridanor.BayTagInit
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.connectPage = new System.Windows.Forms.TabPage();
            this.statusLabel = new System.Windows.Forms.Label();
            this.mainTabPage = new System.Windows.Forms.TabPage();
            this.detailLabel = new System.Windows.Forms.Label();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.messageLabel2 = new System.Windows.Forms.Label();
            this.resultTabPage = new System.Windows.Forms.TabPage();
            this.ReadingLabel = new System.Windows.Forms.Label();
            this.TagDetailsLabel = new System.Windows.Forms.Label();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.barcodeStatusLabel = new System.Windows.Forms.Label();
            this.connectionLabel = new System.Windows.Forms.Label();
            this.coreStatusLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.PollTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectButton = new System.Windows.Forms.Button();
            this.actionButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.statusPictureBox = new System.Windows.Forms.PictureBox();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.mainPanel.SuspendLayout();
            this.mainTabs.SuspendLayout();
            this.connectPage.SuspendLayout();
            this.mainTabPage.SuspendLayout();
            this.resultTabPage.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.statusPictureBox);
            this.mainPanel.Controls.Add(this.logoPictureBox);
            this.mainPanel.Dock = (System.Windows.Forms.DockStyle)BinaryResource.GetInt32(860);
            this.mainPanel.Location = new System.Drawing.Point(BinaryResource.GetInt32(864), BinaryResource.GetInt32(868));
            this.mainPanel.Name = StringTable.GetString(2745);
            this.mainPanel.Size = new System.Drawing.Size(BinaryResource.GetInt32(872), BinaryResource.GetInt32(876));
            this.mainPanel.TabIndex = BinaryResource.GetInt32(880);
            // 
            // mainTabs
            // 
            this.mainTabs.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(884);
            this.mainTabs.Appearance = (System.Windows.Forms.TabAppearance)BinaryResource.GetInt32(888);
            this.mainTabs.Controls.Add(this.connectPage);
            this.mainTabs.Controls.Add(this.mainTabPage);
            this.mainTabs.Controls.Add(this.resultTabPage);
            this.mainTabs.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(892), (System.Drawing.FontStyle)BinaryResource.GetInt32(896), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(900), (byte)BinaryResource.GetInt32(904));
            this.mainTabs.ItemSize = new System.Drawing.Size(BinaryResource.GetInt32(908), BinaryResource.GetInt32(912));
            this.mainTabs.Location = new System.Drawing.Point(BinaryResource.GetInt32(916), BinaryResource.GetInt32(920));
            this.mainTabs.Name = StringTable.GetString(2775);
            this.mainTabs.SelectedIndex = BinaryResource.GetInt32(924);
            this.mainTabs.Size = new System.Drawing.Size(BinaryResource.GetInt32(928), BinaryResource.GetInt32(932));
            this.mainTabs.TabIndex = BinaryResource.GetInt32(936);
            this.mainTabs.TabStop = BinaryResource.GetInt32(940) != 0;
            // 
            // connectPage
            // 
            this.connectPage.Controls.Add(this.statusLabel);
            this.connectPage.Location = new System.Drawing.Point(BinaryResource.GetInt32(944), BinaryResource.GetInt32(948));
            this.connectPage.Name = StringTable.GetString(2804);
            this.connectPage.Padding = new System.Windows.Forms.Padding(BinaryResource.GetInt32(952));
            this.connectPage.Size = new System.Drawing.Size(BinaryResource.GetInt32(956), BinaryResource.GetInt32(960));
            this.connectPage.TabIndex = BinaryResource.GetInt32(964);
            this.connectPage.Text = StringTable.GetString(2829);
            this.connectPage.UseVisualStyleBackColor = BinaryResource.GetInt32(968) != 0;
            // 
            // statusLabel
            // 
            this.statusLabel.Dock = (System.Windows.Forms.DockStyle)BinaryResource.GetInt32(972);
            this.statusLabel.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(976), (System.Drawing.FontStyle)BinaryResource.GetInt32(980), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(984), (byte)BinaryResource.GetInt32(988));
            this.statusLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(992), BinaryResource.GetInt32(996));
            this.statusLabel.Name = StringTable.GetString(2856);
            this.statusLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1000), BinaryResource.GetInt32(1004));
            this.statusLabel.TabIndex = BinaryResource.GetInt32(1008);
            this.statusLabel.Text = StringTable.GetString(2899);
            this.statusLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1012);
            // 
            // mainTabPage
            // 
            this.mainTabPage.Controls.Add(this.detailLabel);
            this.mainTabPage.Controls.Add(this.ErrorLabel);
            this.mainTabPage.Controls.Add(this.messageLabel2);
            this.mainTabPage.Location = new System.Drawing.Point(BinaryResource.GetInt32(1016), BinaryResource.GetInt32(1020));
            this.mainTabPage.Name = StringTable.GetString(2938);
            this.mainTabPage.Padding = new System.Windows.Forms.Padding(BinaryResource.GetInt32(1024));
            this.mainTabPage.Size = new System.Drawing.Size(BinaryResource.GetInt32(1028), BinaryResource.GetInt32(1032));
            this.mainTabPage.TabIndex = BinaryResource.GetInt32(1036);
            this.mainTabPage.Text = StringTable.GetString(2959);
            this.mainTabPage.UseVisualStyleBackColor = BinaryResource.GetInt32(1040) != 0;
            // 
            // detailLabel
            // 
            this.detailLabel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1044);
            this.detailLabel.BackColor = System.Drawing.SystemColors.Window;
            this.detailLabel.BorderStyle = (System.Windows.Forms.BorderStyle)BinaryResource.GetInt32(1048);
            this.detailLabel.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1052), (System.Drawing.FontStyle)BinaryResource.GetInt32(1056), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1060), (byte)BinaryResource.GetInt32(1064));
            this.detailLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1068), BinaryResource.GetInt32(1072));
            this.detailLabel.Name = StringTable.GetString(2982);
            this.detailLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1076), BinaryResource.GetInt32(1080));
            this.detailLabel.TabIndex = BinaryResource.GetInt32(1084);
            this.detailLabel.Text = StringTable.GetString(3003);
            this.detailLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1088);
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1092);
            this.ErrorLabel.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1096), (System.Drawing.FontStyle)BinaryResource.GetInt32(1100), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1104), (byte)BinaryResource.GetInt32(1108));
            this.ErrorLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1112), BinaryResource.GetInt32(1116));
            this.ErrorLabel.Name = StringTable.GetString(3022);
            this.ErrorLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1120), BinaryResource.GetInt32(1124));
            this.ErrorLabel.TabIndex = BinaryResource.GetInt32(1128);
            this.ErrorLabel.Text = StringTable.GetString(2899);
            this.ErrorLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1132);
            // 
            // messageLabel2
            // 
            this.messageLabel2.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1136);
            this.messageLabel2.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1140), (System.Drawing.FontStyle)BinaryResource.GetInt32(1144), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1148), (byte)BinaryResource.GetInt32(1152));
            this.messageLabel2.Location = new System.Drawing.Point(BinaryResource.GetInt32(1156), BinaryResource.GetInt32(1160));
            this.messageLabel2.Name = StringTable.GetString(3069);
            this.messageLabel2.Size = new System.Drawing.Size(BinaryResource.GetInt32(1164), BinaryResource.GetInt32(1168));
            this.messageLabel2.TabIndex = BinaryResource.GetInt32(1172);
            this.messageLabel2.Tag = StringTable.GetString(3082);
            this.messageLabel2.Text = StringTable.GetString(3107);
            this.messageLabel2.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1176);
            // 
            // resultTabPage
            // 
            this.resultTabPage.Controls.Add(this.ReadingLabel);
            this.resultTabPage.Controls.Add(this.TagDetailsLabel);
            this.resultTabPage.Controls.Add(this.InfoLabel);
            this.resultTabPage.Controls.Add(this.actionButton);
            this.resultTabPage.Controls.Add(this.clearButton);
            this.resultTabPage.Location = new System.Drawing.Point(BinaryResource.GetInt32(1180), BinaryResource.GetInt32(1184));
            this.resultTabPage.Name = StringTable.GetString(3150);
            this.resultTabPage.Padding = new System.Windows.Forms.Padding(BinaryResource.GetInt32(1188));
            this.resultTabPage.Size = new System.Drawing.Size(BinaryResource.GetInt32(1192), BinaryResource.GetInt32(1196));
            this.resultTabPage.TabIndex = BinaryResource.GetInt32(1200);
            this.resultTabPage.Text = StringTable.GetString(3173);
            this.resultTabPage.UseVisualStyleBackColor = BinaryResource.GetInt32(1204) != 0;
            // 
            // ReadingLabel
            // 
            this.ReadingLabel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1208);
            this.ReadingLabel.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1212), (System.Drawing.FontStyle)BinaryResource.GetInt32(1216), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1220), (byte)BinaryResource.GetInt32(1224));
            this.ReadingLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1228), BinaryResource.GetInt32(1232));
            this.ReadingLabel.Name = StringTable.GetString(3192);
            this.ReadingLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1236), BinaryResource.GetInt32(1240));
            this.ReadingLabel.TabIndex = BinaryResource.GetInt32(1244);
            this.ReadingLabel.Text = StringTable.GetString(3233);
            this.ReadingLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1248);
            // 
            // TagDetailsLabel
            // 
            this.TagDetailsLabel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1252);
            this.TagDetailsLabel.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1256), (System.Drawing.FontStyle)BinaryResource.GetInt32(1260), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1264), (byte)BinaryResource.GetInt32(1268));
            this.TagDetailsLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1272), BinaryResource.GetInt32(1276));
            this.TagDetailsLabel.Name = StringTable.GetString(3288);
            this.TagDetailsLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1280), BinaryResource.GetInt32(1284));
            this.TagDetailsLabel.TabIndex = BinaryResource.GetInt32(1288);
            this.TagDetailsLabel.Text = StringTable.GetString(3319);
            this.TagDetailsLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1292);
            // 
            // InfoLabel
            // 
            this.InfoLabel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1296);
            this.InfoLabel.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1300), (System.Drawing.FontStyle)BinaryResource.GetInt32(1304), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1308), (byte)BinaryResource.GetInt32(1312));
            this.InfoLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1316), BinaryResource.GetInt32(1320));
            this.InfoLabel.Name = StringTable.GetString(3340);
            this.InfoLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1324), BinaryResource.GetInt32(1328));
            this.InfoLabel.TabIndex = BinaryResource.GetInt32(1332);
            this.InfoLabel.Text = StringTable.GetString(2899);
            this.InfoLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1336);
            // 
            // layoutPanel
            // 
            this.layoutPanel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1340);
            this.layoutPanel.ColumnCount = BinaryResource.GetInt32(1344);
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle((System.Windows.Forms.SizeType)BinaryResource.GetInt32(1348), BinaryResource.GetSingle(1352)));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle((System.Windows.Forms.SizeType)BinaryResource.GetInt32(1356), BinaryResource.GetSingle(1360)));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle((System.Windows.Forms.SizeType)BinaryResource.GetInt32(1364), BinaryResource.GetSingle(1368)));
            this.layoutPanel.Controls.Add(this.barcodeStatusLabel, BinaryResource.GetInt32(1372), BinaryResource.GetInt32(1376));
            this.layoutPanel.Controls.Add(this.connectionLabel, BinaryResource.GetInt32(1380), BinaryResource.GetInt32(1384));
            this.layoutPanel.Controls.Add(this.coreStatusLabel, BinaryResource.GetInt32(1388), BinaryResource.GetInt32(1392));
            this.layoutPanel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1396), BinaryResource.GetInt32(1400));
            this.layoutPanel.Name = StringTable.GetString(3385);
            this.layoutPanel.RowCount = BinaryResource.GetInt32(1404);
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle((System.Windows.Forms.SizeType)BinaryResource.GetInt32(1408), BinaryResource.GetSingle(1412)));
            this.layoutPanel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1416), BinaryResource.GetInt32(1420));
            this.layoutPanel.TabIndex = BinaryResource.GetInt32(1424);
            // 
            // barcodeStatusLabel
            // 
            this.barcodeStatusLabel.AutoSize = BinaryResource.GetInt32(1428) != 0;
            this.barcodeStatusLabel.BorderStyle = (System.Windows.Forms.BorderStyle)BinaryResource.GetInt32(1432);
            this.barcodeStatusLabel.Dock = (System.Windows.Forms.DockStyle)BinaryResource.GetInt32(1436);
            this.barcodeStatusLabel.Font = new System.Drawing.Font(StringTable.GetString(870), BinaryResource.GetSingle(1440), (System.Drawing.FontStyle)BinaryResource.GetInt32(1444), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1448), (byte)BinaryResource.GetInt32(1452));
            this.barcodeStatusLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1456), BinaryResource.GetInt32(1460));
            this.barcodeStatusLabel.Name = StringTable.GetString(3420);
            this.barcodeStatusLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1464), BinaryResource.GetInt32(1468));
            this.barcodeStatusLabel.TabIndex = BinaryResource.GetInt32(1472);
            this.barcodeStatusLabel.Text = StringTable.GetString(3453);
            this.barcodeStatusLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1476);
            // 
            // connectionLabel
            // 
            this.connectionLabel.AutoSize = BinaryResource.GetInt32(1480) != 0;
            this.connectionLabel.BorderStyle = (System.Windows.Forms.BorderStyle)BinaryResource.GetInt32(1484);
            this.connectionLabel.Dock = (System.Windows.Forms.DockStyle)BinaryResource.GetInt32(1488);
            this.connectionLabel.Font = new System.Drawing.Font(StringTable.GetString(870), BinaryResource.GetSingle(1492), (System.Drawing.FontStyle)BinaryResource.GetInt32(1496), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1500), (byte)BinaryResource.GetInt32(1504));
            this.connectionLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1508), BinaryResource.GetInt32(1512));
            this.connectionLabel.Name = StringTable.GetString(3476);
            this.connectionLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1516), BinaryResource.GetInt32(1520));
            this.connectionLabel.TabIndex = BinaryResource.GetInt32(1524);
            this.connectionLabel.Text = StringTable.GetString(3507);
            this.connectionLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1528);
            // 
            // coreStatusLabel
            // 
            this.coreStatusLabel.AutoSize = BinaryResource.GetInt32(1532) != 0;
            this.coreStatusLabel.BorderStyle = (System.Windows.Forms.BorderStyle)BinaryResource.GetInt32(1536);
            this.coreStatusLabel.Dock = (System.Windows.Forms.DockStyle)BinaryResource.GetInt32(1540);
            this.coreStatusLabel.Font = new System.Drawing.Font(StringTable.GetString(870), BinaryResource.GetSingle(1544), (System.Drawing.FontStyle)BinaryResource.GetInt32(1548), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1552), (byte)BinaryResource.GetInt32(1556));
            this.coreStatusLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1560), BinaryResource.GetInt32(1564));
            this.coreStatusLabel.Name = StringTable.GetString(3542);
            this.coreStatusLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1568), BinaryResource.GetInt32(1572));
            this.coreStatusLabel.TabIndex = BinaryResource.GetInt32(1576);
            this.coreStatusLabel.Text = StringTable.GetString(3569);
            this.coreStatusLabel.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1580);
            // 
            // versionLabel
            // 
            this.versionLabel.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1584);
            this.versionLabel.AutoSize = BinaryResource.GetInt32(1588) != 0;
            this.versionLabel.Location = new System.Drawing.Point(BinaryResource.GetInt32(1592), BinaryResource.GetInt32(1596));
            this.versionLabel.Name = StringTable.GetString(3600);
            this.versionLabel.Size = new System.Drawing.Size(BinaryResource.GetInt32(1600), BinaryResource.GetInt32(1604));
            this.versionLabel.TabIndex = BinaryResource.GetInt32(1608);
            this.versionLabel.Text = StringTable.GetString(3621);
            // 
            // PollTimer
            // 
            this.PollTimer.Tick += new System.EventHandler(this.OnPollTimerTick);
            // 
            // contextMenu
            // 
            this.contextMenu.Font = new System.Drawing.Font(StringTable.GetString(3644), BinaryResource.GetSingle(1612), (System.Drawing.FontStyle)BinaryResource.GetInt32(1616), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1620), (byte)BinaryResource.GetInt32(1624));
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showMenuItem,
            this.menuSeparator,
            this.exitMenuItem});
            this.contextMenu.Name = StringTable.GetString(3657);
            this.contextMenu.Size = new System.Drawing.Size(BinaryResource.GetInt32(1644), BinaryResource.GetInt32(1648));
            // 
            // showMenuItem
            // 
            this.showMenuItem.Name = StringTable.GetString(3692);
            this.showMenuItem.Size = new System.Drawing.Size(BinaryResource.GetInt32(1652), BinaryResource.GetInt32(1656));
            this.showMenuItem.Text = StringTable.GetString(3713);
            this.showMenuItem.Click += new System.EventHandler(this.OnOptionsClicked);
            // 
            // menuSeparator
            // 
            this.menuSeparator.Name = StringTable.GetString(3730);
            this.menuSeparator.Size = new System.Drawing.Size(BinaryResource.GetInt32(1660), BinaryResource.GetInt32(1664));
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = StringTable.GetString(3745);
            this.exitMenuItem.Size = new System.Drawing.Size(BinaryResource.GetInt32(1668), BinaryResource.GetInt32(1672));
            this.exitMenuItem.Text = StringTable.GetString(3760);
            this.exitMenuItem.Click += new System.EventHandler(this.OnExitClicked);
            // 
            // connectButton
            // 
            this.connectButton.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1676);
            this.connectButton.BackColor = System.Drawing.SystemColors.Control;
            this.connectButton.Font = new System.Drawing.Font(StringTable.GetString(870), BinaryResource.GetSingle(1680), (System.Drawing.FontStyle)BinaryResource.GetInt32(1684), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1688), (byte)BinaryResource.GetInt32(1692));
            this.connectButton.Image = Properties.Resources.connect;
            this.connectButton.ImageAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1696);
            this.connectButton.Location = new System.Drawing.Point(BinaryResource.GetInt32(1700), BinaryResource.GetInt32(1704));
            this.connectButton.Name = StringTable.GetString(3771);
            this.connectButton.Padding = new System.Windows.Forms.Padding(BinaryResource.GetInt32(1708), BinaryResource.GetInt32(1712), BinaryResource.GetInt32(1716), BinaryResource.GetInt32(1720));
            this.connectButton.Size = new System.Drawing.Size(BinaryResource.GetInt32(1724), BinaryResource.GetInt32(1728));
            this.connectButton.TabIndex = BinaryResource.GetInt32(1732);
            this.connectButton.Text = StringTable.GetString(3786);
            this.connectButton.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1736);
            this.connectButton.TextImageRelation = (System.Windows.Forms.TextImageRelation)BinaryResource.GetInt32(1740);
            this.connectButton.UseVisualStyleBackColor = BinaryResource.GetInt32(1744) != 0;
            this.connectButton.Click += new System.EventHandler(this.OnMenuButtonClick);
            // 
            // actionButton
            // 
            this.actionButton.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1748);
            this.actionButton.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1752), (System.Drawing.FontStyle)BinaryResource.GetInt32(1756), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1760), (byte)BinaryResource.GetInt32(1764));
            this.actionButton.Image = Properties.Resources.readTag;
            this.actionButton.Location = new System.Drawing.Point(BinaryResource.GetInt32(1768), BinaryResource.GetInt32(1772));
            this.actionButton.Name = StringTable.GetString(3797);
            this.actionButton.Size = new System.Drawing.Size(BinaryResource.GetInt32(1776), BinaryResource.GetInt32(1780));
            this.actionButton.TabIndex = BinaryResource.GetInt32(1784);
            this.actionButton.Text = StringTable.GetString(3824);
            this.actionButton.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1788);
            this.actionButton.TextImageRelation = (System.Windows.Forms.TextImageRelation)BinaryResource.GetInt32(1792);
            this.actionButton.UseVisualStyleBackColor = BinaryResource.GetInt32(1796) != 0;
            this.actionButton.Visible = BinaryResource.GetInt32(1800) != 0;
            this.actionButton.Click += new System.EventHandler(this.OnReadTagClicked);
            // 
            // clearButton
            // 
            this.clearButton.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1804);
            this.clearButton.Font = new System.Drawing.Font(StringTable.GetString(2758), BinaryResource.GetSingle(1808), (System.Drawing.FontStyle)BinaryResource.GetInt32(1812), (System.Drawing.GraphicsUnit)BinaryResource.GetInt32(1816), (byte)BinaryResource.GetInt32(1820));
            this.clearButton.Image = Properties.Resources.clear;
            this.clearButton.Location = new System.Drawing.Point(BinaryResource.GetInt32(1824), BinaryResource.GetInt32(1828));
            this.clearButton.Name = StringTable.GetString(3835);
            this.clearButton.Size = new System.Drawing.Size(BinaryResource.GetInt32(1832), BinaryResource.GetInt32(1836));
            this.clearButton.TabIndex = BinaryResource.GetInt32(1840);
            this.clearButton.Text = StringTable.GetString(3858);
            this.clearButton.TextAlign = (System.Drawing.ContentAlignment)BinaryResource.GetInt32(1844);
            this.clearButton.TextImageRelation = (System.Windows.Forms.TextImageRelation)BinaryResource.GetInt32(1848);
            this.clearButton.UseVisualStyleBackColor = BinaryResource.GetInt32(1852) != 0;
            this.clearButton.Click += new System.EventHandler(this.ResetDisplay);
            // 
            // statusPictureBox
            // 
            this.statusPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(3871))));
            this.statusPictureBox.Location = new System.Drawing.Point(BinaryResource.GetInt32(1856), BinaryResource.GetInt32(1860));
            this.statusPictureBox.Name = StringTable.GetString(3906);
            this.statusPictureBox.Size = new System.Drawing.Size(BinaryResource.GetInt32(1864), BinaryResource.GetInt32(1868));
            this.statusPictureBox.SizeMode = (System.Windows.Forms.PictureBoxSizeMode)BinaryResource.GetInt32(1872);
            this.statusPictureBox.TabIndex = BinaryResource.GetInt32(1876);
            this.statusPictureBox.TabStop = BinaryResource.GetInt32(1880) != 0;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Anchor = (System.Windows.Forms.AnchorStyles)BinaryResource.GetInt32(1884);
            this.logoPictureBox.Image = Properties.Resources.logo;
            this.logoPictureBox.Location = new System.Drawing.Point(BinaryResource.GetInt32(1888), BinaryResource.GetInt32(1892));
            this.logoPictureBox.Name = StringTable.GetString(3929);
            this.logoPictureBox.Size = new System.Drawing.Size(BinaryResource.GetInt32(1896), BinaryResource.GetInt32(1900));
            this.logoPictureBox.SizeMode = (System.Windows.Forms.PictureBoxSizeMode)BinaryResource.GetInt32(1904);
            this.logoPictureBox.TabIndex = BinaryResource.GetInt32(1908);
            this.logoPictureBox.TabStop = BinaryResource.GetInt32(1912) != 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(BinaryResource.GetSingle(1916), BinaryResource.GetSingle(1920));
            this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)BinaryResource.GetInt32(1924);
            this.ClientSize = new System.Drawing.Size(BinaryResource.GetInt32(1928), BinaryResource.GetInt32(1932));
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.layoutPanel);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.mainPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString(3952))));
            this.MinimumSize = new System.Drawing.Size(BinaryResource.GetInt32(1936), BinaryResource.GetInt32(1940));
            this.Name = StringTable.GetString(3973);
            this.StartPosition = (System.Windows.Forms.FormStartPosition)BinaryResource.GetInt32(1944);
            this.Text = StringTable.GetString(3988);
            this.mainPanel.ResumeLayout(BinaryResource.GetInt32(1948) != 0);
            this.mainTabs.ResumeLayout(BinaryResource.GetInt32(1952) != 0);
            this.connectPage.ResumeLayout(BinaryResource.GetInt32(1956) != 0);
            this.mainTabPage.ResumeLayout(BinaryResource.GetInt32(1960) != 0);
            this.resultTabPage.ResumeLayout(BinaryResource.GetInt32(1964) != 0);
            this.layoutPanel.ResumeLayout(BinaryResource.GetInt32(1968) != 0);
            this.layoutPanel.PerformLayout();
            this.contextMenu.ResumeLayout(BinaryResource.GetInt32(1972) != 0);
            ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(BinaryResource.GetInt32(1976) != 0);
            this.PerformLayout();

        }

        #endregion
    }
}
