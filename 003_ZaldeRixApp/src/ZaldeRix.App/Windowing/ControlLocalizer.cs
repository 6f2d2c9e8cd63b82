using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using Localization;
using System;
using System.Reflection;
using WinFormsControl = System.Windows.Forms.Control;

namespace ZaldeRix.App.Windowing;

/// <summary>
/// Walks the declared fields of a live form and pushes translations from the active language dictionary
/// into every supported DevExpress and WinForms element. Keys are built from the form's type name and the
/// field name; elements whose Tag carries the no-localization marker are left untouched.
/// </summary>
internal static class ControlLocalizer
{
	private const string Lcl_NoLocalizationTag = "NoLoc";
	private const BindingFlags Lcl_DeclaredInstanceFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

	/// <summary>
	/// Translates the form's own caption and then every non-null declared field of it.
	/// </summary>
	///
	/// <param name="p_Control">
	/// Conventionally <c>this</c> at the end of the constructor (all field-declared controls
	/// already assigned).
	/// </param>
	public static void LocalizeControl(WinFormsControl p_Control)
	{
		if (p_Control == null) { return; }

		// Keys start with the runtime type name, so a derived form looks up its own keys, not its
		// base form's.
		string _RootName = p_Control.GetType().Name;

		string _RootOrder = Localizer2.GetText(_RootName + StringTable.GetString356());
		// A null lookup means there is no translation, and the existing text is kept. All lookups
		// below follow this rule.
		if (_RootOrder != null) { p_Control.Text = _RootOrder; }

		// DeclaredOnly: fields inherited from a base form class are not visited.
		foreach (System.Reflection.FieldInfo _Field in p_Control.GetType().GetFields(Lcl_DeclaredInstanceFlags))
		{
			// Fields still unassigned are skipped, so controls created after this call stay
			// untranslated.
			object? _SubControl = _Field.GetValue(p_Control);
			if (_SubControl == null) { continue; }
			// For form MainForm and field _Save, the prefix is MainForm, separator, _Save,
			// separator. Each branch then appends its own suffix.
			Translate(_RootName + StringTable.GetString187() + _Field.Name + StringTable.GetString187(), _SubControl);
		}
	}

	/// <summary>
	/// Translates one element found on the form, dispatching on its concrete type.
	/// </summary>
	private static void Translate(string p_Priority, object p_Control)
	{
		if (p_Control == null) { return; }

		// Branch order matters. Specific types must come before general ones:
		// RepositoryItemImageComboBox before RepositoryItem, and ComboBoxEdit before the general
		// Control branch. Each branch returns, so an element is translated once.
		if (p_Control is BarItem _BarItem)
		{
			Translate_Name(p_Priority + StringTable.GetString357(), item => _BarItem.Caption = item);
			Translate_Name(p_Priority + StringTable.GetString358(), item => _BarItem.Hint = item);
			Translate_SuperTip(p_Priority, _BarItem.SuperTip);
			return;
		}

		if (p_Control is Bar _Bar)
		{
			Translate_Name(p_Priority + StringTable.GetString359(), item => _Bar.Text = item);
			return;
		}

		if (p_Control is AccordionControlElement _Accordion)
		{
			Translate_Name(p_Priority + StringTable.GetString359(), item => _Accordion.Text = item);
			Translate_Name(p_Priority + StringTable.GetString358(), item => _Accordion.Hint = item);
			Translate_SuperTip(p_Priority, _Accordion.SuperTip);
			return;
		}

		if (p_Control is RibbonPage _RibbonPage)
		{
			Translate_Name(p_Priority + StringTable.GetString359(), item => _RibbonPage.Text = item);
			return;
		}

		if (p_Control is RibbonPageGroup _PageGroup)
		{
			Translate_Name(p_Priority + StringTable.GetString359(), item => _PageGroup.Text = item);
			return;
		}

		if (p_Control is GridColumn _GridColumn)
		{
			Translate_Name(p_Priority + StringTable.GetString357(), item => _GridColumn.Caption = item);
			return;
		}

		if (p_Control is TreeListColumn _TreeListColumn)
		{
			Translate_Name(p_Priority + StringTable.GetString357(), item => _TreeListColumn.Caption = item);
			return;
		}

		if (p_Control is NavigationPageBase _NavigationPage)
		{
			Translate_Name(p_Priority + StringTable.GetString357(), item => _NavigationPage.Caption = item);
			return;
		}

		if (p_Control is RibbonControl _RibbonControl)
		{
			Translate_Name(p_Priority + StringTable.GetString360(), item => _RibbonControl.ApplicationButtonText = item);
			return;
		}

		if (p_Control is ComboBoxEdit _ComboBoxEdit)
		{
			// The Tag exclusion is checked only here and in the Control branch. Other element
			// kinds have no Tag check.
			if (Is_Excluded(_ComboBoxEdit)) { return; }
			for (int _ItemIndex = 0; _ItemIndex < _ComboBoxEdit.Properties.Items.Count; _ItemIndex++)
			{
				int _Captured = _ItemIndex;    // capture for lambda
				// Items are keyed by position, so reordering items moves their translations.
				Translate_Name(p_Priority + StringTable.GetString361() + _Captured.ToString(), item => _ComboBoxEdit.Properties.Items[_Captured] = item);
			}
			Translate_EditorProperties(p_Priority, _ComboBoxEdit);
			return;
		}

		if (p_Control is RepositoryItemImageComboBox _ImageCombo)
		{
			for (int _ItemIndex = 0; _ItemIndex < _ImageCombo.Items.Count; _ItemIndex++)
			{
				ImageComboBoxItem _Item = _ImageCombo.Items[_ItemIndex];
				// _Item is declared inside the loop, so each lambda sets its own item.
				Translate_Name(p_Priority + StringTable.GetString361() + _ItemIndex.ToString(), item => _Item.Description = item);
			}
			Translate_StringProperties(p_Priority, _ImageCombo);
			return;
		}

		if (p_Control is RepositoryItem _RepositoryItem)
		{
			Translate_StringProperties(p_Priority, _RepositoryItem);
			return;
		}

		// ToolStripItem is not a Control, so it needs its own branch before the Control branch.
		if (p_Control is System.Windows.Forms.ToolStripItem _ToolStripItem)
		{
			Translate_Name(p_Priority + StringTable.GetString359(), item => _ToolStripItem.Text = item);
			Translate_Name(p_Priority + StringTable.GetString362(), item => _ToolStripItem.ToolTipText = item);
			return;
		}

		if (p_Control is WinFormsControl _Control)
		{
			if (Is_Excluded(_Control)) { return; }
			Translate_Name(p_Priority + StringTable.GetString359(), item => _Control.Text = item);
			Translate_EditorProperties(p_Priority, _Control);

			// BaseControl also gets the plain Text and editor properties above, then its tooltips.
			if (_Control is BaseControl _BaseControl)
			{
				Translate_Name(p_Priority + StringTable.GetString363(), item => _BaseControl.ToolTip = item);
				Translate_SuperTip(p_Priority, _BaseControl.SuperTip);
			}
		}
	} // Translate end


