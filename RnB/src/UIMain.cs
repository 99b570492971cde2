/*
 * Static helpers for WPF windows built on the project's own controls. Most walk the logical tree
 * recursively: SetParentDirty climbs upward marking IDirty ancestors, while the cascade and
 * radio-button methods descend. On the way down they enable or disable TextBoxEx and checkable
 * descendants, and clear their values, according to the checked state of the nearest ICheckedEx or
 * RadiobuttonEx above them. FindControlRecursive walks the visual tree instead. The rest wrap the
 * standard open and save file dialogs, look up menu items and control templates, choose a
 * visibility from a project's cost-group type, and expand tree view nodes to a given depth.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using ORMRAMING;

namespace RnB
{
    public class UIMain
    {
        /// <summary>
        /// Marks the control itself and every ancestor that implements IDirty, climbing via Parent
        /// until it is null; each logical parent on the way must be a FrameworkElement for the cast
        /// to succeed.
        /// </summary>
        public static void SetParentDirty(FrameworkElement parentControl)
        {
            if (parentControl is IDirty)
            {
                ((IDirty)parentControl).IsDirty = true;
            }
            // A null argument, or reaching the root, ends the climb; the IDirty test above is
            // simply false for null.
            if (parentControl != null)
            {
                SetParentDirty((FrameworkElement)parentControl.Parent);
            }
        }

        /// <summary>
        /// Returns the single chosen path, or an empty string when the dialog is cancelled;
        /// ShowDialog yields a nullable bool, so only an explicit true counts.
        /// </summary>
        public static string BrowseDataFileOpen(string title, string filter)
        {
            Microsoft.Win32.OpenFileDialog dialogFile = new Microsoft.Win32.OpenFileDialog();

            dialogFile.Filter = filter;
            dialogFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            dialogFile.Title = title;
            dialogFile.Multiselect = false;

            if (dialogFile.ShowDialog() == true)
            {
                return dialogFile.FileName;
            }
            return "";
        }

        /// <summary>
        /// Same contract as BrowseDataFileOpen: the path on confirmation, an empty string
        /// otherwise.
        /// </summary>
        public static string BrowseDataFileSave(string title, string filter)
        {
            Microsoft.Win32.SaveFileDialog dialogFile = new Microsoft.Win32.SaveFileDialog();

            dialogFile.Filter = filter;
            dialogFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            dialogFile.Title = title;

            if (dialogFile.ShowDialog() == true)
            {
                return dialogFile.FileName;
            }
            return "";
        }

        /// <summary>
        /// Searches only the menu's top-level items, returning the first MenuItem with that Name or
        /// null; submenus and non-MenuItem entries are skipped.
        /// </summary>
        public static MenuItem GetMenuItem(ContextMenu menu, string itemName)
        {
            foreach (object item in menu.Items)
            {
                if ((item is MenuItem) && ((MenuItem)item).Name == itemName)
                {
                    return (MenuItem)item;
                }
            }
            return null;
        }

        public static ControlTemplate GetControlTemplate(string key)
        {
            // Reads only the first application-level merged dictionary, so the template must live
            // there and at least one merged dictionary must exist.
            return (ControlTemplate)Application.Current.Resources.MergedDictionaries[0][key];
        }

        /// <summary>
        /// Pushes checked state down the logical tree. With isDescendantICheckedEx false, each
        /// outermost ICheckedEx is left as it is and drives its subtree: activate if checked,
        /// deactivate if not. Below that, nested ICheckedEx controls and TextBoxEx are enabled or
        /// disabled (manipulateControlEnabledState) and, on deactivation, unchecked or emptied
        /// (manipulateControlValue). Example: unchecked A holding checked B holding text box T
        /// disables B and T, unchecks B and clears T.
        /// </summary>
        public static void CascadeDependingControlStates(FrameworkElement parentItem, bool doActivate, bool isDescendantICheckedEx, bool manipulateControlValue, bool manipulateControlEnabledState)
        {
            //loop de children af:
            //als we een children tegenkomen waarvan we de status willen checken en of het een Control is:
            //check de Control. Als deze checked is, activeer alle children van alle niveaus; anders deactiveer alle children van alle niveaus.
            //als we iets tegenkomen wat geen children heeft (TextBoxEx): disable Control en undo check.

            foreach (object childItem in LogicalTreeHelper.GetChildren(parentItem))
            {
                // Non-FrameworkElement children, such as plain strings in content, are skipped.
                if (childItem is FrameworkElement)
                {
                    if (childItem is ICheckedEx)
                    {
                        if (!isDescendantICheckedEx)
                        {
                            // IsCheckedEx must hold a value here, as .Value is read directly.
                            if (((ICheckedEx)childItem).IsCheckedEx.Value)
                            {
                                CascadeDependingControlStates((FrameworkElement)childItem, true, true, manipulateControlValue, manipulateControlEnabledState);
                            }
                            else
                            {
                                CascadeDependingControlStates((FrameworkElement)childItem, false, true, manipulateControlValue, manipulateControlEnabledState);
                            }
                        }
                        else//doActivate may both be true (ichecked directly under ichecked) and false.
                        {
                            if (manipulateControlEnabledState)
                                ((FrameworkElement)childItem).IsEnabled = doActivate;
                            if (manipulateControlValue)
                            {
                                if (!doActivate)
                                    ((ICheckedEx)childItem).IsCheckedEx = false;
                            }
                            // Everything under a nested ICheckedEx is active only when it is active
                            // itself and checked.
                            CascadeDependingControlStates((FrameworkElement)childItem, doActivate && ((ICheckedEx)childItem).IsCheckedEx == true, true, manipulateControlValue, manipulateControlEnabledState);
                        }
                    }
                    else if (childItem is TextBoxEx)
                    {
                        // A TextBoxEx is an end point: its own children are not visited.
                        if (manipulateControlEnabledState)
                            ((TextBoxEx)childItem).IsEnabled = doActivate;
                        if (manipulateControlValue)
                        {
                            if (!doActivate)
                                ((TextBoxEx)childItem).Text = "";
                        }
                    }
                    else
                    {
                        // Plain containers pass the current state and descendant flag through
                        // unchanged.
                        CascadeDependingControlStates((FrameworkElement)childItem, doActivate, isDescendantICheckedEx, manipulateControlValue, manipulateControlEnabledState);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: radios are first enabled or disabled (and unchecked when turning off),
        /// then each radio's text boxes are synced to its resulting checked state, so turning off
        /// leaves every text box disabled and empty.
        /// </summary>
        public static void ResetRadioButtonGroep(GroupBox grp, bool turnOn)
        {
            DisableAndUncheckRadioButtonGroep(grp, turnOn);
            SetRadioButtonTextChildren(grp);
        }

        /// <summary>
        /// Turning on only enables; existing checked states are kept.
        /// </summary>
        private static void DisableAndUncheckRadioButtonGroep(GroupBox grp, bool turnOn)
        {
            List<RadiobuttonEx> radioButtons = GetAllRadiobuttons(grp);
            foreach (RadiobuttonEx radioButton in radioButtons)
            {
                if( !turnOn )
                    radioButton.IsCheckedEx = false;
                radioButton.IsEnabled = turnOn;
            }
        }
        
        /// <summary>
        /// Collects RadiobuttonEx controls depth-first in logical-tree order, without looking
        /// inside a RadiobuttonEx for nested ones; returns an empty list when none exist.
        /// </summary>
        public static List<RadiobuttonEx> GetAllRadiobuttons(FrameworkElement grp)
        {
            List <RadiobuttonEx> resultRadios = new List<RadiobuttonEx>();
            foreach (var child in LogicalTreeHelper.GetChildren(grp))
            {
                if (child is RadiobuttonEx)
                    resultRadios.Add((RadiobuttonEx)child);
                else if (child is FrameworkElement)
                    resultRadios.AddRange(GetAllRadiobuttons((FrameworkElement)child));
            }
            return resultRadios;
        }

        public static void SetRadioButtonTextChildren(GroupBox grp)
        {
            foreach (RadiobuttonEx radiobutton in GetAllRadiobuttons(grp))
            {
                SetRadioButtonTextChildren(radiobutton);
            }
        }

        public static void SetRadioButtonTextChildren(RadiobuttonEx rad)
        {
            // The cast requires IsCheckedEx to be non-null.
            SetRadioButtonTextChildren2((bool)rad.IsCheckedEx, rad);
        }

        /// <summary>
        /// Every TextBoxEx reachable through UIElements below the radio is enabled when checked, or
        /// disabled and emptied when not; the contents of a TextBoxEx are not descended into.
        /// </summary>
        private static void SetRadioButtonTextChildren2(bool isChecked, FrameworkElement radiobuttonDescendant)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(radiobuttonDescendant))
            {
                if (child is UIElement)
                {
                    if (child is TextBoxEx)
                    {
                        if (isChecked)
                            ((TextBoxEx)child).IsEnabled = true;
                        else
                        {
                            ((TextBoxEx)child).IsEnabled = false;
                            ((TextBoxEx)child).Text = "";
                        }
                    }
                    else
                    {
                            SetRadioButtonTextChildren2(isChecked, (FrameworkElement)child);
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables and optionally clears controls for a fresh entry. Text boxes get IsEnabled =
        /// !reset; with manipulateControlValue, reset unchecks radios and empties text boxes. A
        /// radio's subtree is reset when reset is inherited or the radio was unchecked. Example:
        /// with reset false, checked radio R over text box T keeps T enabled with its text; if R is
        /// unchecked, T is disabled and, with manipulateControlValue, emptied.
        /// </summary>
        public static void CascadeResetControlStates(FrameworkElement parentItem, bool reset, bool manipulateControlValue, bool manipulateControlEnabledState)
        {
            //loop de children af:
            //als we een children tegenkomen waarvan we de status willen checken en of het een Control is: 
            //als reset is true zetten we de waarde van dat control op false en gaan we met reset mee door de descendants heen resetten.
            //Als reset is false doen we niets en geven we daar reset aan mee soor de descendants.
            //voordeel: contols die tijdelijk disabled zijn worden automatisch terug enabled gezet bij nieuwe toevoeging.
            bool wasChecked;
            foreach (object childItem in LogicalTreeHelper.GetChildren(parentItem))
            {
                if (childItem is UIElement)
                {
                    if (manipulateControlEnabledState)
                    {
                        if (childItem is RadiobuttonEx)
                        {
                            // Reading .Value requires IsCheckedEx to be non-null.
                            wasChecked = ((RadiobuttonEx)childItem).IsCheckedEx.Value;
                            ((RadiobuttonEx)childItem).IsEnabled = true;
                            // With manipulateControlEnabledState set, a radio's subtree is walked
                            // once, here: it is reset when the radio is unchecked or the reset is
                            // inherited.
                            CascadeResetControlStates((RadiobuttonEx)childItem, reset || !wasChecked, manipulateControlValue, manipulateControlEnabledState);
                        }
                        else if (childItem is TextBoxEx)
                        {
                            ((TextBoxEx)childItem).IsEnabled = !reset;
                        }
                    }
                    if (reset)
                    {
                        if (manipulateControlValue)
                        {
                            if (childItem is RadiobuttonEx)
                            {
                                ((ICheckedEx)childItem).IsCheckedEx = false;
                            }
                            else if (childItem is TextBoxEx)
                            {
                                ((TextBoxEx)childItem).Text = "";
                            }
                        }
                    }
                    // Without manipulateControlEnabledState, radios are descended into here with
                    // the inherited reset, whether or not they are checked.
                    if (!(manipulateControlEnabledState && childItem is RadiobuttonEx))
                        CascadeResetControlStates((FrameworkElement)childItem, reset, manipulateControlValue, manipulateControlEnabledState);
                }
            }
        }

        /// <summary>
        /// Sets IsUndirtyable on every IDirtyControl at any depth below parentItem, not on
        /// parentItem itself; recursion continues inside IDirtyControls too.
        /// </summary>
        public static void SetIDirtyChildsUndirtyable(FrameworkElement parentItem, bool isUndirtyable)
        {
            foreach (object childItem in LogicalTreeHelper.GetChildren(parentItem))
            {
                if (childItem is UIElement)
                {
                    if (childItem is IDirtyControl)
                    {
                        ((IDirtyControl)childItem).IsUndirtyable = isUndirtyable;
                    }
                    SetIDirtyChildsUndirtyable((FrameworkElement)childItem, isUndirtyable);
                }
            }
        }

        /// <summary>
        /// Pre-order depth-first search of the visual tree, not the logical one, returning the
        /// first descendant of type TchildItem with the given Name, or null; parentObject itself is
        /// not tested, and matching types must derive from FrameworkElement for the Name cast.
        /// </summary>
        public static TchildItem FindControlRecursive<TchildItem>(DependencyObject parentObject, string childName) where TchildItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentObject); i++)
            {
                DependencyObject childItem = VisualTreeHelper.GetChild(parentObject, i);

                if (childItem != null && childItem is TchildItem && ((FrameworkElement)childItem).Name == childName)
                {
                    return (TchildItem)childItem;
                }
                //recursief
                TchildItem childOfChild = FindControlRecursive<TchildItem>(childItem, childName);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        /// <summary>
        /// Visible only for a complex raming. Every other cost-group type collapses the field.
        /// </summary>
        public static System.Windows.Visibility GetComplexEenvoudigVisibility(ORMRAMING.IKostengroepChild ikostengroepChild) 
        {
            // KostenGroepType is stored as an int, so the enum value is cast for the comparison;
            // GetProject must return a project.
            if (ikostengroepChild.GetProject().KostenGroepType != (int)RnBCommon.enmKostenGroepType.projectComplex) 
            { 
                return System.Windows.Visibility.Collapsed; 
            }
            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Sets expansion on node, then on levelsToDigDown further levels: 0 touches only node, 1
        /// also its direct children. A negative value never reaches 0 and so covers the whole
        /// subtree. Items must be TreeViewItem containers for the cast to succeed.
        /// </summary>
        public static void ExpandNode(TreeViewItem node, int levelsToDigDown, bool expand) 
        {
            node.IsExpanded = expand;
            if (levelsToDigDown != 0) 
            {
                foreach (object item in node.Items) 
                { 
                    ExpandNode((TreeViewItem)item, levelsToDigDown - 1, expand); 
                }
            }
            // Each visited node that is selected is scrolled into view after its children are
            // handled.
            if (node.IsSelected) 
                { node.BringIntoView(); }
        }

    }
}
