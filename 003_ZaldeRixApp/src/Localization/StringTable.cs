namespace Localization
{
    /// <summary>
    /// The App's string pool: the command-line switches and file names of Program, the key parts
    /// of ControlLocalizer, the language file's names, the hook event names and settings keys of
    /// Claude Code, the startup self-check's names and messages, the resource keys of
    /// ImageResources, the designer names and texts of a few controls, the tour bindings'
    /// names, and the diagnostic texts of the terminal. Each value is read off its call sites,
    /// the constants beside them and the readable twin files (FormLocalizer for ControlLocalizer,
    /// the literal cases of TerminalStateRegistry, the tour bindings of ZaldeRix.App/Tours).
    /// Where the code leaves the choice open, the value was chosen and a comment says so. The
    /// translation keys that were chosen follow the screens' own form, "Class.kind.Name".
    /// </summary>
    internal static class StringTable
    {
        // Program: the forwarded-launch protocol of MainForm.HandleForwardedLaunch (joined with
        // " " here, split on ' ' there; "focus" when there are no arguments).
        public static string GetString2() => " ";
        public static string GetString3() => "focus";

        // Chosen: the translation key and English title of the failed startup check.
        public static string GetString4() => "Program.msg.StartupCheckFailed.Title";
        public static string GetString5() => "ZaldeRix cannot start";

        /// <summary>
        /// The app data folder (as 001_Data names it), the licence product code, and the
        /// resource key of ImageResources.ResourceIcon20 (the app's bitmap).
        /// </summary>
        public static string GetString6() => "ZaldeRix";

        // Chosen: the licence server (a reserved example domain) and the product's display name.
        public static string GetString7() => "https://licensing.example.com/zalderix";
        public static string GetString8() => "ZaldeRix for Claude Code";

        /// <summary>The switch of an unattended scheduled run, followed by the entry's id.</summary>
        public static string GetString9() => "--run-scheduled";

        // Chosen: the switch of the auto-test run, followed by a project's path.
        public static string GetString10() => "--autotest";

        // Chosen: two keys of the licence client (as its stand-in names them) whose English
        // text the program gives itself.
        public static string GetString11() => "LicenseClient.Manage.Title";
        public static string GetString12() => "LicenseClient.Status.Unlicensed";
        public static string GetString13() => "ZaldeRix licence";
        public static string GetString14() => "Not licensed";

        // Chosen: the settings file's XML root element (a valid XML name) and its file name.
        public static string GetString15() => "AppSettings";
        public static string GetString16() => "settings.xml";

        // Chosen: the texts of Program's error log.
        public static string GetString17() => " InitializeLocalization failed: ";
        public static string GetString18() => "Unhandled exception (IsTerminating=";
        public static string GetString19() => ")";
        public static string GetString20() => "Thread exception";
        public static string GetString21() => "Program.msg.UnexpectedError.Title";
        public static string GetString22() => "Unexpected error";
        public static string GetString23() => "Unobserved task exception";

        /// <summary>The timestamp format of Program's error log and of the tour log.</summary>
        public static string GetString24() => "yyyy-MM-dd HH:mm:ss.fff";

        // Chosen: between the timestamp and the context of an error log line.
        public static string GetString25() => " | ";

        /// <summary>
        /// Chosen: what ends a diagnostic line (Program's error log, the registry's and the
        /// terminal's traces). No terminator reads right after all of its sites (a path, a
        /// command line, a key list, escaped output), so it adds nothing.
        /// </summary>
        public static string GetString26() => "";

        // Chosen: the error log's text when there is no exception, and its file under Temp.
        public static string GetString27() => "(no exception object)";
        public static string GetString28() => "ZaldeRix_Errors.log";

        // The resource keys of ImageResources ("A.b"), one per accessor, named as the accessor
        // that reads it (ResourceIcon20 reads GetString6).
        public static string GetString29() => "ResourceIcon01";
        public static string GetString30() => "ResourceIcon02";
        public static string GetString31() => "ResourceIcon03";
        public static string GetString32() => "ResourceIcon04";
        public static string GetString33() => "ResourceIcon05";
        public static string GetString34() => "ResourceIcon06";
        public static string GetString35() => "ResourceIcon07";
        public static string GetString36() => "ResourceIcon08";
        public static string GetString37() => "ResourceIcon09";
        public static string GetString38() => "ResourceIcon10";
        public static string GetString39() => "ResourceIcon11";
        public static string GetString40() => "ResourceIcon12";
        public static string GetString41() => "ResourceIcon13";
        public static string GetString42() => "ResourceIcon14";
        public static string GetString43() => "ResourceIcon15";
        public static string GetString44() => "ResourceIcon16";
        public static string GetString45() => "ResourceIcon17";
        public static string GetString46() => "ResourceIcon18";
        public static string GetString47() => "ResourceIcon19";
        public static string GetString48() => "ResourceIcon21";
        public static string GetString49() => "ResourceIcon22";
        public static string GetString50() => "ResourceIcon23";
        public static string GetString51() => "ResourceIcon24";
        public static string GetString52() => "ResourceIcon25";
        public static string GetString53() => "ResourceIcon26";
        public static string GetString54() => "ResourceIcon27";
        public static string GetString55() => "ResourceIcon28";
        public static string GetString56() => "ResourceIcon29";
        public static string GetString57() => "ResourceIcon30";
        public static string GetString58() => "ResourceIcon31";
        public static string GetString59() => "ResourceIcon32";
        public static string GetString60() => "ResourceIcon33";
        public static string GetString61() => "ResourceIcon34";
        public static string GetString62() => "ResourceIcon35";
        public static string GetString63() => "ResourceIcon36";
        public static string GetString64() => "ResourceIcon37";
        public static string GetString65() => "ResourceIcon38";
        public static string GetString66() => "ResourceIcon39";
        public static string GetString67() => "ResourceIcon40";
        public static string GetString68() => "ResourceIcon41";
        public static string GetString69() => "ResourceIcon42";
        public static string GetString70() => "ResourceIcon43";
        public static string GetString71() => "ResourceIcon44";
        public static string GetString72() => "ResourceIcon45";
        public static string GetString73() => "ResourceIcon46";
        public static string GetString74() => "ResourceIcon47";
        public static string GetString75() => "ResourceIcon48";
        public static string GetString76() => "ResourceIcon49";
        public static string GetString77() => "ResourceIcon50";
        public static string GetString78() => "ResourceIcon51";
        public static string GetString79() => "ResourceIcon52";
        public static string GetString80() => "ResourceIcon53";
        public static string GetString81() => "ResourceIcon54";
        public static string GetString82() => "ResourceIcon55";
        public static string GetString83() => "ResourceIcon56";
        public static string GetString84() => "ResourceIcon57";
        public static string GetString85() => "ResourceIcon58";
        public static string GetString86() => "ResourceIcon59";
        public static string GetString87() => "ResourceIcon60";
        public static string GetString88() => "ResourceIcon61";
        public static string GetString89() => "ResourceIcon62";
        public static string GetString90() => "ResourceIcon63";
        public static string GetString91() => "ResourceIcon64";
        public static string GetString92() => "ResourceIcon65";
        public static string GetString93() => "ResourceIcon66";
        public static string GetString94() => "ResourceIcon67";
        public static string GetString95() => "ResourceIcon68";
        public static string GetString96() => "ResourceIcon69";
        public static string GetString97() => "ResourceIcon70";
        public static string GetString98() => "ResourceIcon71";
        public static string GetString99() => "ResourceIcon72";

        /// <summary>
        /// Chosen: the designer text of TourPopover's labels and form, replaced by Present before
        /// the popover is shown.
        /// </summary>
        public static string GetString100() => "";

        // Chosen: between the flush count and the text length and the fate of the output, in the
        // terminal's AppendOutput trace.
        public static string GetString134() => ", ";

        // Claude Code hook event names. 146 is the one the registry handles after its literal
        // cases (Notification); 143-149 are the registry's seven, 402 one more it ignores. Which
        // name goes with which of the other numbers was chosen: in the initializer's list they
        // then run in the order of a session.
        public static string GetString143() => "UserPromptSubmit";
        public static string GetString144() => "PreToolUse";
        public static string GetString145() => "SessionEnd";
        public static string GetString146() => "Notification";
        public static string GetString147() => "PermissionRequest";
        public static string GetString148() => "PostToolUse";
        public static string GetString149() => "Stop";

        /// <summary>
        /// The Notification kind that the relay passes in createdAt (Claude Code's
        /// notification_type) for which the terminal waits for input: a permission prompt.
        /// </summary>
        public static string GetString150() => "permission_prompt";

        /// <summary>
        /// The Notification kind after which the terminal is idle (unless completed): Claude has
        /// waited for the user's next prompt for a while.
        /// </summary>
        public static string GetString151() => "idle_prompt";

        /// <summary>The key of a Claude Code hook's kind ("type": "command").</summary>
        public static string GetString159() => "type";

        // Chosen: between the context and the exception in the tour log.
        public static string GetString162() => ": ";

        // Chosen: the terminal page's message of a clicked link, and the key of the combo in its
        // shortcut message (the page is not in the checkout).
        public static string GetString176() => "terminal.link";
        public static string GetString178() => "combo";

        // The language file's fingerprint ignores line endings.
        public static string GetString181() => "\r\n";
        public static string GetString182() => "\n";

        /// <summary>
        /// The separator of translation keys (FormLocalizer's "." between type and field, and
        /// of the enum keys), also the mark of hidden folders that link resolution skips.
        /// </summary>
        public static string GetString187() => ".";

        // Chosen: the other folder that link resolution skips.
        public static string GetString188() => "node_modules";

        // Chosen: the terminal's link traces.
        public static string GetString189() => "ResolveLinkPath: found ";
        public static string GetString190() => "ResolveLinkPath failed: ";

        // The schemes of a web link.
        public static string GetString191() => "http://";
        public static string GetString192() => "https://";

        // Chosen: the trace of a link to a missing file.
        public static string GetString193() => "OpenLink: not found: ";

        /// <summary>The extension of the Markdown files the terminal opens in the viewer.</summary>
        public static string GetString194() => ".md";

        // Chosen: the trace of a Markdown link.
        public static string GetString195() => "OpenLink: Markdown link ";

        // Chosen: files of these kinds are shown in Explorer rather than run: explorer.exe
        // /select,"path" (the two quote pieces are distinct pool entries, so the first one holds
        // the switch).
        public static string GetString196() => ".exe";
        public static string GetString197() => ".dll";
        public static string GetString198() => "explorer.exe";
        public static string GetString199() => "/select,\"";
        public static string GetString200() => "\"";

        // Chosen: the terminal's session traces.
        public static string GetString201() => "OpenLink failed for '";
        public static string GetString202() => "': ";
        public static string GetString205() => " terminalId=";
        public static string GetString209() => "StartSessionCore env: ";
        public static string GetString210() => " => ";

        /// <summary>
        /// The message that tells the terminal page a new session starts (it clears the
        /// screen), as the page in Resources/Terminal/xterm-bundle takes it.
        /// </summary>
        public static string GetString211() => "terminal.clear";

        // Chosen: the trace of the terminal's disposal.
        public static string GetString219() => " Dispose: SessionAlive=";

        // Designer names: the web view (MarkdownViewControl's field webView2; also the name of
        // the terminal's web view) and the two controls.
        public static string GetString220() => "webView2";
        public static string GetString221() => "XtermTerminalControl";
        public static string GetString222() => "MarkdownViewControl";

        /// <summary>The UI font of the tour popover and the empty-state view.</summary>
        public static string GetString248() => "Segoe UI";

        // Chosen: the font of the Claude version icon's toolbar badge.
        public static string GetString250() => "Consolas";

        // Chosen: the English title of the toast for a link to a missing file.
        public static string GetString253() => "File not found";

        // Chosen: the badge's text, a terminal prompt.
        public static string GetString257() => ">_";

        // Chosen: after the folder button's name (it opens the list of subfolders below), and
        // the mark of a path shortened at its start.
        public static string GetString258() => " \u25BE";
        public static string GetString259() => "...";

        // Chosen: the folder navigator's access-denied toast.
        public static string GetString260() => "FolderNavigatorControl.toast.AccessDeniedTitle";
        public static string GetString261() => "Access denied";
        public static string GetString262() => "FolderNavigatorControl.toast.AccessDeniedBody";
        public static string GetString263() => "The folder {0} cannot be read.";

        // Designer names of FolderNavigatorControl.
        public static string GetString264() => "_rootPathTableLayoutPanel";
        public static string GetString265() => "_rootPathButton";
        public static string GetString266() => "_folderButton";
        public static string GetString267() => "_popupMenu";
        public static string GetString268() => "FolderNavigatorControl";

        // Designer names of EmptyStateControl; 271 is also the name of TourPopover's title label.
        public static string GetString269() => "layoutPanel";
        public static string GetString270() => "lblIcon";
        public static string GetString271() => "lblTitle";

        // Chosen: EmptyStateControl's designer texts, replaced by SetState.
        public static string GetString272() => "Title";
        public static string GetString273() => "lblMessage";
        public static string GetString274() => "Message";
        public static string GetString275() => "btnAction";
        public static string GetString276() => "Action";
        public static string GetString277() => "EmptyStateControl";

        /// <summary>The designer name and text of the screen-capture form.</summary>
        public static string GetString281() => "ScreenRegionCaptureForm";

        /// <summary>
        /// The folders under the exe's that hold the terminal page's "xterm-bundle" (where
        /// Resources/Terminal/xterm-bundle is).
        /// </summary>
        public static string GetString285() => "Resources";

        // Chosen: the names of the tour targets and conditions that TourBindingRegistry adds
        // (lowercase words joined by dashes, as the other bindings; "project-open" as the core
        // tests name it).
        public static string GetString316() => "document-control";
        public static string GetString317() => "ribbon-item";
        public static string GetString318() => "document-shown";
        public static string GetString319() => "single-instance";
        public static string GetString320() => "project-open";
        public static string GetString321() => "count-at-least";
        public static string GetString322() => "control-checked";
        public static string GetString323() => "control-shown";
        public static string GetString324() => "control-has-selection";
        public static string GetString325() => "project-folder-exists";

        // Chosen: the count probes and the message of an unknown one.
        public static string GetString326() => "projects";
        public static string GetString327() => "groups";
        public static string GetString328() => "prompt-history";
        public static string GetString329() => "Unknown count probe '";
        public static string GetString330() => "'.";

        // Chosen: the tour service's log context and its fault-pause and last-step texts.
        public static string GetString339() => "Disposing a tour window failed";
        public static string GetString340() => "TourService.fault.Title";
        public static string GetString341() => "Can't find this step's target";
        public static string GetString342() => "TourService.fault.Body";
        public static string GetString343() => "The part of the window this step points at is not visible. Bring it back into view and press Retry, or exit the tour.";
        public static string GetString344() => "TourService.btn.Retry";
        public static string GetString345() => "Retry";
        public static string GetString346() => "TourService.btn.Finish";
        public static string GetString347() => "Finish";
        public static string GetString348() => "ERROR ";

        /// <summary>The default language.</summary>
        public static string GetString350() => "en";

        // Chosen: the prefix of enum keys ("Enum.TypeName.Value"), and the separator between
        // the version and the fingerprint in the language file's stamp.
        public static string GetString351() => "Enum.";
        public static string GetString352() => "+";

        /// <summary>The language file on disk (CatalogLoader.CatalogFileName).</summary>
        public static string GetString353() => "Languages.csv";

        /// <summary>The fingerprint's format: two hex digits per byte.</summary>
        public static string GetString354() => "x2";

        /// <summary>The embedded language file (CatalogLoader.EmbeddedCatalogName).</summary>
        public static string GetString355() => "ZaldeRix.App.Languages.csv";

        // The key parts of ControlLocalizer, as its twin FormLocalizer writes them.
        public static string GetString356() => ".Text";
        public static string GetString357() => "Caption";
        public static string GetString358() => "Hint";
        public static string GetString359() => "Text";
        public static string GetString360() => "ApplicationButtonText";
        public static string GetString361() => "Items.";
        public static string GetString362() => "ToolTipText";
        public static string GetString363() => "ToolTip";
        public static string GetString364() => "SuperTip.";
        public static string GetString365() => "Properties";
        public static string GetString366() => "NullValuePrompt";
        public static string GetString367() => "NullText";

        /// <summary>The Tag of a control left untranslated.</summary>
        public static string GetString368() => "NoLoc";

        /// <summary>The parameter name of HookRelayDeployment.NeedsUpdate.</summary>
        public static string GetString369() => "bundledBytes";

        // Chosen: the startup self-check's messages (370-371, 377-378, 383-384, 387-396).
        public static string GetString370() => "StartupSelfCheck.msg.DatabaseFailed";
        public static string GetString371() => "The database could not be opened: {0}";

        // The embedded hook relay (StartupSelfCheck's constants).
        public static string GetString372() => "ZaldeRix.App.HookRelayPayload.ZaldeRix.HookRelay.exe";
        public static string GetString373() => "ZaldeRix.App.HookRelayPayload.Newtonsoft.Json.dll";

        // Where the relay is deployed: its folder (chosen) under LocalApplicationData\ZaldeRix,
        // and its two files, named as the embedded resources.
        public static string GetString374() => "HookRelay";
        public static string GetString375() => "ZaldeRix.HookRelay.exe";
        public static string GetString376() => "Newtonsoft.Json.dll";

        public static string GetString377() => "StartupSelfCheck.msg.RelayDeployFailed";
        public static string GetString378() => "The hook relay could not be deployed: {0}";

        // The Claude CLI's version check.
        public static string GetString379() => "claude";
        public static string GetString380() => "--version";

        // Chosen key; its English value is the page of StartupSelfCheck.Lcl_ClaudeCodeUrl.
        public static string GetString381() => "StartupSelfCheck.url.ClaudeCode";
        public static string GetString382() => "https://claude.com/product/claude-code";

        public static string GetString383() => "StartupSelfCheck.msg.ClaudeCliMissing";
        public static string GetString384() => "The Claude Code CLI (claude) was not found on the PATH. Install it and start ZaldeRix again.";

        // Claude Code's user settings file: ~/.claude/settings.json.
        public static string GetString385() => ".claude";
        public static string GetString386() => "settings.json";

        public static string GetString387() => "StartupSelfCheck.msg.SettingsUnreadable";
        public static string GetString388() => "Claude Code's settings file {0} could not be read: {1}";
        public static string GetString389() => "StartupSelfCheck.msg.RegisterHooks";
        public static string GetString390() => "ZaldeRix follows its terminals through Claude Code hooks, which are not registered yet in {0}.\n\nRegister them now?";
        public static string GetString391() => "StartupSelfCheck.msg.RegisterHooks.Title";
        public static string GetString392() => "Register Claude Code hooks";
        public static string GetString393() => "StartupSelfCheck.msg.HooksDeclined";
        public static string GetString394() => "ZaldeRix cannot run without its hooks in {0}.";
        public static string GetString395() => "StartupSelfCheck.msg.HooksFailed";
        public static string GetString396() => "The hooks could not be written to {0}: {1}";

        // Chosen: the message of a missing embedded resource.
        public static string GetString397() => "Embedded resource '";
        public static string GetString398() => "' was not found.";

        /// <summary>
        /// Claude Code's settings key of the hooks by event, and of the hook commands of one
        /// entry (both are "hooks").
        /// </summary>
        public static string GetString399() => "hooks";

        /// <summary>A hook's kind and the key of its command line (both "command").</summary>
        public static string GetString400() => "command";

        /// <summary>
        /// Chosen: the key of the hook command's (empty) argument list, as the claude stand-in
        /// reads it.
        /// </summary>
        public static string GetString401() => "args";

        // Chosen: the eighth hook event the initializer registers (the registry ignores it).
        public static string GetString402() => "SessionStart";

        // Chosen: the WebView2 user data folder under LocalApplicationData\ZaldeRix.
        public static string GetString421() => "WebView2";

        // Chosen: the translation key of the missing-file toast (the terminal's keys are
        // "claude_xterm.*").
        public static string GetString430() => "claude_xterm.link_not_found";

        // Chosen: the terminal's traces.
        public static string GetString431() => "OpenLink: raising MarkdownLinkClicked ";
        public static string GetString432() => "AppendOutput #";
        public static string GetString433() => " len=";
        public static string GetString434() => "buffered";
        public static string GetString435() => "posted";
        public static string GetString436() => " data=";

        // Chosen: the message that tells the terminal page its session has ended.
        public static string GetString437() => "terminal.exit";

        // The folder under Resources that holds "xterm-bundle" (Resources/Terminal/xterm-bundle).
        public static string GetString442() => "Terminal";

        // Chosen: the end of the resize burst's trace.
        public static string GetString452() => " (after start)";

        // Chosen: the labels of the tour bindings' arguments ("document type" and "control name"
        // as the bindings of ZaldeRix.App/Tours write them).
        public static string GetString466() => "form type";
        public static string GetString469() => "document type";
        public static string GetString470() => "control name";
        public static string GetString471() => "item name";
        public static string GetString472() => "probe name";
        public static string GetString473() => "minimum count";
        public static string GetString474() => "form or document type";
        public static string GetString475() => "list control name";

        // Chosen: the info badge of the callout hint: an italic "i" in a serif font.
        public static string GetString476() => "Georgia";
        public static string GetString477() => "i";

        // Chosen: the tour popover's mode line (a bullet, then the mode's text).
        public static string GetString478() => "\u25CF ";
        public static string GetString479() => "TourPopover.mode.Simulated";
        public static string GetString480() => "Your turn: use the highlighted control";
        public static string GetString481() => "TourPopover.mode.RealArea";
        public static string GetString482() => "Look at the highlighted area";

        // Chosen: the step counter's fallback separator and its designer format (string.Format
        // with the step and the count).
        public static string GetString483() => " / ";

        // Designer names and texts of TourPopover (the texts chosen).
        public static string GetString484() => "modeLabel";
        public static string GetString485() => "bodyLabel";
        public static string GetString486() => "stepLabel";
        public static string GetString487() => "{0} / {1}";
        public static string GetString488() => "dotsPanel";
        public static string GetString489() => "skipLabel";
        public static string GetString490() => "Skip step";
        public static string GetString491() => "backButton";
        public static string GetString492() => "Back";
        public static string GetString493() => "nextButton";
        public static string GetString494() => "Next";
        public static string GetString495() => "exitButton";
        public static string GetString496() => "Exit";
        public static string GetString497() => "TourPopover";

        // Chosen: the key prefixes of the DevExpress editors', grid's and bars' own strings
        // (prefix + the library's string id).
        public static string GetString498() => "DevExpress.XtraEditors.";
        public static string GetString499() => "DevExpress.XtraGrid.";
        public static string GetString500() => "DevExpress.XtraBars.";
    }
}