	#region "Translate functions"

	/// <summary>
	/// Looks the key up in the dictionary and applies the translation when there is one.
	/// </summary>
	private static void Translate_Name(string Name, Action<string> ApplyText)
	{
		string _Name = Localizer2.GetText(Name);
		if (_Name != null)
			ApplyText.Invoke(_Name);
	} // Translates Name and applies it

	/// <summary>
	/// Translates the title and text items of a super tooltip, keyed by their position.
	/// </summary>
	private static void Translate_SuperTip(string p_Priority, SuperToolTip p_SuperTip)
	{
		if (p_SuperTip == null)
			return;

		for (int _ItemIndex = 0; _ItemIndex < p_SuperTip.Items.Count; _ItemIndex++)
		{
			// Keys follow item position. Items that are neither titles nor text items still use up
			// an index.
			string _ItemKey = p_Priority + StringTable.GetString364() + _ItemIndex.ToString();
			BaseToolTipItem _Item = p_SuperTip.Items[_ItemIndex];
			if (_Item is ToolTipTitleItem _TitleItem)
			{
				Translate_Name(_ItemKey, item => _TitleItem.Text = item);
			}
			else if (_Item is ToolTipItem _TextItem)
			{
				Translate_Name(_ItemKey, item => _TextItem.Text = item);
			}
		}
	}

	/// <summary>
	/// Translates the string properties of an editor's properties object, when the control has one.
	/// </summary>
	private static void Translate_EditorProperties(string p_Priority, WinFormsControl p_Control)
	{
		// Found by reflection because only some controls expose such a property.
		PropertyInfo _PropertiesInfo = Find_Property(p_Control.GetType(), StringTable.GetString365());
		object _Properties = _PropertiesInfo == null ? null : _PropertiesInfo.GetValue(p_Control, null);
		if (_Properties != null)
			Translate_StringProperties(p_Priority, _Properties);
	}

	/// <summary>
	/// Translates the known writable string properties of the given object.
	/// </summary>
	private static void Translate_StringProperties(string p_Priority, object p_Target)
	{
		foreach (string _PropertyName in new string[] { StringTable.GetString366(), StringTable.GetString367() })
		{
			PropertyInfo _Property = Find_Property(p_Target.GetType(), _PropertyName);
			// Properties that are missing, not strings, or read-only are skipped.
			if (_Property == null || _Property.PropertyType != typeof(string) || !_Property.CanWrite)
				continue;

			Translate_Name(p_Priority + _PropertyName, item => _Property.SetValue(p_Target, item, null));
		}
	}

	#endregion


	#region "Helpers"

	/// <summary>
	/// Finds a public instance property, searching the type and then each of its base types.
	/// </summary>
	private static PropertyInfo Find_Property(Type p_Type, string p_Name)
	{
		// Searches one level at a time with DeclaredOnly, so a property hidden with new resolves
		// to the nearest declaration. A single flattened lookup could throw
		// AmbiguousMatchException.
		for (Type _Type = p_Type; _Type != null; _Type = _Type.BaseType)
		{
			PropertyInfo _Property = _Type.GetProperty(p_Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
			if (_Property != null)
				return _Property;
		}

		return null;
	}

	/// <summary>
	/// True when the control's Tag marks it as excluded from translation.
	/// </summary>
	private static bool Is_Excluded(WinFormsControl p_Control)
	{
		// Only a string Tag that matches exactly, including case, excludes a control. Tags of
		// other types never exclude.
		return StringTable.GetString368().Equals(p_Control.Tag as string, StringComparison.Ordinal);
	}

	#endregion
}
