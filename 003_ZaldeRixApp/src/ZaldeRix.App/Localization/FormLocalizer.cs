using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;

namespace ZaldeRix.App.Localization
{
    /// <summary>
    /// Tier 2: applies translations to a live form / user control.
    ///
    /// Apply() walks the fields declared on the owner's own type (the designer-generated
    /// components and controls) and translates the elements it recognizes. There is no
    /// control-tree walk: fields of every other type are ignored outright.
    ///
    /// Keys use the owner's type name plus the component's designer field name.
    /// Controls whose Tag is "NoLoc" are excluded outright.
    /// </summary>
    internal static class FormLocalizer
    {
        private const string NoLocTag = "NoLoc";
        /// <summary>
        /// DeclaredOnly means fields inherited from a base form class are not visited. Only the
        /// owner's own designer fields are translated.
        /// </summary>
        private const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.NonPublic
            | BindingFlags.Public | BindingFlags.DeclaredOnly;

        public static void Apply(Control owner)
        {
            if (owner == null) return;
            string typeName = owner.GetType().Name;
            // The owner's own caption uses the key "<TypeName>.Text", e.g. "MainForm.Text".
            string self = Loc.Lookup(typeName + ".Text");
            if (self != null) owner.Text = self;

            // Serialized component objects: toolbar buttons, bar submenu items, grid columns,
            // status-bar items, ribbon pages/groups, navigation pages.
            foreach (FieldInfo field in owner.GetType().GetFields(DeclaredFields))
            {
                // Fields of any type are read, including plain strings or numbers. Translate
                // silently ignores values it does not recognize.
                object component = field.GetValue(owner);
                if (component != null)
                    Translate(typeName + "." + field.Name + ".", component);
            }
        }

        private static void Set(string key, Action<string> assign)
        {
            // Only a null lookup leaves the current value in place. A non-null result, even an
            // empty one, is assigned.
            string value = Loc.Lookup(key);
            if (value != null) assign(value);
        }

        private static void Translate(string prefix, object element)
        {
            if (element is BarItem barItem)
            {
                Set(prefix + "Caption", v => barItem.Caption = v);
                Set(prefix + "Hint", v => barItem.Hint = v);
                TranslateSuperTip(prefix, barItem.SuperTip);
                return;                             // a bar item is not a control host
            }
            if (element is Bar toolbar)
            {
                Set(prefix + "Text", v => toolbar.Text = v);
                return;
            }
            if (element is AccordionControlElement accordionElement)
            {
                Set(prefix + "Text", v => accordionElement.Text = v);
                Set(prefix + "Hint", v => accordionElement.Hint = v);
                TranslateSuperTip(prefix, accordionElement.SuperTip);
                return;
            }
            if (element is RibbonPage ribbonPage)
            {
                Set(prefix + "Text", v => ribbonPage.Text = v);
                return;
            }
            if (element is RibbonPageGroup ribbonGroup)
            {
                Set(prefix + "Text", v => ribbonGroup.Text = v);
                return;
            }
            if (element is GridColumn gridColumn)
            {
                Set(prefix + "Caption", v => gridColumn.Caption = v);
                return;
            }
            if (element is TreeListColumn treeColumn)
            {
                Set(prefix + "Caption", v => treeColumn.Caption = v);
                return;
            }
            if (element is NavigationPageBase navigationPage)
            {
                Set(prefix + "Caption", v => navigationPage.Caption = v);
                return;
            }
            if (element is RibbonControl ribbon)
            {
                Set(prefix + "ApplicationButtonText", v => ribbon.ApplicationButtonText = v);
                return;
            }
            // ComboBoxEdit is a Control, so this branch must precede the Control branch to reach
            // its items. It does not fall through to the Text or ToolTip keys.
            if (element is ComboBoxEdit combo)
            {
                if (IsOptedOut(combo)) return;
                for (int i = 0; i < combo.Properties.Items.Count; i++)
                {
                    int index = i;
                    // Items are keyed by position, e.g. "MainForm.cmbMode.Items.2" replaces the
                    // third entry. Reordering items in the designer shifts which translation each
                    // one gets.
                    Set(prefix + "Items." + index, v => combo.Properties.Items[index] = v);
                }
                TranslateEditorProperties(prefix, combo);
                return;
            }
            // This check must stay ahead of the RepositoryItem branch; the image combo is also a
            // RepositoryItem, and its item descriptions would otherwise never be translated.
            if (element is RepositoryItemImageComboBox imageCombo)
            {
                for (int i = 0; i < imageCombo.Items.Count; i++)
                {
                    ImageComboBoxItem item = imageCombo.Items[i];
                    Set(prefix + "Items." + i, v => item.Description = v);
                }
                TranslatePlaceholderProperties(prefix, imageCombo);
                return;
            }
            if (element is RepositoryItem repositoryItem)
            {
                TranslatePlaceholderProperties(prefix, repositoryItem);
                return;
            }
            if (element is System.Windows.Forms.ToolStripItem toolStripItem)
            {
                Set(prefix + "Text", v => toolStripItem.Text = v);
                Set(prefix + "ToolTipText", v => toolStripItem.ToolTipText = v);
                return;
            }
            if (element is Control control)
            {
                // Whole-control opt-out via the NoLoc tag: such a control keeps its text untouched.
                if (IsOptedOut(control)) return;

                Set(prefix + "Text", v => control.Text = v);
                TranslateEditorProperties(prefix, control);
                if (control is BaseControl baseControl)
                {
                    Set(prefix + "ToolTip", v => baseControl.ToolTip = v);
                    TranslateSuperTip(prefix, baseControl.SuperTip);
                }
            }
        }

