/*
 * Shows a read-only grid of terminal states that refreshes itself once a second. Each timer tick
 * reads the registry held by the hosting MainForm and turns every entry into a TerminalRow of
 * display strings. It then binds the grid to that new list. FormatDuration formats the time spans
 * and BuildHistoryString builds each terminal's status trail, and column captions are localized
 * again after every rebind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZaldeRix.App;
using ZaldeRix.App.CustomControls.Terminal;
using ZaldeRix.App.Windowing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.App.Forms.TerminalMonitor
{
	public class TerminalMonitorDocument : UserControl
	{
		private IContainer components = null;

		private GridControl gridTerminals;

		private GridView gridViewTerminals;

		private System.Windows.Forms.Timer refreshTimer;

		public TerminalMonitorDocument()
		{
			this.InitializeComponent();
			ControlLocalizer.LocalizeControl(this);
		}

		private void refreshTimer_Tick(object sender, EventArgs e)
		{
			// Until the control sits on a MainForm that has a registry, ticks do nothing;
			// refreshing starts once one is found.
			TerminalStateRegistry terminalStateRegistry = (this.FindForm() as MainForm)?.TerminalStateRegistry;
			if (terminalStateRegistry == null)
			{
				return;
			}
			// One timestamp is used for all rows, so every duration is measured against the same
			// instant.
			DateTime utcNow = DateTime.UtcNow;
			List<TerminalRow> list = new List<TerminalRow>();
			foreach (TerminalStateEntry entry in terminalStateRegistry.GetAll())
			{
				TerminalRow item = new TerminalRow
				{
					Label = entry.Label,
					Status = Localizer2.GetEnumText<TerminalStatus>(entry.Status),
					TimeInStatus = TerminalMonitorDocument.FormatDuration(utcNow - entry.EnteredAtUtc),
					TimeAlive = TerminalMonitorDocument.FormatDuration(utcNow - entry.RegisteredAtUtc),
					History = TerminalMonitorDocument.BuildHistoryString(terminalStateRegistry.GetHistory(entry.TerminalId), entry.Status)
				};
				list.Add(item);
			}
			// A fresh list is bound on each tick instead of updating rows in place, and captions
			// are then applied again, finding columns by the TerminalRow property names.
			gridTerminals.DataSource = list;
			this.ApplyColumnCaptions();
		}

		private void ApplyColumnCaptions()
		{
			this.SetColumnCaption("Label", Localizer2.GetText("TerminalMonitorDocument.col.Label", "Label"));
			this.SetColumnCaption("Status", Localizer2.GetText("TerminalMonitorDocument.col.Status", "Status"));
			this.SetColumnCaption("TimeInStatus", Localizer2.GetText("TerminalMonitorDocument.col.TimeInStatus", "Time In Status"));
			this.SetColumnCaption("TimeAlive", Localizer2.GetText("TerminalMonitorDocument.col.TimeAlive", "Time Alive"));
			this.SetColumnCaption("History", Localizer2.GetText("TerminalMonitorDocument.col.History", "History"));
		}

		private void SetColumnCaption(string fieldName, string caption)
		{
			GridColumn column = this.gridViewTerminals.Columns[fieldName];
			// Columns that are not present are skipped, and a caption is written only when it
			// differs.
			if (column != null && column.Caption != caption)
			{
				column.Caption = caption;
			}
		}

		private sealed class TerminalRow
		{
			public string Label { get; set; }

			public string Status { get; set; }

			public string TimeInStatus { get; set; }

			public string TimeAlive { get; set; }

			public string History { get; set; }
		}

		/// <summary>
		/// Picks the largest whole unit: 3725 seconds gives "1h 2m", 95 seconds gives "1m 35s", and
		/// 42.7 seconds gives "42s".
		/// </summary>
		private static string FormatDuration(TimeSpan span)
		{
			if (span.TotalHours >= 1.0)
			{
				return $"{(int)span.TotalHours}h {span.Minutes}m";
			}
			if (span.TotalMinutes >= 1.0)
			{
				return $"{(int)span.TotalMinutes}m {span.Seconds}s";
			}
			return $"{(int)span.TotalSeconds}s";
		}

		/// <summary>
		/// Each past transition becomes its status plus duration, joined by arrows and ending with
		/// the current status and "..."; an empty history leaves only the current status and "...".
		/// </summary>
		private static string BuildHistoryString(IReadOnlyList<TerminalTransition> history, TerminalStatus currentStatus) {
			var parts = history.Select(t => Localizer2.GetEnumText<TerminalStatus>(t.Status) + " " + FormatDuration(TimeSpan.FromMilliseconds(t.DurationMs)));
			return string.Join(" -> ", parts) + (history.Count > 0 ? " -> " : "") + Localizer2.GetEnumText<TerminalStatus>(currentStatus) + "...";
		}

		protected override void Dispose(bool disposing)
		{
			// The container owns the refresh timer, so disposing it also stops the ticks.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gridTerminals = new DevExpress.XtraGrid.GridControl();
			this.gridViewTerminals = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)this.gridTerminals).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.gridViewTerminals).BeginInit();
			this.SuspendLayout();
			// 
			// gridTerminals
			// 
			this.gridTerminals.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTerminals.Location = new System.Drawing.Point(0, 0);
			this.gridTerminals.MainView = this.gridViewTerminals;
			this.gridTerminals.Name = "gridTerminals";
			this.gridTerminals.Size = new System.Drawing.Size(900, 500);
			this.gridTerminals.TabIndex = 0;
			this.gridTerminals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTerminals});
			// 
			// gridViewTerminals
			// 
			this.gridViewTerminals.GridControl = this.gridTerminals;
			this.gridViewTerminals.Name = "gridViewTerminals";
			this.gridViewTerminals.OptionsBehavior.Editable = false;
			this.gridViewTerminals.OptionsView.ShowGroupPanel = false;
			// 
			// refreshTimer
			// 
			this.refreshTimer.Enabled = true;
			this.refreshTimer.Interval = 1000;
			this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
			// 
			// TerminalMonitorDocument
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.gridTerminals);
			this.Name = "TerminalMonitorDocument";
			this.Size = new System.Drawing.Size(900, 500);
			((System.ComponentModel.ISupportInitialize)this.gridTerminals).EndInit();
			((System.ComponentModel.ISupportInitialize)this.gridViewTerminals).EndInit();
			this.ResumeLayout(false);
		}
	}
}
