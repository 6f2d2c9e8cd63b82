using System.ComponentModel;
using ZaldeRix.App.Windowing;

namespace ZaldeRix.App.Forms.Faq
{
    partial class FaqDocument
    {
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.Windows.Forms.Panel pnlTop;
        private ZaldeRix.App.CustomControls.WaitTextBox txtSearch;
        private System.Windows.Forms.FlowLayoutPanel flow;
        private ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl emptyState;
        private System.Windows.Forms.Timer statusTimer;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.txtSearch = new ZaldeRix.App.CustomControls.WaitTextBox();
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.emptyState = new ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlTop.SuspendLayout();
            this.flow.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlTop
            //
            this.pnlTop.Controls.Add(this.txtSearch);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(900, 44);
            this.pnlTop.TabIndex = 0;
            //
            // txtSearch
            //
            this.txtSearch.DefaultImage = ImageResources.ResourceIcon41();
            this.txtSearch.Location = new System.Drawing.Point(12, 10);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(320, 22);
            this.txtSearch.StepInterval = 50;
            this.txtSearch.TabIndex = 0;
            this.txtSearch.WaitTime = 0.4F;
            this.txtSearch.TextWaitEnded += new ZaldeRix.App.CustomControls.OnTextWaitEnded(this.txtSearch_TextWaitEnded);
            //
            // flow
            //
            this.flow.AutoScroll = true;
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Location = new System.Drawing.Point(0, 44);
            this.flow.Name = "flow";
            this.flow.Padding = new System.Windows.Forms.Padding(8);
            this.flow.Size = new System.Drawing.Size(900, 556);
            this.flow.TabIndex = 1;
            //
            // emptyState
            //
            this.emptyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emptyState.Location = new System.Drawing.Point(0, 44);
            this.emptyState.Name = "emptyState";
            this.emptyState.Size = new System.Drawing.Size(900, 556);
            this.emptyState.TabIndex = 0;
            this.emptyState.Visible = false;
            //
            // statusTimer
            //
            this.statusTimer.Interval = 2000;
            this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
            //
            // FaqDocument
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emptyState);
            this.Controls.Add(this.flow);
            this.Controls.Add(this.pnlTop);
            this.Name = "FaqDocument";
            this.Size = new System.Drawing.Size(900, 600);
            this.pnlTop.ResumeLayout(false);
            this.flow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
