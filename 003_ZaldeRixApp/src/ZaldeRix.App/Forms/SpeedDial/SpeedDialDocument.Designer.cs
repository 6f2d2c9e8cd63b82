#pragma warning disable 1591

namespace ZaldeRix.App.Forms.SpeedDial
{
    partial class SpeedDialDocument
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.bannerPanel = new DevExpress.XtraEditors.PanelControl();
            this.lblWelcome = new DevExpress.XtraEditors.LabelControl();
            this.lblWelcomeSubtitle = new DevExpress.XtraEditors.LabelControl();
            this.grpRecents = new DevExpress.XtraEditors.GroupControl();
            this.flowRecents = new System.Windows.Forms.FlowLayoutPanel();
            this.grpFavorites = new DevExpress.XtraEditors.GroupControl();
            this.flowFavorites = new System.Windows.Forms.FlowLayoutPanel();
            this.grpTools = new DevExpress.XtraEditors.GroupControl();
            this.flowTools = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlWeatherInfo = new DevExpress.XtraEditors.PanelControl();
            this.picTimeOfDay = new DevExpress.XtraEditors.PictureEdit();
            this.lblDate = new DevExpress.XtraEditors.LabelControl();
            this.lblTime = new DevExpress.XtraEditors.LabelControl();
            this.lblLocation = new DevExpress.XtraEditors.LabelControl();
            this.lblTimeZone = new DevExpress.XtraEditors.LabelControl();
            this.separator1 = new System.Windows.Forms.Panel();
            this.lblCurrentHeader = new DevExpress.XtraEditors.LabelControl();
            this.picTemperature = new DevExpress.XtraEditors.PictureEdit();
            this.lblCurrentTemp = new DevExpress.XtraEditors.LabelControl();
            this.picWeatherCondition = new DevExpress.XtraEditors.PictureEdit();
            this.lblCurrentWeather = new DevExpress.XtraEditors.LabelControl();
            this.picFeelsLike = new DevExpress.XtraEditors.PictureEdit();
            this.lblFeelsLike = new DevExpress.XtraEditors.LabelControl();
            this.lblHumidity = new DevExpress.XtraEditors.LabelControl();
            this.lblWind = new DevExpress.XtraEditors.LabelControl();
            this.lblUV = new DevExpress.XtraEditors.LabelControl();
            this.separator2 = new System.Windows.Forms.Panel();
            this.lblForecastHeader = new DevExpress.XtraEditors.LabelControl();
            this.lblForecastTemp = new DevExpress.XtraEditors.LabelControl();
            this.lblForecastWeather = new DevExpress.XtraEditors.LabelControl();
            this.lblChanceOfRain = new DevExpress.XtraEditors.LabelControl();
            this.lblSunriseSunset = new DevExpress.XtraEditors.LabelControl();
            this.lblWeatherUnavailable = new DevExpress.XtraEditors.LabelControl();
            this.clockTimer = new System.Windows.Forms.Timer(components);
            this.weatherTimer = new System.Windows.Forms.Timer(components);
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemBanner = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRecents = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemFavorites = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTools = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemWeather = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bannerPanel)).BeginInit();
            this.bannerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpRecents)).BeginInit();
            this.grpRecents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFavorites)).BeginInit();
            this.grpFavorites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTools)).BeginInit();
            this.grpTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlWeatherInfo)).BeginInit();
            this.pnlWeatherInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTimeOfDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWeatherCondition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFeelsLike.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemBanner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRecents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFavorites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWeather)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.bannerPanel);
            this.layoutControl.Controls.Add(this.grpRecents);
            this.layoutControl.Controls.Add(this.grpFavorites);
            this.layoutControl.Controls.Add(this.grpTools);
            this.layoutControl.Controls.Add(this.pnlWeatherInfo);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutRoot;
            this.layoutControl.Size = new System.Drawing.Size(1000, 720);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl";
            // 
            // bannerPanel
            // 
            this.bannerPanel.Controls.Add(this.lblWelcomeSubtitle);
            this.bannerPanel.Controls.Add(this.lblWelcome);
            this.bannerPanel.Location = new System.Drawing.Point(12, 12);
            this.bannerPanel.Name = "bannerPanel";
            this.bannerPanel.Size = new System.Drawing.Size(644, 70);
            this.bannerPanel.TabIndex = 0;
            // 
            // lblWelcome
            // 
            this.lblWelcome.Appearance.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
            this.lblWelcome.Appearance.Options.UseFont = true;
            this.lblWelcome.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWelcome.Location = new System.Drawing.Point(18, 14);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(500, 28);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "Welcome to ZaldeRix";
            // 
            // lblWelcomeSubtitle
            // 
            this.lblWelcomeSubtitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblWelcomeSubtitle.Appearance.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.lblWelcomeSubtitle.Appearance.Options.UseFont = true;
            this.lblWelcomeSubtitle.Appearance.Options.UseForeColor = true;
            this.lblWelcomeSubtitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWelcomeSubtitle.Location = new System.Drawing.Point(18, 44);
            this.lblWelcomeSubtitle.Name = "lblWelcomeSubtitle";
            this.lblWelcomeSubtitle.Size = new System.Drawing.Size(500, 18);
            this.lblWelcomeSubtitle.TabIndex = 1;
            this.lblWelcomeSubtitle.Text = "Pick a project below, or jump straight into a module.";
            // 
            // grpRecents
            // 
            this.grpRecents.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.grpRecents.AppearanceCaption.Options.UseFont = true;
            this.grpRecents.Controls.Add(this.flowRecents);
            this.grpRecents.Location = new System.Drawing.Point(12, 98);
            this.grpRecents.Name = "grpRecents";
            this.grpRecents.Size = new System.Drawing.Size(644, 194);
            this.grpRecents.TabIndex = 1;
            this.grpRecents.Text = "RECENT PROJECTS";
            // 
            // flowRecents
            // 
            this.flowRecents.AutoScroll = true;
            this.flowRecents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowRecents.Location = new System.Drawing.Point(2, 23);
            this.flowRecents.Name = "flowRecents";
            this.flowRecents.Padding = new System.Windows.Forms.Padding(10);
            this.flowRecents.Size = new System.Drawing.Size(640, 169);
            this.flowRecents.TabIndex = 0;
            // 
            // grpFavorites
            // 
            this.grpFavorites.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.grpFavorites.AppearanceCaption.Options.UseFont = true;
            this.grpFavorites.Controls.Add(this.flowFavorites);
            this.grpFavorites.Location = new System.Drawing.Point(12, 304);
            this.grpFavorites.Name = "grpFavorites";
            this.grpFavorites.Size = new System.Drawing.Size(644, 194);
            this.grpFavorites.TabIndex = 2;
            this.grpFavorites.Text = "FAVORITE PROJECTS";
            // 
            // flowFavorites
            // 
            this.flowFavorites.AutoScroll = true;
            this.flowFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowFavorites.Location = new System.Drawing.Point(2, 23);
            this.flowFavorites.Name = "flowFavorites";
            this.flowFavorites.Padding = new System.Windows.Forms.Padding(10);
            this.flowFavorites.Size = new System.Drawing.Size(640, 169);
            this.flowFavorites.TabIndex = 0;
            // 
            // grpTools
            // 
            this.grpTools.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.grpTools.AppearanceCaption.Options.UseFont = true;
            this.grpTools.Controls.Add(this.flowTools);
            this.grpTools.Location = new System.Drawing.Point(12, 510);
            this.grpTools.Name = "grpTools";
            this.grpTools.Size = new System.Drawing.Size(644, 198);
            this.grpTools.TabIndex = 3;
            this.grpTools.Text = "QUICK TOOLS";
            // 
            // flowTools
            // 
            this.flowTools.AutoScroll = true;
            this.flowTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowTools.Location = new System.Drawing.Point(2, 23);
            this.flowTools.Name = "flowTools";
            this.flowTools.Padding = new System.Windows.Forms.Padding(10);
            this.flowTools.Size = new System.Drawing.Size(640, 173);
            this.flowTools.TabIndex = 0;
            // 
            // pnlWeatherInfo
            // 
            this.pnlWeatherInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlWeatherInfo.Controls.Add(this.picTimeOfDay);
            this.pnlWeatherInfo.Controls.Add(this.lblDate);
            this.pnlWeatherInfo.Controls.Add(this.lblTime);
            this.pnlWeatherInfo.Controls.Add(this.lblLocation);
            this.pnlWeatherInfo.Controls.Add(this.lblTimeZone);
            this.pnlWeatherInfo.Controls.Add(this.separator1);
            this.pnlWeatherInfo.Controls.Add(this.lblCurrentHeader);
            this.pnlWeatherInfo.Controls.Add(this.picTemperature);
            this.pnlWeatherInfo.Controls.Add(this.lblCurrentTemp);
            this.pnlWeatherInfo.Controls.Add(this.picWeatherCondition);
            this.pnlWeatherInfo.Controls.Add(this.lblCurrentWeather);
            this.pnlWeatherInfo.Controls.Add(this.picFeelsLike);
            this.pnlWeatherInfo.Controls.Add(this.lblFeelsLike);
            this.pnlWeatherInfo.Controls.Add(this.lblHumidity);
            this.pnlWeatherInfo.Controls.Add(this.lblWind);
            this.pnlWeatherInfo.Controls.Add(this.lblUV);
            this.pnlWeatherInfo.Controls.Add(this.separator2);
            this.pnlWeatherInfo.Controls.Add(this.lblForecastHeader);
            this.pnlWeatherInfo.Controls.Add(this.lblForecastTemp);
            this.pnlWeatherInfo.Controls.Add(this.lblForecastWeather);
            this.pnlWeatherInfo.Controls.Add(this.lblChanceOfRain);
            this.pnlWeatherInfo.Controls.Add(this.lblSunriseSunset);
            this.pnlWeatherInfo.Controls.Add(this.lblWeatherUnavailable);
            this.pnlWeatherInfo.Location = new System.Drawing.Point(668, 12);
            this.pnlWeatherInfo.Name = "pnlWeatherInfo";
            this.pnlWeatherInfo.Size = new System.Drawing.Size(320, 696);
            this.pnlWeatherInfo.TabIndex = 4;
            // 
            // picTimeOfDay
            // 
            this.picTimeOfDay.Location = new System.Drawing.Point(98, 10);
            this.picTimeOfDay.Name = "picTimeOfDay";
            this.picTimeOfDay.Properties.AllowFocused = false;
            this.picTimeOfDay.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picTimeOfDay.Properties.Appearance.Options.UseBackColor = true;
            this.picTimeOfDay.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picTimeOfDay.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picTimeOfDay.Size = new System.Drawing.Size(100, 100);
            this.picTimeOfDay.TabIndex = 0;
            // 
            // lblDate
            // 
            this.lblDate.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblDate.Appearance.Options.UseFont = true;
            this.lblDate.Appearance.Options.UseTextOptions = true;
            this.lblDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDate.Location = new System.Drawing.Point(10, 115);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(276, 25);
            this.lblDate.TabIndex = 1;
            // 
            // lblTime
            // 
            this.lblTime.Appearance.Font = new System.Drawing.Font("Segoe UI", 36F, System.Drawing.FontStyle.Bold);
            this.lblTime.Appearance.Options.UseFont = true;
            this.lblTime.Appearance.Options.UseTextOptions = true;
            this.lblTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTime.Location = new System.Drawing.Point(10, 145);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(276, 60);
            this.lblTime.TabIndex = 2;
            // 
            // lblLocation
            // 
            this.lblLocation.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblLocation.Appearance.Options.UseFont = true;
            this.lblLocation.Appearance.Options.UseTextOptions = true;
            this.lblLocation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblLocation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLocation.Location = new System.Drawing.Point(10, 210);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(276, 22);
            this.lblLocation.TabIndex = 3;
            // 
            // lblTimeZone
            // 
            this.lblTimeZone.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblTimeZone.Appearance.ForeColor = System.Drawing.Color.FromArgb(140, 140, 140);
            this.lblTimeZone.Appearance.Options.UseFont = true;
            this.lblTimeZone.Appearance.Options.UseForeColor = true;
            this.lblTimeZone.Appearance.Options.UseTextOptions = true;
            this.lblTimeZone.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTimeZone.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeZone.Location = new System.Drawing.Point(10, 235);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Size = new System.Drawing.Size(276, 20);
            this.lblTimeZone.TabIndex = 4;
            // 
            // separator1
            // 
            this.separator1.BackColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.separator1.Location = new System.Drawing.Point(10, 262);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(276, 1);
            this.separator1.TabIndex = 5;
            // 
            // lblCurrentHeader
            // 
            this.lblCurrentHeader.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblCurrentHeader.Appearance.ForeColor = System.Drawing.Color.FromArgb(140, 140, 140);
            this.lblCurrentHeader.Appearance.Options.UseFont = true;
            this.lblCurrentHeader.Appearance.Options.UseForeColor = true;
            this.lblCurrentHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrentHeader.Location = new System.Drawing.Point(10, 285);
            this.lblCurrentHeader.Name = "lblCurrentHeader";
            this.lblCurrentHeader.Size = new System.Drawing.Size(276, 18);
            this.lblCurrentHeader.TabIndex = 6;
            this.lblCurrentHeader.Text = "CURRENT CONDITIONS";
            // 
            // picTemperature
            // 
            this.picTemperature.Location = new System.Drawing.Point(10, 308);
            this.picTemperature.Name = "picTemperature";
            this.picTemperature.Properties.AllowFocused = false;
            this.picTemperature.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picTemperature.Properties.Appearance.Options.UseBackColor = true;
            this.picTemperature.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picTemperature.Size = new System.Drawing.Size(44, 44);
            this.picTemperature.TabIndex = 7;
            // 
            // lblCurrentTemp
            // 
            this.lblCurrentTemp.Appearance.Font = new System.Drawing.Font("Segoe UI", 27.75F, System.Drawing.FontStyle.Bold);
            this.lblCurrentTemp.Appearance.Options.UseFont = true;
            this.lblCurrentTemp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrentTemp.Location = new System.Drawing.Point(56, 308);
            this.lblCurrentTemp.Name = "lblCurrentTemp";
            this.lblCurrentTemp.Size = new System.Drawing.Size(230, 43);
            this.lblCurrentTemp.TabIndex = 8;
            // 
            // picWeatherCondition
            // 
            this.picWeatherCondition.Location = new System.Drawing.Point(10, 355);
            this.picWeatherCondition.Name = "picWeatherCondition";
            this.picWeatherCondition.Properties.AllowFocused = false;
            this.picWeatherCondition.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picWeatherCondition.Properties.Appearance.Options.UseBackColor = true;
            this.picWeatherCondition.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picWeatherCondition.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picWeatherCondition.Size = new System.Drawing.Size(70, 70);
            this.picWeatherCondition.TabIndex = 9;
            // 
            // lblCurrentWeather
            // 
            this.lblCurrentWeather.Appearance.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.lblCurrentWeather.Appearance.Options.UseFont = true;
            this.lblCurrentWeather.Appearance.Options.UseTextOptions = true;
            this.lblCurrentWeather.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrentWeather.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrentWeather.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrentWeather.Location = new System.Drawing.Point(85, 355);
            this.lblCurrentWeather.Name = "lblCurrentWeather";
            this.lblCurrentWeather.Size = new System.Drawing.Size(201, 70);
            this.lblCurrentWeather.TabIndex = 10;
            // 
            // picFeelsLike
            // 
            this.picFeelsLike.Location = new System.Drawing.Point(10, 430);
            this.picFeelsLike.Name = "picFeelsLike";
            this.picFeelsLike.Properties.AllowFocused = false;
            this.picFeelsLike.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picFeelsLike.Properties.Appearance.Options.UseBackColor = true;
            this.picFeelsLike.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picFeelsLike.Size = new System.Drawing.Size(44, 44);
            this.picFeelsLike.TabIndex = 11;
            // 
            // lblFeelsLike
            // 
            this.lblFeelsLike.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblFeelsLike.Appearance.Options.UseFont = true;
            this.lblFeelsLike.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFeelsLike.Location = new System.Drawing.Point(56, 440);
            this.lblFeelsLike.Name = "lblFeelsLike";
            this.lblFeelsLike.Size = new System.Drawing.Size(230, 24);
            this.lblFeelsLike.TabIndex = 12;
            // 
            // lblHumidity
            // 
            this.lblHumidity.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblHumidity.Appearance.Options.UseFont = true;
            this.lblHumidity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHumidity.Location = new System.Drawing.Point(10, 480);
            this.lblHumidity.Name = "lblHumidity";
            this.lblHumidity.Size = new System.Drawing.Size(276, 20);
            this.lblHumidity.TabIndex = 13;
            // 
            // lblWind
            // 
            this.lblWind.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblWind.Appearance.Options.UseFont = true;
            this.lblWind.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWind.Location = new System.Drawing.Point(10, 503);
            this.lblWind.Name = "lblWind";
            this.lblWind.Size = new System.Drawing.Size(276, 20);
            this.lblWind.TabIndex = 14;
            // 
            // lblUV
            // 
            this.lblUV.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblUV.Appearance.Options.UseFont = true;
            this.lblUV.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUV.Location = new System.Drawing.Point(10, 526);
            this.lblUV.Name = "lblUV";
            this.lblUV.Size = new System.Drawing.Size(276, 20);
            this.lblUV.TabIndex = 15;
            // 
            // separator2
            // 
            this.separator2.BackColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.separator2.Location = new System.Drawing.Point(10, 560);
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(276, 1);
            this.separator2.TabIndex = 16;
            // 
            // lblForecastHeader
            // 
            this.lblForecastHeader.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblForecastHeader.Appearance.ForeColor = System.Drawing.Color.FromArgb(140, 140, 140);
            this.lblForecastHeader.Appearance.Options.UseFont = true;
            this.lblForecastHeader.Appearance.Options.UseForeColor = true;
            this.lblForecastHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblForecastHeader.Location = new System.Drawing.Point(10, 576);
            this.lblForecastHeader.Name = "lblForecastHeader";
            this.lblForecastHeader.Size = new System.Drawing.Size(276, 18);
            this.lblForecastHeader.TabIndex = 17;
            this.lblForecastHeader.Text = "TODAY\'S FORECAST";
            // 
            // lblForecastTemp
            // 
            this.lblForecastTemp.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblForecastTemp.Appearance.Options.UseFont = true;
            this.lblForecastTemp.Appearance.Options.UseTextOptions = true;
            this.lblForecastTemp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblForecastTemp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblForecastTemp.Location = new System.Drawing.Point(10, 599);
            this.lblForecastTemp.Name = "lblForecastTemp";
            this.lblForecastTemp.Size = new System.Drawing.Size(276, 25);
            this.lblForecastTemp.TabIndex = 18;
            // 
            // lblForecastWeather
            // 
            this.lblForecastWeather.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblForecastWeather.Appearance.Options.UseFont = true;
            this.lblForecastWeather.Appearance.Options.UseTextOptions = true;
            this.lblForecastWeather.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblForecastWeather.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblForecastWeather.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblForecastWeather.Location = new System.Drawing.Point(10, 629);
            this.lblForecastWeather.Name = "lblForecastWeather";
            this.lblForecastWeather.Size = new System.Drawing.Size(276, 34);
            this.lblForecastWeather.TabIndex = 19;
            // 
            // lblChanceOfRain
            // 
            this.lblChanceOfRain.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblChanceOfRain.Appearance.Options.UseFont = true;
            this.lblChanceOfRain.Appearance.Options.UseTextOptions = true;
            this.lblChanceOfRain.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblChanceOfRain.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblChanceOfRain.Location = new System.Drawing.Point(10, 668);
            this.lblChanceOfRain.Name = "lblChanceOfRain";
            this.lblChanceOfRain.Size = new System.Drawing.Size(276, 20);
            this.lblChanceOfRain.TabIndex = 20;
            // 
            // lblSunriseSunset
            // 
            this.lblSunriseSunset.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblSunriseSunset.Appearance.Options.UseFont = true;
            this.lblSunriseSunset.Appearance.Options.UseTextOptions = true;
            this.lblSunriseSunset.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblSunriseSunset.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSunriseSunset.Location = new System.Drawing.Point(10, 693);
            this.lblSunriseSunset.Name = "lblSunriseSunset";
            this.lblSunriseSunset.Size = new System.Drawing.Size(276, 20);
            this.lblSunriseSunset.TabIndex = 21;
            // 
            // lblWeatherUnavailable
            // 
            this.lblWeatherUnavailable.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblWeatherUnavailable.Appearance.ForeColor = System.Drawing.Color.FromArgb(196, 110, 30);
            this.lblWeatherUnavailable.Appearance.Options.UseFont = true;
            this.lblWeatherUnavailable.Appearance.Options.UseForeColor = true;
            this.lblWeatherUnavailable.Appearance.Options.UseTextOptions = true;
            this.lblWeatherUnavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblWeatherUnavailable.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWeatherUnavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWeatherUnavailable.Location = new System.Drawing.Point(20, 260);
            this.lblWeatherUnavailable.Name = "lblWeatherUnavailable";
            this.lblWeatherUnavailable.Size = new System.Drawing.Size(256, 60);
            this.lblWeatherUnavailable.TabIndex = 22;
            this.lblWeatherUnavailable.Text = "Weather unavailable\r\nCheck the API key / location in Settings";
            this.lblWeatherUnavailable.Visible = false;
            // 
            // clockTimer
            // 
            this.clockTimer.Interval = 60000;
            this.clockTimer.Tick += new System.EventHandler(this.clockTimer_Tick);
            // 
            // weatherTimer
            // 
            this.weatherTimer.Interval = 900000;
            this.weatherTimer.Tick += new System.EventHandler(this.weatherTimer_Tick);
            // 
            // layoutRoot
            // 
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemBanner,
            this.layoutItemRecents,
            this.layoutItemFavorites,
            this.layoutItemTools,
            this.layoutItemWeather});
            this.layoutRoot.Name = "Root";
            this.layoutRoot.Size = new System.Drawing.Size(1000, 720);
            this.layoutRoot.TextVisible = false;
            // 
            // layoutItemBanner
            // 
            this.layoutItemBanner.Control = this.bannerPanel;
            this.layoutItemBanner.Location = new System.Drawing.Point(0, 0);
            this.layoutItemBanner.MaxSize = new System.Drawing.Size(0, 76);
            this.layoutItemBanner.MinSize = new System.Drawing.Size(200, 76);
            this.layoutItemBanner.Name = "layoutItemBanner";
            this.layoutItemBanner.Size = new System.Drawing.Size(650, 76);
            this.layoutItemBanner.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemBanner.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemBanner.TextVisible = false;
            // 
            // layoutItemRecents
            // 
            this.layoutItemRecents.Control = this.grpRecents;
            this.layoutItemRecents.Location = new System.Drawing.Point(0, 76);
            this.layoutItemRecents.MinSize = new System.Drawing.Size(200, 140);
            this.layoutItemRecents.Name = "layoutItemRecents";
            this.layoutItemRecents.Size = new System.Drawing.Size(650, 200);
            this.layoutItemRecents.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRecents.TextVisible = false;
            // 
            // layoutItemFavorites
            // 
            this.layoutItemFavorites.Control = this.grpFavorites;
            this.layoutItemFavorites.Location = new System.Drawing.Point(0, 276);
            this.layoutItemFavorites.MinSize = new System.Drawing.Size(200, 140);
            this.layoutItemFavorites.Name = "layoutItemFavorites";
            this.layoutItemFavorites.Size = new System.Drawing.Size(650, 200);
            this.layoutItemFavorites.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemFavorites.TextVisible = false;
            // 
            // layoutItemTools
            // 
            this.layoutItemTools.Control = this.grpTools;
            this.layoutItemTools.Location = new System.Drawing.Point(0, 476);
            this.layoutItemTools.MinSize = new System.Drawing.Size(200, 140);
            this.layoutItemTools.Name = "layoutItemTools";
            this.layoutItemTools.Size = new System.Drawing.Size(650, 244);
            this.layoutItemTools.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTools.TextVisible = false;
            // 
            // layoutItemWeather
            // 
            this.layoutItemWeather.Control = this.pnlWeatherInfo;
            this.layoutItemWeather.Location = new System.Drawing.Point(650, 0);
            this.layoutItemWeather.MaxSize = new System.Drawing.Size(320, 0);
            this.layoutItemWeather.MinSize = new System.Drawing.Size(320, 200);
            this.layoutItemWeather.Name = "layoutItemWeather";
            this.layoutItemWeather.Size = new System.Drawing.Size(320, 720);
            this.layoutItemWeather.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemWeather.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemWeather.TextVisible = false;
            // 
            // SpeedDialDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "SpeedDialDocument";
            this.Size = new System.Drawing.Size(1000, 720);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bannerPanel)).EndInit();
            this.bannerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpRecents)).EndInit();
            this.grpRecents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpFavorites)).EndInit();
            this.grpFavorites.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpTools)).EndInit();
            this.grpTools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlWeatherInfo)).EndInit();
            this.pnlWeatherInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picTimeOfDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTemperature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWeatherCondition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFeelsLike.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemBanner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRecents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFavorites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWeather)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private System.Windows.Forms.Timer clockTimer;
        private System.Windows.Forms.Timer weatherTimer;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemBanner;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRecents;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemFavorites;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTools;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemWeather;
        private DevExpress.XtraEditors.PanelControl bannerPanel;
        private DevExpress.XtraEditors.LabelControl lblWelcome;
        private DevExpress.XtraEditors.LabelControl lblWelcomeSubtitle;
        private DevExpress.XtraEditors.GroupControl grpRecents;
        private System.Windows.Forms.FlowLayoutPanel flowRecents;
        private DevExpress.XtraEditors.GroupControl grpFavorites;
        private System.Windows.Forms.FlowLayoutPanel flowFavorites;
        private DevExpress.XtraEditors.GroupControl grpTools;
        private System.Windows.Forms.FlowLayoutPanel flowTools;
        private DevExpress.XtraEditors.PanelControl pnlWeatherInfo;
        private DevExpress.XtraEditors.PictureEdit picTimeOfDay;
        private DevExpress.XtraEditors.LabelControl lblDate;
        private DevExpress.XtraEditors.LabelControl lblTime;
        private DevExpress.XtraEditors.LabelControl lblLocation;
        private DevExpress.XtraEditors.LabelControl lblTimeZone;
        private System.Windows.Forms.Panel separator1;
        private DevExpress.XtraEditors.LabelControl lblCurrentHeader;
        private DevExpress.XtraEditors.PictureEdit picTemperature;
        private DevExpress.XtraEditors.LabelControl lblCurrentTemp;
        private DevExpress.XtraEditors.PictureEdit picWeatherCondition;
        private DevExpress.XtraEditors.LabelControl lblCurrentWeather;
        private DevExpress.XtraEditors.PictureEdit picFeelsLike;
        private DevExpress.XtraEditors.LabelControl lblFeelsLike;
        private DevExpress.XtraEditors.LabelControl lblHumidity;
        private DevExpress.XtraEditors.LabelControl lblWind;
        private DevExpress.XtraEditors.LabelControl lblUV;
        private System.Windows.Forms.Panel separator2;
        private DevExpress.XtraEditors.LabelControl lblForecastHeader;
        private DevExpress.XtraEditors.LabelControl lblForecastTemp;
        private DevExpress.XtraEditors.LabelControl lblForecastWeather;
        private DevExpress.XtraEditors.LabelControl lblChanceOfRain;
        private DevExpress.XtraEditors.LabelControl lblSunriseSunset;
        private DevExpress.XtraEditors.LabelControl lblWeatherUnavailable;
    }
}

#pragma warning restore 1591
