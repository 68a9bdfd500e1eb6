namespace Keyword_Research
{
    partial class Form1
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
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.keyword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.traffic = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quoted_comp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.google1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.domain1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.domain_pr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.page_pr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.google_domain_links = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.google_page_links = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yahoo_domain_links = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yahoo_page_links = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.keyword,
            this.traffic,
            this.comp,
            this.quoted_comp,
            this.google1,
            this.domain1,
            this.domain_pr,
            this.page_pr,
            this.google_domain_links,
            this.google_page_links,
            this.yahoo_domain_links,
            this.yahoo_page_links});
            this.dataGridView1.Location = new System.Drawing.Point(10, 52);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(850, 470);
            this.dataGridView1.TabIndex = 7;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(441, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(420, 34);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 9;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(155, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(137, 34);
            this.button2.TabIndex = 10;
            this.button2.Text = "Research!";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(137, 34);
            this.button1.TabIndex = 11;
            this.button1.Text = "Import";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // keyword
            // 
            this.keyword.HeaderText = "Keyword";
            this.keyword.Name = "keyword";
            // 
            // traffic
            // 
            this.traffic.HeaderText = "Traffic";
            this.traffic.Name = "traffic";
            // 
            // comp
            // 
            this.comp.HeaderText = "Competition";
            this.comp.Name = "comp";
            this.comp.ReadOnly = true;
            // 
            // quoted_comp
            // 
            this.quoted_comp.HeaderText = "Quoted Comp";
            this.quoted_comp.Name = "quoted_comp";
            this.quoted_comp.ReadOnly = true;
            // 
            // google1
            // 
            this.google1.HeaderText = "Google #1";
            this.google1.Name = "google1";
            this.google1.ReadOnly = true;
            // 
            // domain1
            // 
            this.domain1.HeaderText = "#1 Domain";
            this.domain1.Name = "domain1";
            this.domain1.ReadOnly = true;
            // 
            // domain_pr
            // 
            this.domain_pr.HeaderText = "Domain PR";
            this.domain_pr.Name = "domain_pr";
            this.domain_pr.ReadOnly = true;
            // 
            // page_pr
            // 
            this.page_pr.HeaderText = "Page PR";
            this.page_pr.Name = "page_pr";
            this.page_pr.ReadOnly = true;
            // 
            // google_domain_links
            // 
            this.google_domain_links.HeaderText = "Google Domain Links";
            this.google_domain_links.Name = "google_domain_links";
            this.google_domain_links.ReadOnly = true;
            // 
            // google_page_links
            // 
            this.google_page_links.HeaderText = "Google Page Links";
            this.google_page_links.Name = "google_page_links";
            this.google_page_links.ReadOnly = true;
            // 
            // yahoo_domain_links
            // 
            this.yahoo_domain_links.HeaderText = "Yahoo Domain Links";
            this.yahoo_domain_links.Name = "yahoo_domain_links";
            this.yahoo_domain_links.ReadOnly = true;
            // 
            // yahoo_page_links
            // 
            this.yahoo_page_links.HeaderText = "Yahoo Page Links";
            this.yahoo_page_links.Name = "yahoo_page_links";
            this.yahoo_page_links.ReadOnly = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(298, 12);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(137, 34);
            this.button3.TabIndex = 12;
            this.button3.Text = "Export";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(872, 536);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Form1";
            this.Text = "Keyword Flood";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyword;
        private System.Windows.Forms.DataGridViewTextBoxColumn traffic;
        private System.Windows.Forms.DataGridViewTextBoxColumn comp;
        private System.Windows.Forms.DataGridViewTextBoxColumn quoted_comp;
        private System.Windows.Forms.DataGridViewTextBoxColumn google1;
        private System.Windows.Forms.DataGridViewTextBoxColumn domain1;
        private System.Windows.Forms.DataGridViewTextBoxColumn domain_pr;
        private System.Windows.Forms.DataGridViewTextBoxColumn page_pr;
        private System.Windows.Forms.DataGridViewTextBoxColumn google_domain_links;
        private System.Windows.Forms.DataGridViewTextBoxColumn google_page_links;
        private System.Windows.Forms.DataGridViewTextBoxColumn yahoo_domain_links;
        private System.Windows.Forms.DataGridViewTextBoxColumn yahoo_page_links;
        private System.Windows.Forms.Button button3;
    }
}
