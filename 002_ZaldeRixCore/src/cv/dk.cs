namespace cv
{
    /// <summary>
    /// Core's string pool: the keys of the tour file format, the texts of the problems its
    /// parsers report, the words and key names of the shortcut format and the language file's
    /// markers. Each value is read off its call sites and the readable twin of the tour parser
    /// (GuideJsonParser); where the code leaves the choice open the value was chosen, and says so.
    /// </summary>
    internal static class dk
    {
        // Punctuation shared by the parsers' messages and TourReference.ToString.
        internal static string c() => ".";
        internal static string d() => ": invalid JSON (";
        internal static string E() => ")";
        internal static string g() => "]";
        internal static string H() => ": ";
        internal static string h() => " is not an object.";
        internal static string i() => "\"";
        internal static string M() => ", ";
        internal static string m() => ".";
        internal static string ac() => "(";
        // Chosen: how a control reference introduces itself in a message.
        internal static string aC() => "control ";

        // The tour file format.
        internal static string aF() => "tours";
        internal static string s() => "id";
        internal static string J() => "title";
        internal static string aH() => "startNotice";
        internal static string ah() => "hidden";
        internal static string K() => "category";
        internal static string j() => "summary";
        internal static string aI() => "requires";
        internal static string N() => "steps";
        internal static string aJ() => "target";
        internal static string q() => "body";
        internal static string aK() => "completesWhen";
        internal static string aL() => "buttons";
        internal static string aM() => "interactive";
        internal static string an() => "exit";
        internal static string aO() => "back";
        internal static string ao() => "next";
        internal static string aP() => "skip";
        internal static string ap() => "check";
        internal static string aq() => "remedy";
        internal static string at() => "form";
        internal static string aU() => "control";
        internal static string au() => "name";
        internal static string aV() => "args";

        /// <summary>The category of a tour that names none: FaqCategories.Default.</summary>
        internal static string k() => "other";

        /// <summary>
        /// Chosen: tour and step ids are lowercase words joined by dashes, so that they fit
        /// the dotted translation keys of TourTextKeys and a command-line switch.
        /// </summary>
        internal static string BC() => "^[a-z0-9]+(-[a-z0-9]+)*$";

        // Where a problem was found.
        internal static string aG() => "tours[";
        internal static string O() => "steps[";
        internal static string ag() => ": tour ";
        internal static string p() => ", ";
        internal static string Q() => ", step ";
        internal static string ai() => ", requires";
        internal static string aj() => ", target";
        internal static string ak() => ", completesWhen";
        internal static string al() => ", buttons";
        internal static string aQ() => ", check";
        internal static string ar() => ", remedy";
        internal static string Bc() => "tour \"";
        internal static string BD() => ", step \"";
        internal static string Bd() => ", remedy target";

        // The problems the tour parser reports.
        internal static string ae() => ": the top level must be a JSON object.";
        internal static string af() => ": the \"tours\" array is missing or has the wrong type.";
        internal static string L() => ": the category \"";
        internal static string l() => "\" is not one of ";
        internal static string n() => ": a tour needs at least one step in \"steps\".";
        internal static string o() => ": two steps use the \"";
        internal static string P() => "\" identifier.";
        internal static string am() => ": the step can't be left: it has no Next button, no \"completesWhen\" and no Skip button.";
        internal static string aN() => " must be an object.";
        internal static string aR() => ": the \"remedy\" object is missing.";
        internal static string aS() => ": the reference is missing.";
        internal static string @as() => ": the reference names nothing.";
        internal static string aT() => ": a reference must be a name or an object.";
        internal static string av() => ": \"args\" must be an array.";
        internal static string aW() => ": args[";
        internal static string aw() => "] must be a string, a number or a boolean.";
        internal static string aX() => ": the identifier \"";
        internal static string ax() => "\" must be lowercase letters and digits, in words joined by dashes.";
        internal static string aY() => ": the field \"";
        internal static string ay() => "\" is missing.";
        internal static string aZ() => ": \"";
        internal static string az() => "\" must be a string.";
        internal static string BA() => "\" must not be empty.";
        internal static string Ba() => "\" must be true or false.";
        internal static string BB() => ": unknown field \"";
        internal static string Bb() => "\"; the fields allowed here are ";
        internal static string aD() => "The tour files have ";
        internal static string ad() => " problem(s):";
        internal static string aE() => "  - ";

        // The language file.
        internal static string CK() => "The language file is empty.";
        internal static string Ck() => "The language file has no rows.";
        internal static string CL() => "English";
        internal static string Cl() => "The first row must name the English column, then at least one language code.";
        internal static string CM() => "Column ";
        internal static string Cm() => " of the first row has no language code.";
        /// <summary>A column headed "en" repeats the English text: it is not a translation.</summary>
        internal static string CN() => "en";
        internal static string Cn() => "The language \"";
        internal static string CO() => "\" appears twice.";
        internal static string Co() => "Line ";
        internal static string CP() => " has ";
        internal static string Cp() => " cells, where the first row has ";
        internal static string CQ() => " has no English text.";
        internal static string Cq() => ": the text \"";
        internal static string CR() => "A quoted cell is never closed.";
        internal static string Cr() => "#version=";
        internal static string CC() => "\r\n";

        // The shortcut format: modifier words (compared in lower case), key names, stored prefixes.
        internal static string CS() => "ctrl";
        internal static string Cs() => "alt";
        internal static string CT() => "shift";
        internal static string Cw() => "Ctrl+";
        internal static string CX() => "Alt+";
        internal static string Cx() => "Shift+";
        internal static string cA() => "F";
        internal static string Ct() => "F4";
        internal static string CY() => "printscreen";
        internal static string Cy() => "prtsc";
        internal static string CZ() => "prtscn";
        internal static string Cz() => "PrintScreen";

        // Ctrl+ these is what Windows Forms' text boxes do on their own: select all, copy, paste, cut, undo.
        internal static string CU() => "A";
        internal static string Cu() => "C";
        internal static string CV() => "V";
        internal static string Cv() => "X";
        internal static string CW() => "Z";

        // Plain Ctrl+ these is what Claude Code's own prompt line uses (with F, above).
        internal static string ca() => "B";
        internal static string cB() => "D";
        internal static string cb() => "E";
        internal static string cC() => "G";
        internal static string cc() => "H";
        internal static string cD() => "K";
        internal static string cd() => "L";
        internal static string Bs() => "N";
        internal static string cE() => "O";
        internal static string ce() => "P";
        internal static string cF() => "R";
        internal static string cf() => "T";
        internal static string cG() => "U";
        internal static string cg() => "W";

        // Chosen: the default terminal shortcuts, distinct, legal and clear of Claude Code's own.
        internal static string cH() => "Ctrl+Shift+S";
        internal static string ch() => "Ctrl+Shift+A";
        internal static string cI() => "Ctrl+Shift+L";
        internal static string ci() => "Ctrl+PrintScreen";
        internal static string cJ() => "Ctrl+Shift+R";
        internal static string cj() => "Ctrl+Shift+K";
        internal static string cK() => "A default shortcut does not parse: ";
    }
}