        // Super tip items are keyed by their index; title and body items are both translated.
        private static void TranslateSuperTip(string prefix, SuperToolTip tip)
        {
            if (tip == null) return;
            for (int i = 0; i < tip.Items.Count; i++)
            {
                // The index counts every item, including ones that are neither title nor body. A
                // tip with title, separator and body uses keys SuperTip.0 and SuperTip.2.
                string key = prefix + "SuperTip." + i;
                BaseToolTipItem item = tip.Items[i];
                if (item is ToolTipTitleItem titleItem)
                    Set(key, v => titleItem.Text = v);
                else if (item is ToolTipItem bodyItem)
                    Set(key, v => bodyItem.Text = v);
            }
        }

        // Editors keep their text/prompt in a Properties object or inside individual items, not
        // directly on the control.
        private static void TranslateEditorProperties(string prefix, Control control)
        {
            PropertyInfo pi = FindProperty(control.GetType(), "Properties");
            // pi is null when no public instance Properties exists anywhere in the hierarchy. Such
            // controls get no placeholder keys.
            object properties = pi == null ? null : pi.GetValue(control, null);
            if (properties != null) TranslatePlaceholderProperties(prefix, properties);
        }

        // NullValuePrompt: gray watermark text (date edits, memo boxes).
        // NullText: the repository item's null display text.
        private static void TranslatePlaceholderProperties(string prefix, object target)
        {
            foreach (string name in new[] { "NullValuePrompt", "NullText" })
            {
                PropertyInfo pi = FindProperty(target.GetType(), name);
                // A property is skipped unless it is a writable string. Where the name exists but
                // is typed otherwise, nothing is assigned.
                if (pi == null || pi.PropertyType != typeof(string) || !pi.CanWrite) continue;
                PropertyInfo captured = pi;
                Set(prefix + name, v => captured.SetValue(target, v, null));
            }
        }

        // DevExpress properties live on base classes; BindingFlags.DeclaredOnly skips them, so
        // walk the hierarchy explicitly.
        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                // The walk starts at the most derived type, so a redeclared property is found
                // before the base one.
                PropertyInfo pi = current.GetProperty(name,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (pi != null) return pi;
            }
            return null;
        }

        private static bool IsOptedOut(Control control)
        {
            // The comparison is ordinal and case-sensitive. A Tag of "noloc" or a non-string Tag
            // does not opt out.
            return NoLocTag.Equals(control.Tag as string, StringComparison.Ordinal);
        }
    }
}
