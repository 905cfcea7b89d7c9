namespace DrabeRa
{
    partial class CSourceUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSourceUserControl));
            this.DestinationPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.DestinationImagebox = new System.Windows.Forms.PictureBox();
            this.btnAddDestination = new System.Windows.Forms.Button();
            this.SourceDestinationlabel = new System.Windows.Forms.Label();
            this.showingSelectedDestination = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.btnDelAllDest = new System.Windows.Forms.Button();
            this.btnDelDest = new System.Windows.Forms.Button();
            this.showDestinationMailboxDG = new System.Windows.Forms.DataGridView();
            this.DestinationMailboxes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddDes = new System.Windows.Forms.Button();
            this.imagepanel = new System.Windows.Forms.Panel();
            this.btnImportMappingCsv = new System.Windows.Forms.Button();
            this.btnDownloadSampleCsv = new System.Windows.Forms.Button();
            this.showingMappindDatadg = new System.Windows.Forms.Panel();
            this.btnExportlisttoCsv = new System.Windows.Forms.Button();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.btnDeleteSelected = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.showMappingdg = new System.Windows.Forms.DataGridView();
            this.SourceMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationAccount = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.imageListDestination = new System.Windows.Forms.ImageList(this.components);
            this.imageListSource = new System.Windows.Forms.ImageList(this.components);
            this.btnAddSrc = new System.Windows.Forms.Button();
            this.showMailboxDG = new System.Windows.Forms.DataGridView();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDelSrc = new System.Windows.Forms.Button();
            this.btnDelAllSrc = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.ShowingFilePanel = new System.Windows.Forms.Panel();
            this.btnAddSource = new System.Windows.Forms.Button();
            this.SourceImagebox = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.sourceheadinglabel = new System.Windows.Forms.Label();
            this.SourcePanel = new System.Windows.Forms.Panel();
            this.imageListCompanyIcon = new System.Windows.Forms.ImageList(this.components);
            this.pbCompanyIcon = new System.Windows.Forms.PictureBox();
            this.DestinationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DestinationImagebox)).BeginInit();
            this.showingSelectedDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.showDestinationMailboxDG)).BeginInit();
            this.imagepanel.SuspendLayout();
            this.showingMappindDatadg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.showMappingdg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showMailboxDG)).BeginInit();
            this.ShowingFilePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceImagebox)).BeginInit();
            this.SourcePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCompanyIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // DestinationPanel
            // 
            this.DestinationPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.DestinationPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DestinationPanel.Controls.Add(this.label1);
            this.DestinationPanel.Controls.Add(this.DestinationImagebox);
            this.DestinationPanel.Controls.Add(this.btnAddDestination);
            this.DestinationPanel.Controls.Add(this.SourceDestinationlabel);
            this.DestinationPanel.Location = new System.Drawing.Point(501, 47);
            this.DestinationPanel.Name = "DestinationPanel";
            this.DestinationPanel.Size = new System.Drawing.Size(475, 191);
            this.DestinationPanel.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(137, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "Step 2: Add Destination";
            // 
            // DestinationImagebox
            // 
            this.DestinationImagebox.Image = ((System.Drawing.Image)(resources.GetObject("DestinationImagebox.Image")));
            this.DestinationImagebox.Location = new System.Drawing.Point(-1, 46);
            this.DestinationImagebox.Name = "DestinationImagebox";
            this.DestinationImagebox.Size = new System.Drawing.Size(129, 100);
            this.DestinationImagebox.TabIndex = 2;
            this.DestinationImagebox.TabStop = false;
            // 
            // btnAddDestination
            // 
            this.btnAddDestination.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAddDestination.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAddDestination.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddDestination.ForeColor = System.Drawing.Color.White;
            this.btnAddDestination.Location = new System.Drawing.Point(361, 148);
            this.btnAddDestination.Name = "btnAddDestination";
            this.btnAddDestination.Size = new System.Drawing.Size(75, 25);
            this.btnAddDestination.TabIndex = 2;
            this.btnAddDestination.Text = "Connect";
            this.btnAddDestination.UseVisualStyleBackColor = false;
            this.btnAddDestination.Click += new System.EventHandler(this.btnAddDestination_Click);
            // 
            // SourceDestinationlabel
            // 
            this.SourceDestinationlabel.AutoSize = true;
            this.SourceDestinationlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SourceDestinationlabel.ForeColor = System.Drawing.SystemColors.Desktop;
            this.SourceDestinationlabel.Location = new System.Drawing.Point(137, 57);
            this.SourceDestinationlabel.Name = "SourceDestinationlabel";
            this.SourceDestinationlabel.Size = new System.Drawing.Size(274, 30);
            this.SourceDestinationlabel.TabIndex = 2;
            this.SourceDestinationlabel.Text = "Use 'Add' button to add single/multiple Office 365\r\nMailbox User(s).\r\n";
            // 
            // showingSelectedDestination
            // 
            this.showingSelectedDestination.BackColor = System.Drawing.Color.Transparent;
            this.showingSelectedDestination.Controls.Add(this.label7);
            this.showingSelectedDestination.Controls.Add(this.btnDelAllDest);
            this.showingSelectedDestination.Controls.Add(this.btnDelDest);
            this.showingSelectedDestination.Controls.Add(this.showDestinationMailboxDG);
            this.showingSelectedDestination.Controls.Add(this.btnAddDes);
            this.showingSelectedDestination.Location = new System.Drawing.Point(501, 47);
            this.showingSelectedDestination.Name = "showingSelectedDestination";
            this.showingSelectedDestination.Size = new System.Drawing.Size(475, 191);
            this.showingSelectedDestination.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(11, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(148, 16);
            this.label7.TabIndex = 11;
            this.label7.Text = "Destination Mailbox(es)";
            // 
            // btnDelAllDest
            // 
            this.btnDelAllDest.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDelAllDest.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnDelAllDest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelAllDest.Image = ((System.Drawing.Image)(resources.GetObject("btnDelAllDest.Image")));
            this.btnDelAllDest.Location = new System.Drawing.Point(430, 86);
            this.btnDelAllDest.Name = "btnDelAllDest";
            this.btnDelAllDest.Size = new System.Drawing.Size(28, 23);
            this.btnDelAllDest.TabIndex = 7;
            this.btnDelAllDest.UseVisualStyleBackColor = false;
            this.btnDelAllDest.Click += new System.EventHandler(this.btnDelAllDest_Click);
            // 
            // btnDelDest
            // 
            this.btnDelDest.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDelDest.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnDelDest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelDest.Image = ((System.Drawing.Image)(resources.GetObject("btnDelDest.Image")));
            this.btnDelDest.Location = new System.Drawing.Point(430, 62);
            this.btnDelDest.Name = "btnDelDest";
            this.btnDelDest.Size = new System.Drawing.Size(28, 23);
            this.btnDelDest.TabIndex = 6;
            this.btnDelDest.UseVisualStyleBackColor = false;
            this.btnDelDest.Click += new System.EventHandler(this.btnDelDest_Click);
            // 
            // showDestinationMailboxDG
            // 
            this.showDestinationMailboxDG.AllowUserToAddRows = false;
            this.showDestinationMailboxDG.AllowUserToDeleteRows = false;
            this.showDestinationMailboxDG.AllowUserToResizeRows = false;
            this.showDestinationMailboxDG.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showDestinationMailboxDG.BackgroundColor = System.Drawing.Color.White;
            this.showDestinationMailboxDG.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showDestinationMailboxDG.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DestinationMailboxes});
            this.showDestinationMailboxDG.GridColor = System.Drawing.Color.CornflowerBlue;
            this.showDestinationMailboxDG.Location = new System.Drawing.Point(14, 38);
            this.showDestinationMailboxDG.MultiSelect = false;
            this.showDestinationMailboxDG.Name = "showDestinationMailboxDG";
            this.showDestinationMailboxDG.RowHeadersVisible = false;
            this.showDestinationMailboxDG.RowHeadersWidth = 62;
            this.showDestinationMailboxDG.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.showDestinationMailboxDG.Size = new System.Drawing.Size(415, 150);
            this.showDestinationMailboxDG.TabIndex = 9;
            // 
            // DestinationMailboxes
            // 
            this.DestinationMailboxes.FillWeight = 140F;
            this.DestinationMailboxes.HeaderText = "Destination Mailbox(es)";
            this.DestinationMailboxes.MinimumWidth = 8;
            this.DestinationMailboxes.Name = "DestinationMailboxes";
            this.DestinationMailboxes.ReadOnly = true;
            // 
            // btnAddDes
            // 
            this.btnAddDes.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAddDes.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAddDes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddDes.Image = ((System.Drawing.Image)(resources.GetObject("btnAddDes.Image")));
            this.btnAddDes.Location = new System.Drawing.Point(430, 38);
            this.btnAddDes.Name = "btnAddDes";
            this.btnAddDes.Size = new System.Drawing.Size(28, 23);
            this.btnAddDes.TabIndex = 6;
            this.btnAddDes.UseVisualStyleBackColor = false;
            this.btnAddDes.Click += new System.EventHandler(this.btnAddDes_Click);
            // 
            // imagepanel
            // 
            this.imagepanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imagepanel.BackgroundImage")));
            this.imagepanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.imagepanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imagepanel.Controls.Add(this.btnImportMappingCsv);
            this.imagepanel.Controls.Add(this.btnDownloadSampleCsv);
            this.imagepanel.Location = new System.Drawing.Point(20, 241);
            this.imagepanel.Name = "imagepanel";
            this.imagepanel.Size = new System.Drawing.Size(956, 244);
            this.imagepanel.TabIndex = 8;
            // 
            // btnImportMappingCsv
            // 
            this.btnImportMappingCsv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.btnImportMappingCsv.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnImportMappingCsv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnImportMappingCsv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportMappingCsv.ForeColor = System.Drawing.Color.White;
            this.btnImportMappingCsv.Location = new System.Drawing.Point(854, 216);
            this.btnImportMappingCsv.Name = "btnImportMappingCsv";
            this.btnImportMappingCsv.Size = new System.Drawing.Size(97, 23);
            this.btnImportMappingCsv.TabIndex = 12;
            this.btnImportMappingCsv.Text = "Import from CSV";
            this.btnImportMappingCsv.UseVisualStyleBackColor = false;
            this.btnImportMappingCsv.Click += new System.EventHandler(this.btnImportMappingCsv_Click);
            // 
            // btnDownloadSampleCsv
            // 
            this.btnDownloadSampleCsv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.btnDownloadSampleCsv.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnDownloadSampleCsv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDownloadSampleCsv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownloadSampleCsv.ForeColor = System.Drawing.Color.White;
            this.btnDownloadSampleCsv.Location = new System.Drawing.Point(689, 216);
            this.btnDownloadSampleCsv.Name = "btnDownloadSampleCsv";
            this.btnDownloadSampleCsv.Size = new System.Drawing.Size(162, 23);
            this.btnDownloadSampleCsv.TabIndex = 11;
            this.btnDownloadSampleCsv.Text = "Download Sample CSV file";
            this.btnDownloadSampleCsv.UseVisualStyleBackColor = false;
            this.btnDownloadSampleCsv.Click += new System.EventHandler(this.btnDownloadSampleCsv_Click);
            // 
            // showingMappindDatadg
            // 
            this.showingMappindDatadg.Controls.Add(this.btnExportlisttoCsv);
            this.showingMappindDatadg.Controls.Add(this.btnDeleteAll);
            this.showingMappindDatadg.Controls.Add(this.btnDeleteSelected);
            this.showingMappindDatadg.Controls.Add(this.label5);
            this.showingMappindDatadg.Controls.Add(this.button3);
            this.showingMappindDatadg.Controls.Add(this.showMappingdg);
            this.showingMappindDatadg.Location = new System.Drawing.Point(20, 241);
            this.showingMappindDatadg.Name = "showingMappindDatadg";
            this.showingMappindDatadg.Size = new System.Drawing.Size(956, 244);
            this.showingMappindDatadg.TabIndex = 12;
            // 
            // btnExportlisttoCsv
            // 
            this.btnExportlisttoCsv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.btnExportlisttoCsv.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnExportlisttoCsv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnExportlisttoCsv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportlisttoCsv.ForeColor = System.Drawing.Color.White;
            this.btnExportlisttoCsv.Location = new System.Drawing.Point(689, 216);
            this.btnExportlisttoCsv.Name = "btnExportlisttoCsv";
            this.btnExportlisttoCsv.Size = new System.Drawing.Size(162, 23);
            this.btnExportlisttoCsv.TabIndex = 9;
            this.btnExportlisttoCsv.Text = "Export Mapped list to CSV";
            this.btnExportlisttoCsv.UseVisualStyleBackColor = false;
            this.btnExportlisttoCsv.Click += new System.EventHandler(this.btnExportlisttoCsv_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDeleteAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.GrayText;
            this.btnDeleteAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteAll.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteAll.Image")));
            this.btnDeleteAll.Location = new System.Drawing.Point(911, 72);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(28, 23);
            this.btnDeleteAll.TabIndex = 7;
            this.btnDeleteAll.UseVisualStyleBackColor = false;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDeleteSelected.FlatAppearance.BorderColor = System.Drawing.SystemColors.GrayText;
            this.btnDeleteSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteSelected.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteSelected.Image")));
            this.btnDeleteSelected.Location = new System.Drawing.Point(911, 48);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new System.Drawing.Size(28, 23);
            this.btnDeleteSelected.TabIndex = 4;
            this.btnDeleteSelected.UseVisualStyleBackColor = false;
            this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label5.Location = new System.Drawing.Point(10, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(451, 15);
            this.label5.TabIndex = 5;
            this.label5.Text = "Please map the Source Mailbox(es) Users with the Destination Mailbox(es) Users\r\n";
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(73)))), ((int)(((byte)(74)))));
            this.button3.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.button3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(854, 216);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(97, 23);
            this.button3.TabIndex = 10;
            this.button3.Text = "Import from CSV";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // showMappingdg
            // 
            this.showMappingdg.AllowUserToAddRows = false;
            this.showMappingdg.AllowUserToDeleteRows = false;
            this.showMappingdg.AllowUserToResizeRows = false;
            this.showMappingdg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showMappingdg.BackgroundColor = System.Drawing.Color.White;
            this.showMappingdg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showMappingdg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceMailbox,
            this.DestinationAccount});
            this.showMappingdg.Location = new System.Drawing.Point(14, 48);
            this.showMappingdg.Name = "showMappingdg";
            this.showMappingdg.RowHeadersVisible = false;
            this.showMappingdg.RowHeadersWidth = 62;
            this.showMappingdg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.showMappingdg.Size = new System.Drawing.Size(896, 164);
            this.showMappingdg.TabIndex = 11;
            this.showMappingdg.CurrentCellDirtyStateChanged += new System.EventHandler(this.showMappingdg_CurrentCellDirtyStateChanged);
            // Mono's grid never raises CurrentCellDirtyStateChanged; it raises CellValueChanged once the pick is committed.
            this.showMappingdg.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.showMappingdg_CurrentCellDirtyStateChanged);
            this.showMappingdg.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.showMappingdg_EditingControlShowing);
            // 
            // SourceMailbox
            // 
            this.SourceMailbox.HeaderText = "Source Mailbox(es)";
            this.SourceMailbox.MinimumWidth = 8;
            this.SourceMailbox.Name = "SourceMailbox";
            this.SourceMailbox.ReadOnly = true;
            // 
            // DestinationAccount
            // 
            this.DestinationAccount.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.DestinationAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DestinationAccount.HeaderText = "Destination Mailbox(es)";
            this.DestinationAccount.MinimumWidth = 8;
            this.DestinationAccount.Name = "DestinationAccount";
            this.DestinationAccount.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DestinationAccount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // imageListDestination
            // 
            this.imageListDestination.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDestination.ImageStream")));
            this.imageListDestination.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDestination.Images.SetKeyName(0, "imap-destination.png");
            this.imageListDestination.Images.SetKeyName(1, "destination.png");
            // 
            // imageListSource
            // 
            this.imageListSource.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSource.ImageStream")));
            this.imageListSource.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSource.Images.SetKeyName(0, "imap-destination.png");
            // 
            // btnAddSrc
            // 
            this.btnAddSrc.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAddSrc.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAddSrc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSrc.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSrc.Image")));
            this.btnAddSrc.Location = new System.Drawing.Point(430, 38);
            this.btnAddSrc.Name = "btnAddSrc";
            this.btnAddSrc.Size = new System.Drawing.Size(28, 23);
            this.btnAddSrc.TabIndex = 3;
            this.btnAddSrc.UseVisualStyleBackColor = false;
            this.btnAddSrc.Click += new System.EventHandler(this.btnAddSrc_Click);
            // 
            // showMailboxDG
            // 
            this.showMailboxDG.AllowUserToAddRows = false;
            this.showMailboxDG.AllowUserToDeleteRows = false;
            this.showMailboxDG.AllowUserToResizeRows = false;
            this.showMailboxDG.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showMailboxDG.BackgroundColor = System.Drawing.Color.White;
            this.showMailboxDG.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showMailboxDG.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Source});
            this.showMailboxDG.GridColor = System.Drawing.Color.CornflowerBlue;
            this.showMailboxDG.Location = new System.Drawing.Point(14, 38);
            this.showMailboxDG.MultiSelect = false;
            this.showMailboxDG.Name = "showMailboxDG";
            this.showMailboxDG.RowHeadersVisible = false;
            this.showMailboxDG.RowHeadersWidth = 62;
            this.showMailboxDG.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.showMailboxDG.Size = new System.Drawing.Size(415, 150);
            this.showMailboxDG.TabIndex = 4;
            // 
            // Source
            // 
            this.Source.FillWeight = 190F;
            this.Source.HeaderText = "Source Mailbox(es)";
            this.Source.MinimumWidth = 8;
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            // 
            // btnDelSrc
            // 
            this.btnDelSrc.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDelSrc.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnDelSrc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelSrc.Image = ((System.Drawing.Image)(resources.GetObject("btnDelSrc.Image")));
            this.btnDelSrc.Location = new System.Drawing.Point(430, 62);
            this.btnDelSrc.Name = "btnDelSrc";
            this.btnDelSrc.Size = new System.Drawing.Size(28, 23);
            this.btnDelSrc.TabIndex = 4;
            this.btnDelSrc.UseVisualStyleBackColor = false;
            this.btnDelSrc.Click += new System.EventHandler(this.btnDelSrc_Click);
            // 
            // btnDelAllSrc
            // 
            this.btnDelAllSrc.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDelAllSrc.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnDelAllSrc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelAllSrc.Image = ((System.Drawing.Image)(resources.GetObject("btnDelAllSrc.Image")));
            this.btnDelAllSrc.Location = new System.Drawing.Point(430, 86);
            this.btnDelAllSrc.Name = "btnDelAllSrc";
            this.btnDelAllSrc.Size = new System.Drawing.Size(28, 23);
            this.btnDelAllSrc.TabIndex = 5;
            this.btnDelAllSrc.UseVisualStyleBackColor = false;
            this.btnDelAllSrc.Click += new System.EventHandler(this.btnDelAllSrc_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label6.Location = new System.Drawing.Point(11, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 16);
            this.label6.TabIndex = 6;
            this.label6.Text = "Source Mailbox(es)";
            // 
            // ShowingFilePanel
            // 
            this.ShowingFilePanel.Controls.Add(this.label6);
            this.ShowingFilePanel.Controls.Add(this.btnDelAllSrc);
            this.ShowingFilePanel.Controls.Add(this.btnDelSrc);
            this.ShowingFilePanel.Controls.Add(this.showMailboxDG);
            this.ShowingFilePanel.Controls.Add(this.btnAddSrc);
            this.ShowingFilePanel.Location = new System.Drawing.Point(20, 47);
            this.ShowingFilePanel.Name = "ShowingFilePanel";
            this.ShowingFilePanel.Size = new System.Drawing.Size(475, 191);
            this.ShowingFilePanel.TabIndex = 9;
            // 
            // btnAddSource
            // 
            this.btnAddSource.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAddSource.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAddSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSource.ForeColor = System.Drawing.Color.White;
            this.btnAddSource.Location = new System.Drawing.Point(361, 148);
            this.btnAddSource.Name = "btnAddSource";
            this.btnAddSource.Size = new System.Drawing.Size(75, 23);
            this.btnAddSource.TabIndex = 1;
            this.btnAddSource.Text = "Connect";
            this.btnAddSource.UseVisualStyleBackColor = false;
            this.btnAddSource.Click += new System.EventHandler(this.btnAddSource_Click);
            // 
            // SourceImagebox
            // 
            this.SourceImagebox.Image = ((System.Drawing.Image)(resources.GetObject("SourceImagebox.Image")));
            this.SourceImagebox.Location = new System.Drawing.Point(-1, 46);
            this.SourceImagebox.Name = "SourceImagebox";
            this.SourceImagebox.Size = new System.Drawing.Size(129, 100);
            this.SourceImagebox.TabIndex = 1;
            this.SourceImagebox.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(137, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "Step 1: Add Source";
            // 
            // sourceheadinglabel
            // 
            this.sourceheadinglabel.AutoSize = true;
            this.sourceheadinglabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sourceheadinglabel.ForeColor = System.Drawing.SystemColors.Desktop;
            this.sourceheadinglabel.Location = new System.Drawing.Point(137, 57);
            this.sourceheadinglabel.Name = "sourceheadinglabel";
            this.sourceheadinglabel.Size = new System.Drawing.Size(304, 30);
            this.sourceheadinglabel.TabIndex = 2;
            this.sourceheadinglabel.Text = "Add single or multiple healthy PST/OST files as source.\r\nPlease make sure the files are not currently in use.\r\n";
            // 
            // SourcePanel
            // 
            this.SourcePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.SourcePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SourcePanel.Controls.Add(this.sourceheadinglabel);
            this.SourcePanel.Controls.Add(this.label2);
            this.SourcePanel.Controls.Add(this.SourceImagebox);
            this.SourcePanel.Controls.Add(this.btnAddSource);
            this.SourcePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SourcePanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SourcePanel.Location = new System.Drawing.Point(20, 47);
            this.SourcePanel.Name = "SourcePanel";
            this.SourcePanel.Size = new System.Drawing.Size(475, 191);
            this.SourcePanel.TabIndex = 6;
            // 
            // imageListCompanyIcon
            // 
            this.imageListCompanyIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCompanyIcon.ImageStream")));
            this.imageListCompanyIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCompanyIcon.Images.SetKeyName(0, "Bitmap180.png");
            this.imageListCompanyIcon.Images.SetKeyName(1, "jalratia.png");
            // 
            // pbCompanyIcon
            // 
            this.pbCompanyIcon.Image = ((System.Drawing.Image)(resources.GetObject("pbCompanyIcon.Image")));
            this.pbCompanyIcon.Location = new System.Drawing.Point(20, 5);
            this.pbCompanyIcon.Name = "pbCompanyIcon";
            this.pbCompanyIcon.Size = new System.Drawing.Size(115, 39);
            this.pbCompanyIcon.TabIndex = 13;
            this.pbCompanyIcon.TabStop = false;
            // 
            // CSourceUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.Controls.Add(this.pbCompanyIcon);
            this.Controls.Add(this.imagepanel);
            this.Controls.Add(this.showingMappindDatadg);
            this.Controls.Add(this.SourcePanel);
            this.Controls.Add(this.DestinationPanel);
            this.Controls.Add(this.showingSelectedDestination);
            this.Controls.Add(this.ShowingFilePanel);
            this.Name = "CSourceUserControl";
            this.Size = new System.Drawing.Size(994, 488);
            this.Load += new System.EventHandler(this.CSourceUserControl_Load);
            this.DestinationPanel.ResumeLayout(false);
            this.DestinationPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DestinationImagebox)).EndInit();
            this.showingSelectedDestination.ResumeLayout(false);
            this.showingSelectedDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.showDestinationMailboxDG)).EndInit();
            this.imagepanel.ResumeLayout(false);
            this.showingMappindDatadg.ResumeLayout(false);
            this.showingMappindDatadg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.showMappingdg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showMailboxDG)).EndInit();
            this.ShowingFilePanel.ResumeLayout(false);
            this.ShowingFilePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceImagebox)).EndInit();
            this.SourcePanel.ResumeLayout(false);
            this.SourcePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCompanyIcon)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel DestinationPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox DestinationImagebox;
        private System.Windows.Forms.Button btnAddDestination;
        private System.Windows.Forms.Label SourceDestinationlabel;
        private System.Windows.Forms.Panel showingSelectedDestination;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnDelAllDest;
        private System.Windows.Forms.Button btnDelDest;
        private System.Windows.Forms.DataGridView showDestinationMailboxDG;
        private System.Windows.Forms.Button btnAddDes;
        private System.Windows.Forms.Panel imagepanel;
        private System.Windows.Forms.Button btnImportMappingCsv;
        private System.Windows.Forms.Button btnDownloadSampleCsv;
        private System.Windows.Forms.Panel showingMappindDatadg;
        private System.Windows.Forms.DataGridView showMappingdg;
        private System.Windows.Forms.Button btnExportlisttoCsv;
        private System.Windows.Forms.Button btnDeleteAll;
        private System.Windows.Forms.Button btnDeleteSelected;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ImageList imageListDestination;
        private System.Windows.Forms.ImageList imageListSource;
        private System.Windows.Forms.Button btnAddSrc;
        private System.Windows.Forms.DataGridView showMailboxDG;
        private System.Windows.Forms.Button btnDelSrc;
        private System.Windows.Forms.Button btnDelAllSrc;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel ShowingFilePanel;
        private System.Windows.Forms.Button btnAddSource;
        private System.Windows.Forms.PictureBox SourceImagebox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label sourceheadinglabel;
        private System.Windows.Forms.Panel SourcePanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationMailboxes;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourceMailbox;
        private System.Windows.Forms.DataGridViewComboBoxColumn DestinationAccount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.ImageList imageListCompanyIcon;
        private System.Windows.Forms.PictureBox pbCompanyIcon;
    }
}
