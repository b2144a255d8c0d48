/*
 * Sets the visible texts of a ribbon's tab pages, groups, drop-downs, buttons and split buttons,
 * and of the application menu's exit button, from strings that an IResourceManager returns for
 * fixed label numbers. The constructor walks every tab page of the dialog's ribbon recursively and
 * stores the matching Elegant.Ui controls in five lists. Unless running in the designer, it then
 * fetches the resource manager into a static field. Translate later runs one pass per list, and
 * each pass picks the label numbers by an exact match on the control's Name inside a switch. A
 * control whose name has no case keeps the text it already had. The constructor must run first,
 * and only controls present at that moment are ever relabelled.
 */
using System.Collections.Generic;

using com.mivenia.family.businessobjects;
using com.mivenia.family.dialog;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;

using Elegant.Ui;

using Button = Elegant.Ui.Button;
using Control = Elegant.Ui.Control;

namespace com.mivenia.family.dialog.anwendungsdialog.common.ribbon
{
    /// <summary>
    /// Keeps references to the ribbon's controls so labels can be applied after construction. The
    /// controls are grouped by kind because each kind has different text properties: tab pages and
    /// groups have only Text, drop-downs and buttons add one ScreenTip, and split buttons have up
    /// to three tip objects. The lists are private and are filled only in the constructor.
    /// Translate only reads them, so it can be called again; each call fetches every label anew and
    /// overwrites the same properties with whatever GetLabel returns at that time.
    /// </summary>
    internal class RibbonCaptions
    {
        /// <summary>
        /// Static and protected, so every instance and any subclass share one value. The
        /// constructor overwrites it on each construction outside the designer. Inside the designer
        /// it is not assigned, so it stays null unless an earlier instance in the same process set
        /// it. Every GetLabel call in the Translate passes dereferences it.
        /// </summary>
        protected static IResourceManager resourceManager = null;

        /// <summary>
        /// Taken from the ribbon's application button popup with an as cast, so it is null when
        /// that popup is absent or is some other type. Translate writes ExitButtonText through it
        /// before anything else, so Translate needs an ApplicationMenu to be in that place.
        /// </summary>
        private readonly ApplicationMenu applicationMenu;

        /// <summary>
        /// Forwards the framework's designer check. The constructor uses it to skip the service
        /// lookup while a designer builds the control tree, but it does not skip the control walks.
        /// </summary>
        protected static bool IsRunningInDesigner => DesignerEnvironment.IsRunningInDesigner;

        /// <summary>
        /// Holds the top-level tab pages in the order the ribbon lists them. Unlike the other
        /// lists, these entries are added directly and are not found by a recursive walk.
        /// </summary>
        private readonly List<RibbonTabPage> tabPages = new List<RibbonTabPage>();

        /// <summary>
        /// Holds every RibbonGroup found anywhere under a tab page, with a parent listed before its
        /// children. Groups nested inside other groups are included, because the walk keeps
        /// descending after it finds a match.
        /// </summary>
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();

        /// <summary>
        /// Holds drop-downs found in the child-control tree of the tab pages and also among the
        /// items of each drop-down's popup menu. This means drop-downs nested inside menus are
        /// relabelled too.
        /// </summary>
        private readonly List<DropDown> dropDowns = new List<DropDown>();

        /// <summary>
        /// Filled by two walks: the child-control walk of each tab page and the walk through
        /// drop-down popup menus. The list does not check for duplicates. A button reached by both
        /// walks is stored twice and simply receives the same labels twice.
        /// </summary>
        private readonly List<Button> buttons = new List<Button>();

        /// <summary>
        /// Holds split buttons found in the child-control tree of the tab pages. Popup menu items
        /// are not searched for this kind of control.
        /// </summary>
        private readonly List<SplitButton> splitButtons = new List<SplitButton>();
        
        /// <summary>
        /// Expects a dialog whose RibbonControl is set. All controls are gathered before the
        /// designer check, so the lists are complete even at design time; only the service lookup
        /// is skipped there.
        /// </summary>
        public RibbonCaptions(Hauptdialog dialog)
        {
            // Read once, like the lists, so replacing the popup after construction would not be
            // noticed by Translate.
            applicationMenu = dialog.RibbonControl.ApplicationButtonPopup as ApplicationMenu;

            // The foreach converts each element to RibbonTabPage. For a collection typed to that
            // class this conversion does nothing; for an entry of any other type it throws
            // InvalidCastException and the constructor fails.
            foreach (RibbonTabPage control in dialog.RibbonControl.TabPages)
            {
                tabPages.Add(control);
                
                // Each collector starts at the tab page itself and descends through its child
                // controls. The collectors are independent, so each tab page is walked once per
                // kind and each walk appends to its own list.
                CollectGroups(control, groups);
                
                // Drop-downs are collected first and share the buttons list, so buttons that live
                // inside drop-down popup menus are appended before this tab page's ordinary
                // buttons. Order within a list has no effect on the result, because every pass
                // looks each control up by its own name.
                CollectDropDowns(control, dropDowns, buttons);
                
                CollectButtons(control, buttons);
                
                CollectSplitButtons(control, splitButtons);
            }
            
            // Returning here leaves resourceManager as it was. The lists are already complete, but
            // Translate called in this state can only work with a manager stored by an earlier
            // instance.
            if (IsRunningInDesigner)
                return;
            
            // The root service lookup supplies the IResourceManager whose GetLabel maps each
            // number to a string. Because the field is static, this assignment also changes the
            // manager seen by every other existing instance.
            resourceManager = Application.Instanz.GetRootService<IResourceManager>();
        }

        /// <summary>
        /// Applies labels to every collected control. It needs the constructor to have set
        /// resourceManager and applicationMenu. The passes only write properties and never add or
        /// remove controls, so a second call is a full re-application.
        /// </summary>
        public void Translate()
        {
            // The exit button belongs to the application menu rather than to a tab page, so none
            // of the walks reaches it and it is set here explicitly.
            applicationMenu.ExitButtonText = resourceManager.GetLabel(176077);
            
            // An exception thrown in one pass, for example by a control whose ScreenTip is null,
            // stops every pass after it. Those later controls then keep their previous texts.
            TranslateTabPages();
            
            TranslateGroups();
            
            TranslateDropDowns();
            
            TranslateButtons();
            
            TranslateSplitButtons();
        }

        /// <summary>
        /// Maps each tab page's Name to one label. The switch uses var patterns with when guards
        /// that compare with string equality, so matching is exact and case-sensitive. A null Name
        /// matches the var pattern but fails every guard and is skipped.
        /// </summary>
        private void TranslateTabPages()
        {
            foreach (RibbonTabPage tab in tabPages)
            {
                // Only Name is used. Text, position and tab order play no part, so renaming a tab
                // in the designer disconnects it from its label.
                string insides = tab.Name;
                
                switch (insides)
                {
                    // Example: a tab named TabHome gets Text = GetLabel(175923). A tab named
                    // tabhome or TabHome2 matches no guard and keeps its design-time text.
                    case var _ when insides == "TabHome":
                        tab.Text = resourceManager.GetLabel(175923);
                        break;
                    
                    case var _ when insides == "RibbonTabInsert":
                        tab.Text = resourceManager.GetLabel(73763);
                        break;
                    
                    case var _ when insides == "TabLayout":
                        tab.Text = resourceManager.GetLabel(175913);
                        break;
                    
                    case var _ when insides == "TabReferences":
                        tab.Text = resourceManager.GetLabel(102951);
                        break;
                    
                    // Only six tab names have cases. Any further tab page in the ribbon keeps the
                    // text it was given at design time.
                    case var _ when insides == "RibbonTabMailings":
                        tab.Text = resourceManager.GetLabel(96274);
                        break;
                    
                    case var _ when insides == "TabReview":
                        tab.Text = resourceManager.GetLabel(175904);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same exact-name scheme for RibbonGroup captions, and only Text is written.
        /// Guards are tested from top to bottom, but each compares the whole name, so no two cases
        /// can match the same group and their order does not matter. Several label numbers are
        /// shared, so changing one resource text renames more than one group. For example, 175357
        /// serves GroupTableDrawBorders and GroupTableMerge, and 175275 serves GroupNewItemTables,
        /// GroupTablePasteArea and RibbonGroup3.
        /// </summary>
        private void TranslateGroups()
        {
            foreach (RibbonGroup group in groups)
            {
                string text1 = group.Name;
                switch (text1)
                {
                    case var _ when text1 == "GroupClipboard":
                        group.Text = resourceManager.GetLabel(175947);
                        break;
                    
                    case var _ when text1 == "GroupFont":
                        group.Text = resourceManager.GetLabel(114022);
                        break;
                    
                    case var _ when text1 == "GroupParagraph":
                        group.Text = resourceManager.GetLabel(175284);
                        break;
                    
                    case var _ when text1 == "GroupNewItemStyles":
                        group.Text = resourceManager.GetLabel(103903);
                        break;
                    
                    case var _ when text1 == "GroupNewItemTables":
                        group.Text = resourceManager.GetLabel(175275);
                        break;
                    
                    case var _ when text1 == "GroupIllustrations":
                        group.Text = resourceManager.GetLabel(175266);
                        break;
                    
                    case var _ when text1 == "GroupCitations":
                        group.Text = resourceManager.GetLabel(175251);
                        break;
                    
                    case var _ when text1 == "GroupTableContents":
                        group.Text = resourceManager.GetLabel(175246);
                        break;
                    
                    case var _ when text1 == "GroupTableManageTable":
                        group.Text = resourceManager.GetLabel(109109);
                        break;
                    
                    case var _ when text1 == "GroupTableProperties":
                        group.Text = resourceManager.GetLabel(73763);
                        break;
                    
                    case var _ when text1 == "GroupTablePasteArea":
                        group.Text = resourceManager.GetLabel(175275);
                        break;
                    
                    case var _ when text1 == "GroupTableDrawBorders":
                        group.Text = resourceManager.GetLabel(175357);
                        break;
                    
                    case var _ when text1 == "GroupTableMerge":
                        group.Text = resourceManager.GetLabel(175357);
                        break;
                    
                    case var _ when text1 == "GroupTableCellSize":
                        group.Text = resourceManager.GetLabel(175251);
                        break;
                    
                    case var _ when text1 == "GroupTableRowsColumns":
                        group.Text = resourceManager.GetLabel(108589);
                        break;
                    
                    // RibbonTabInsertGroupPages is matched here because the object is a
                    // RibbonGroup collected by CollectGroups. The pass that handles a control is
                    // decided by the list it is in, not by its name prefix.
                    case var _ when text1 == "RibbonTabInsertGroupPages":
                        group.Text = resourceManager.GetLabel(175913);
                        break;
                    
                    case var _ when text1 == "GroupPageSetupInsert":
                        group.Text = resourceManager.GetLabel(73763);
                        break;
                    
                    case var _ when text1 == "GroupPageBackground":
                        group.Text = resourceManager.GetLabel(96274);
                        break;
                    
                    // GroupParagraphIndentation1 and GroupParagraphIndentation are different exact
                    // strings. The longer name therefore never falls into the shorter name's case,
                    // whatever their order. Here it takes 108589, the label also used by
                    // GroupTableRowsColumns.
                    case var _ when text1 == "GroupParagraphIndentation1":
                        group.Text = resourceManager.GetLabel(108589);
                        break;
                    
                    case var _ when text1 == "GroupParagraphIndentation":
                        group.Text = resourceManager.GetLabel(175350);
                        break;
                    
                    case var _ when text1 == "GroupParagraphSpacing":
                        group.Text = resourceManager.GetLabel(175331);
                        break;
                    
                    case var _ when text1 == "GroupCitationsAndBibliography":
                        group.Text = resourceManager.GetLabel(175324);
                        break;
                    
                    // GroupMailingsCreate and GroupPageBackground take 96274, the number also used
                    // for the RibbonTabMailings tab, so all three show the same string.
                    case var _ when text1 == "GroupMailingsCreate":
                        group.Text = resourceManager.GetLabel(96274);
                        break;
                    
                    // The generic names RibbonGroup1 to RibbonGroup13 are matched exactly like the
                    // descriptive ones, each in its own case. A group renamed in the designer
                    // keeps its old text without any report, because names with no case are not
                    // recorded anywhere.
                    case var _ when text1 == "RibbonGroup1":
                        group.Text = resourceManager.GetLabel(60474);
                        break;
                    
                    case var _ when text1 == "RibbonGroup2":
                        group.Text = resourceManager.GetLabel(175304);
                        break;
                    
                    case var _ when text1 == "RibbonGroup3":
                        group.Text = resourceManager.GetLabel(175275);
                        break;
                    
                    case var _ when text1 == "RibbonGroup4":
                        group.Text = resourceManager.GetLabel(175301);
                        break;
                    
                    case var _ when text1 == "RibbonGroup5":
                        group.Text = resourceManager.GetLabel(103120);
                        break;
                    
                    case var _ when text1 == "RibbonGroup6":
                        group.Text = resourceManager.GetLabel(60469);
                        break;
                    
                    case var _ when text1 == "RibbonGroup7":
                        group.Text = resourceManager.GetLabel(175147);
                        break;
                    
                    case var _ when text1 == "RibbonGroup8":
                        group.Text = resourceManager.GetLabel(175136);
                        break;
                    
                    case var _ when text1 == "RibbonGroup9":
                        group.Text = resourceManager.GetLabel(175143);
                        break;
                    
                    case var _ when text1 == "RibbonGroup10":
                        group.Text = resourceManager.GetLabel(175132);
                        break;
                    
                    case var _ when text1 == "RibbonGroup11":
                        group.Text = resourceManager.GetLabel(175123);
                        break;
                    
                    case var _ when text1 == "RibbonGroup12":
                        group.Text = resourceManager.GetLabel(175118);
                        break;
                    
                    case var _ when text1 == "RibbonGroup13":
                        group.Text = resourceManager.GetLabel(51253);
                        break;
                }
            }
        }

        /// <summary>
        /// Drop-downs take three strings: Text, and the Caption and Text of their ScreenTip. The
        /// ScreenTip object is dereferenced, so every matched drop-down needs a non-null ScreenTip.
        /// Unmatched drop-downs, including their tips, are never touched.
        /// </summary>
        private void TranslateDropDowns()
        {
            foreach (DropDown dropDown in dropDowns)
            {
                string text1 = dropDown.Name;
                
                switch (text1)
                {
                    // Example: a drop-down named DropDownFontSize receives 175228 as Text, 175219
                    // as tip caption and 175201 as tip text. That is three separate GetLabel
                    // calls, one per property.
                    case var _ when text1 == "DropDownFontSize":
                        dropDown.Text = resourceManager.GetLabel(175228);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(175219);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(175201);
                        break;
                    
                    case var _ when text1 == "DropDownBullets":
                        dropDown.Text = resourceManager.GetLabel(175544);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(175535);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(175502);
                        break;
                    
                    case var _ when text1 == "DropDownNumbering":
                        dropDown.Text = resourceManager.GetLabel(175434);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(175426);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172715);
                        break;
                    
                    case var _ when text1 == "DropDownBorder":
                        dropDown.Text = resourceManager.GetLabel(109215);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(172595);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172570);
                        break;
                    
                    case var _ when text1 == "DropDownLineSpacing":
                        dropDown.Text = resourceManager.GetLabel(173011);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(173002);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172858);
                        break;
                    
                    // Text and tip caption can share one label, as here where 55766 is used for
                    // both. Only the tip text comes from a separate number.
                    case var _ when text1 == "DropDownStyleGallery":
                        dropDown.Text = resourceManager.GetLabel(55766);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(55766);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172880);
                        break;
                    
                    case var _ when text1 == "DropDownTextEffects":
                        dropDown.Text = resourceManager.GetLabel(175132);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(172286);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172256);
                        break;
                    
                    // DropDownHighlightColor also uses 172475 for both Text and caption, so its
                    // tooltip heading always equals its visible text.
                    case var _ when text1 == "DropDownHighlightColor":
                        dropDown.Text = resourceManager.GetLabel(172475);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(172475);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172470);
                        break;
                    
                    case var _ when text1 == "DropDownFontColor":
                        dropDown.Text = resourceManager.GetLabel(172498);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(172486);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(172320);
                        break;
                    
                    // DropDownInsertTable is a different control from ButtonInsertTable. The two
                    // are in different lists, and each is matched only by the pass for its own
                    // list.
                    case var _ when text1 == "DropDownInsertTable":
                        dropDown.Text = resourceManager.GetLabel(173801);
                        dropDown.ScreenTip.Caption = resourceManager.GetLabel(173778);
                        dropDown.ScreenTip.Text = resourceManager.GetLabel(173617);
                        break;
                    
                    // DropDownPageColor is tested inside default rather than in a case of its own.
                    // The effect is the same exact-name match. Any other name leaves the default
                    // block through the outer break with nothing changed.
                    default:
                    {
                        if (text1 == "DropDownPageColor")
                        {
                            dropDown.Text = resourceManager.GetLabel(174079);
                            dropDown.ScreenTip.Caption = resourceManager.GetLabel(174055);
                            dropDown.ScreenTip.Text = resourceManager.GetLabel(174020);
                            break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Split buttons have three tip objects: ScreenTip, DropDownScreenTip and ButtonScreenTip.
        /// The cases differ in which of these they set. SplitButton1, Paste, Underline,
        /// Strikethrough, Subscript and Superscript set all three. Bold and Italic leave
        /// ButtonScreenTip with whatever it already had. Every tip that a case writes must already
        /// exist, since it is dereferenced.
        /// </summary>
        private void TranslateSplitButtons()
        {
            foreach (SplitButton splitButton in splitButtons)
            {
                string text1 = splitButton.Name;
                
                switch (text1)
                {
                    // Within one case, all tips receive the same caption and text pair. For
                    // SplitButton1, label 73062 is used for Text and every caption, and 173185 for
                    // every tip text.
                    case var _ when text1 == "SplitButton1":
                        splitButton.Text = resourceManager.GetLabel(73062);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173185);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173185);
                        splitButton.ButtonScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ButtonScreenTip.Text = resourceManager.GetLabel(173185);
                        break;
                    
                    // SplitButtonPaste follows the same shape with 108771 and 173286. All three
                    // tips are written separately even though their strings are identical.
                    case var _ when text1 == "SplitButtonPaste":
                        splitButton.Text = resourceManager.GetLabel(108771);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173286);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173286);
                        splitButton.ButtonScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ButtonScreenTip.Text = resourceManager.GetLabel(173286);
                        break;
                    
                    // The visible text and the captions alternate between two labels across the
                    // split buttons. 73062 serves SplitButton1, Bold, Underline and Superscript;
                    // 108771 serves Paste, Italic, Strikethrough and Subscript. The tip text
                    // number is the only value that differs in every case.
                    case var _ when text1 == "SplitButtonBold":
                        splitButton.Text = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173112);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173112);
                        break;
                    
                    case var _ when text1 == "SplitButtonItalic":
                        splitButton.Text = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173085);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173085);
                        break;
                    
                    case var _ when text1 == "SplitButtonUnderline":
                        splitButton.Text = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173183);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173183);
                        splitButton.ButtonScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ButtonScreenTip.Text = resourceManager.GetLabel(173183);
                        break;
                    
                    case var _ when text1 == "SplitButtonStrikethrough":
                        splitButton.Text = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173137);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173137);
                        splitButton.ButtonScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ButtonScreenTip.Text = resourceManager.GetLabel(173137);
                        break;
                    
                    case var _ when text1 == "SplitButtonSubscript":
                        splitButton.Text = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173488);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173488);
                        splitButton.ButtonScreenTip.Caption = resourceManager.GetLabel(108771);
                        splitButton.ButtonScreenTip.Text = resourceManager.GetLabel(173488);
                        break;
                    
                    case var _ when text1 == "SplitButtonSuperscript":
                        splitButton.Text = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ScreenTip.Text = resourceManager.GetLabel(173459);
                        splitButton.DropDownScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.DropDownScreenTip.Text = resourceManager.GetLabel(173459);
                        splitButton.ButtonScreenTip.Caption = resourceManager.GetLabel(73062);
                        splitButton.ButtonScreenTip.Text = resourceManager.GetLabel(173459);
                        break;
                }
            }
        }

        /// <summary>
        /// The largest pass. For most names it sets Text and the ScreenTip's Caption and Text,
        /// matched by exact Name. The buttons list also holds buttons found inside drop-down popup
        /// menus, so those are relabelled here as well. Cases that assign the ScreenTip need it to
        /// be non-null.
        /// </summary>
        private void TranslateButtons()
        {
            foreach (Button button in buttons)
            {
                string text1 = button.Name;
                // The early cases use var patterns with when guards and the later ones use plain
                // constant patterns. For a string switch, both forms are exact, case-sensitive
                // equality tests. A name can therefore move from one form to the other without
                // changing which buttons match.
                switch (text1)
                {
                    // The ScreenTip caption and the button Text can come from different labels, as
                    // here: 173545 for the text and 86094 for the caption. The tooltip heading
                    // therefore need not repeat the button's text.
                    case var _ when text1 == "ButtonPaste":
                        button.Text = resourceManager.GetLabel(173545);
                        button.ScreenTip.Caption = resourceManager.GetLabel(86094);
                        button.ScreenTip.Text = resourceManager.GetLabel(173534);
                        break;
                    
                    case var _ when text1 == "ButtonCut":
                        button.Text = resourceManager.GetLabel(173424);
                        button.ScreenTip.Caption = resourceManager.GetLabel(88269);
                        button.ScreenTip.Text = resourceManager.GetLabel(173413);
                        break;
                    
                    case var _ when text1 == "ButtonCopyFormat":
                        button.Text = resourceManager.GetLabel(187068);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187068);
                        button.ScreenTip.Text = resourceManager.GetLabel(187054);
                        break;
                    
                    case var _ when text1 == "ButtonClearAllFormatting":
                        button.Text = resourceManager.GetLabel(186885);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186885);
                        button.ScreenTip.Text = resourceManager.GetLabel(186980);
                        break;
                    
                    case var _ when text1 == "ButtonToggleEmphasis":
                        button.Text = resourceManager.GetLabel(187162);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187162);
                        button.ScreenTip.Text = resourceManager.GetLabel(187136);
                        break;
                    
                    case var _ when text1 == "ButtonNumbering":
                        button.Text = resourceManager.GetLabel(187221);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186555);
                        button.ScreenTip.Text = resourceManager.GetLabel(186528);
                        break;
                    
                    case var _ when text1 == "ButtonBullets":
                        button.Text = resourceManager.GetLabel(186597);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186597);
                        button.ScreenTip.Text = resourceManager.GetLabel(186572);
                        break;
                    
                    // ButtonAlignLeft reuses its Text number as its caption, while
                    // ButtonAlignCenter below uses a different caption number, 186806.
                    // Neighbouring cases do not follow one pattern, so read each case on its own
                    // before editing it.
                    case var _ when text1 == "ButtonAlignLeft":
                        button.Text = resourceManager.GetLabel(186374);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186374);
                        button.ScreenTip.Text = resourceManager.GetLabel(186487);
                        break;
                    
                    case var _ when text1 == "ButtonAlignCenter":
                        button.Text = resourceManager.GetLabel(186433);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186806);
                        button.ScreenTip.Text = resourceManager.GetLabel(186786);
                        break;
                    
                    case var _ when text1 == "ButtonAlignRight":
                        button.Text = resourceManager.GetLabel(186831);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186831);
                        button.ScreenTip.Text = resourceManager.GetLabel(186684);
                        break;
                    
                    case var _ when text1 == "ButtonClearFont":
                        button.Text = resourceManager.GetLabel(188059);
                        button.ScreenTip.Caption = resourceManager.GetLabel(188047);
                        button.ScreenTip.Text = resourceManager.GetLabel(188130);
                        break;
                    
                    case var _ when text1 == "ButtonFontGrow":
                        button.Text = resourceManager.GetLabel(187994);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187978);
                        button.ScreenTip.Text = resourceManager.GetLabel(188329);
                        break;
                    
                    case var _ when text1 == "ButtonFontShrink":
                        button.Text = resourceManager.GetLabel(60454);
                        button.ScreenTip.Caption = resourceManager.GetLabel(60454);
                        button.ScreenTip.Text = resourceManager.GetLabel(188205);
                        break;
                    
                    case var _ when text1 == "ButtonFormatFont":
                        button.Text = resourceManager.GetLabel(187579);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187579);
                        button.ScreenTip.Text = resourceManager.GetLabel(187556);
                        break;
                    
                    case var _ when text1 == "ButtonIncreaseIndent1":
                        button.Text = resourceManager.GetLabel(187631);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187631);
                        button.ScreenTip.Text = resourceManager.GetLabel(187615);
                        break;
                    
                    case var _ when text1 == "ButtonDecreaseIndent1":
                        button.Text = resourceManager.GetLabel(187827);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187811);
                        button.ScreenTip.Text = resourceManager.GetLabel(187793);
                        break;
                    
                    case var _ when text1 == "ButtonSort":
                        button.Text = resourceManager.GetLabel(188059);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187886);
                        button.ScreenTip.Text = resourceManager.GetLabel(187856);
                        break;
                    
                    case var _ when text1 == "ButtonInsertSymbol":
                        button.Text = resourceManager.GetLabel(175147);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187681);
                        button.ScreenTip.Text = resourceManager.GetLabel(187670);
                        break;
                    
                    case var _ when text1 == "ButtonInsertTable":
                        button.Text = resourceManager.GetLabel(187742);
                        button.ScreenTip.Caption = resourceManager.GetLabel(187725);
                        button.ScreenTip.Text = resourceManager.GetLabel(185000);
                        break;
                    
                    case var _ when text1 == "ButtonDrawTable":
                        button.Text = resourceManager.GetLabel(185078);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185078);
                        button.ScreenTip.Text = resourceManager.GetLabel(185067);
                        break;
                    
                    case var _ when text1 == "ButtonInsertExcelTable":
                        button.Text = resourceManager.GetLabel(185034);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185031);
                        button.ScreenTip.Text = resourceManager.GetLabel(184876);
                        break;
                    
                    case var _ when text1 == "ButtonWizardPageSetup":
                        button.Text = resourceManager.GetLabel(184931);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184927);
                        button.ScreenTip.Text = resourceManager.GetLabel(184899);
                        break;
                    
                    case var _ when text1 == "ButtonCoverPage":
                        button.Text = resourceManager.GetLabel(63492);
                        button.ScreenTip.Caption = resourceManager.GetLabel(63492);
                        button.ScreenTip.Text = resourceManager.GetLabel(185252);
                        break;
                    
                    case var _ when text1 == "ButtonBlankPage":
                        button.Text = resourceManager.GetLabel(185336);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185321);
                        button.ScreenTip.Text = resourceManager.GetLabel(185309);
                        break;
                    
                    case var _ when text1 == "ButtonPageBreak":
                        button.Text = resourceManager.GetLabel(185178);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185153);
                        button.ScreenTip.Text = resourceManager.GetLabel(184484);
                        break;
                    
                    // ButtonPageBreak1 shares Text 184356 and caption 51000 with Button4 and
                    // Button10. Only the three tip texts differ: 184339, 192718 and 192960.
                    case var _ when text1 == "ButtonPageBreak1":
                        button.Text = resourceManager.GetLabel(184356);
                        button.ScreenTip.Caption = resourceManager.GetLabel(51000);
                        button.ScreenTip.Text = resourceManager.GetLabel(184339);
                        break;
                    
                    case var _ when text1 == "ButtonWizardWebPages":
                        button.Text = resourceManager.GetLabel(184715);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184826);
                        button.ScreenTip.Text = resourceManager.GetLabel(184801);
                        break;
                    
                    case var _ when text1 == "ButtonBlankPage1":
                        button.Text = resourceManager.GetLabel(184695);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184664);
                        button.ScreenTip.Text = resourceManager.GetLabel(184641);
                        break;
                    
                    case var _ when text1 == "ButtonWizardHeader":
                        button.Text = resourceManager.GetLabel(186078);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186078);
                        button.ScreenTip.Text = resourceManager.GetLabel(186049);
                        break;
                    
                    // ButtonWizardFooter's three labels are reused unchanged by Button8 and
                    // Button14. ButtonInsertColumnRight reuses its text and caption. All of these
                    // buttons show the same strings wherever their numbers match.
                    case "ButtonWizardFooter":
                        button.Text = resourceManager.GetLabel(185968);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185954);
                        button.ScreenTip.Text = resourceManager.GetLabel(185951);
                        break;
                        
                    case "ButtonWizardPageNumber":
                        button.Text = resourceManager.GetLabel(186367);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186338);
                        button.ScreenTip.Text = resourceManager.GetLabel(186320);
                        break;
                        
                    case "ButtonDocumentPanes":
                        button.Text = resourceManager.GetLabel(61104);
                        button.ScreenTip.Caption = resourceManager.GetLabel(61104);
                        button.ScreenTip.Text = resourceManager.GetLabel(64933);
                        break;
                        
                    case "ButtonExpand":
                        button.Text = resourceManager.GetLabel(59715);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186229);
                        button.ScreenTip.Text = resourceManager.GetLabel(64994);
                        break;
                        
                    case "ButtonCollapse":
                        button.Text = resourceManager.GetLabel(59733);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186202);
                        button.ScreenTip.Text = resourceManager.GetLabel(64600);
                        break;
                        
                    // ButtonCommentsShowAll and ButtonInsertRowBelow share Text 186176, but their
                    // captions and tip texts are different numbers.
                    case "ButtonCommentsShowAll":
                        button.Text = resourceManager.GetLabel(186176);
                        button.ScreenTip.Caption = resourceManager.GetLabel(103101);
                        button.ScreenTip.Text = resourceManager.GetLabel(185533);
                        break;
                        
                    case "ButtonCommentsShowAll1":
                        button.Text = resourceManager.GetLabel(185553);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185544);
                        button.ScreenTip.Text = resourceManager.GetLabel(185541);
                        break;
                        
                    // ButtonNewComment and ButtonAlignCellTopCenter use 73062 for Text and
                    // caption, like several split buttons. Only their tip texts, 185365 and
                    // 180320, tell them apart.
                    case "ButtonNewComment":
                        button.Text = resourceManager.GetLabel(73062);
                        button.ScreenTip.Caption = resourceManager.GetLabel(73062);
                        button.ScreenTip.Text = resourceManager.GetLabel(185365);
                        break;
                        
                    case "ButtonPreviousComment":
                        button.Text = resourceManager.GetLabel(108771);
                        button.ScreenTip.Caption = resourceManager.GetLabel(108771);
                        button.ScreenTip.Text = resourceManager.GetLabel(185447);
                        break;
                        
                    case "ButtonNextComment":
                        button.Text = resourceManager.GetLabel(185768);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185768);
                        button.ScreenTip.Text = resourceManager.GetLabel(185773);
                        break;
                        
                    case "ButtonCommentsPrevious":
                        button.Text = resourceManager.GetLabel(185854);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185825);
                        button.ScreenTip.Text = resourceManager.GetLabel(185809);
                        break;
                        
                    case "ButtonCommentsNext":
                        button.Text = resourceManager.GetLabel(111911);
                        button.ScreenTip.Caption = resourceManager.GetLabel(111911);
                        button.ScreenTip.Text = resourceManager.GetLabel(185710);
                        break;
                        
                    case "ButtonPreviousChange":
                        button.Text = resourceManager.GetLabel(182918);
                        button.ScreenTip.Caption = resourceManager.GetLabel(182918);
                        button.ScreenTip.Text = resourceManager.GetLabel(183031);
                        break;
                        
                    case "ButtonNextChange":
                        button.Text = resourceManager.GetLabel(175923);
                        button.ScreenTip.Caption = resourceManager.GetLabel(182818);
                        button.ScreenTip.Text = resourceManager.GetLabel(182802);
                        break;
                        
                    case "ButtonTrackChanges":
                        button.Text = resourceManager.GetLabel(73763);
                        button.ScreenTip.Caption = resourceManager.GetLabel(147453);
                        button.ScreenTip.Text = resourceManager.GetLabel(182889);
                        break;
                        
                    case "ButtonDisplayForReview":
                        button.Text = resourceManager.GetLabel(96274);
                        button.ScreenTip.Caption = resourceManager.GetLabel(147424);
                        button.ScreenTip.Text = resourceManager.GetLabel(183189);
                        break;
                        
                    case "ButtonWizardDocumentProofing":
                        button.Text = resourceManager.GetLabel(102951);
                        button.ScreenTip.Caption = resourceManager.GetLabel(102951);
                        button.ScreenTip.Text = resourceManager.GetLabel(183281);
                        break;
                        
                    // StartMailMergeButton uses 146551 for Text, caption and tip text alike, so
                    // its tooltip repeats its visible text.
                    case "StartMailMergeButton":
                        button.Text = resourceManager.GetLabel(146551);
                        button.ScreenTip.Caption = resourceManager.GetLabel(146551);
                        button.ScreenTip.Text = resourceManager.GetLabel(146551);
                        break;
                        
                    case "ButtonSelectRecipients":
                        button.Text = resourceManager.GetLabel(175304);
                        button.ScreenTip.Caption = resourceManager.GetLabel(175304);
                        button.ScreenTip.Text = resourceManager.GetLabel(183239);
                        break;
                        
                    case "ButtonPreview":
                        button.Text = resourceManager.GetLabel(53426);
                        button.ScreenTip.Caption = resourceManager.GetLabel(53426);
                        button.ScreenTip.Text = resourceManager.GetLabel(183064);
                        break;
                        
                    case "ButtonFinishMerge":
                        button.Text = resourceManager.GetLabel(183131);
                        button.ScreenTip.Caption = resourceManager.GetLabel(183131);
                        button.ScreenTip.Text = resourceManager.GetLabel(183116);
                        break;
                        
                    case "ButtonInsertMergeField":
                        button.Text = resourceManager.GetLabel(111983);
                        button.ScreenTip.Caption = resourceManager.GetLabel(111983);
                        button.ScreenTip.Text = resourceManager.GetLabel(182447);
                        break;
                        
                    case "ButtonEditRecipientList":
                        button.Text = resourceManager.GetLabel(111993);
                        button.ScreenTip.Caption = resourceManager.GetLabel(111993);
                        button.ScreenTip.Text = resourceManager.GetLabel(182464);
                        break;
                        
                    case "ButtonUseUnmappedFields":
                        button.Text = resourceManager.GetLabel(111990);
                        button.ScreenTip.Caption = resourceManager.GetLabel(111990);
                        button.ScreenTip.Text = resourceManager.GetLabel(182362);
                        break;
                        
                    // Matching uses only the control's Name, so a Button named
                    // GroupNewItemDocuments is handled here. TranslateGroups sees only RibbonGroup
                    // objects and would not reach it.
                    case "GroupNewItemDocuments":
                        button.Text = resourceManager.GetLabel(182733);
                        button.ScreenTip.Caption = resourceManager.GetLabel(182588);
                        button.ScreenTip.Text = resourceManager.GetLabel(182570);
                        break;
                        
                    case "ButtonChart":
                        button.Text = resourceManager.GetLabel(182643);
                        button.ScreenTip.Caption = resourceManager.GetLabel(112496);
                        button.ScreenTip.Text = resourceManager.GetLabel(182647);
                        break;
                        
                    case "ButtonNewFrame":
                        button.Text = resourceManager.GetLabel(182614);
                        button.ScreenTip.Caption = resourceManager.GetLabel(183992);
                        button.ScreenTip.Text = resourceManager.GetLabel(183977);
                        break;
                        
                    case "ButtonCaption":
                        button.Text = resourceManager.GetLabel(184059);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184043);
                        button.ScreenTip.Text = resourceManager.GetLabel(184026);
                        break;
                        
                    case "ButtonInsertCaption":
                        button.Text = resourceManager.GetLabel(183861);
                        button.ScreenTip.Caption = resourceManager.GetLabel(175434);
                        button.ScreenTip.Text = resourceManager.GetLabel(183854);
                        break;
                        
                    case "ButtonUpdateTable":
                        button.Text = resourceManager.GetLabel(183923);
                        button.ScreenTip.Caption = resourceManager.GetLabel(183919);
                        button.ScreenTip.Text = resourceManager.GetLabel(183892);
                        break;
                        
                    case "ButtonInsertCitation":
                        button.Text = resourceManager.GetLabel(184105);
                        button.ScreenTip.Caption = resourceManager.GetLabel(109232);
                        button.ScreenTip.Text = resourceManager.GetLabel(184097);
                        break;
                        
                    case "ButtonGroupSettings":
                        button.Text = resourceManager.GetLabel(76087);
                        button.ScreenTip.Caption = resourceManager.GetLabel(111951);
                        button.ScreenTip.Text = resourceManager.GetLabel(183429);
                        break;
                        
                    case "ButtonBibliography":
                        button.Text = resourceManager.GetLabel(109109);
                        button.ScreenTip.Caption = resourceManager.GetLabel(183376);
                        button.ScreenTip.Text = resourceManager.GetLabel(183372);
                        break;
                        
                    case "ButtonSpelling":
                        button.Text = resourceManager.GetLabel(55568);
                        button.ScreenTip.Caption = resourceManager.GetLabel(183732);
                        button.ScreenTip.Text = resourceManager.GetLabel(183688);
                        break;
                        
                    case "ButtonVerticalSplit":
                        button.Text = resourceManager.GetLabel(183643);
                        button.ScreenTip.Caption = resourceManager.GetLabel(183643);
                        button.ScreenTip.Text = resourceManager.GetLabel(183631);
                        break;
                        
                    case "ButtonMoveTableRowUp":
                        button.Text = resourceManager.GetLabel(180916);
                        button.ScreenTip.Caption = resourceManager.GetLabel(180899);
                        button.ScreenTip.Text = resourceManager.GetLabel(180876);
                        break;
                        
                    case "ButtonChangeTableBorderStyle":
                        button.Text = resourceManager.GetLabel(180963);
                        button.ScreenTip.Caption = resourceManager.GetLabel(163844);
                        button.ScreenTip.Text = resourceManager.GetLabel(180957);
                        break;
                        
                    case "ButtonEraseTable":
                        button.Text = resourceManager.GetLabel(139819);
                        button.ScreenTip.Caption = resourceManager.GetLabel(139819);
                        button.ScreenTip.Text = resourceManager.GetLabel(180933);
                        break;
                        
                    // ButtonDeleteColumn, ButtonDeleteRows and ButtonDeleteTable take their Text
                    // from 184356, 184715 and 184695. These are the same Text numbers as
                    // ButtonPageBreak1, ButtonWizardWebPages and ButtonBlankPage1.
                    // ButtonDeleteTable also shares that case's tip text, 184641.
                    case "ButtonDeleteColumn":
                        button.Text = resourceManager.GetLabel(184356);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184356);
                        button.ScreenTip.Text = resourceManager.GetLabel(180783);
                        break;
                        
                    case "ButtonDeleteRows":
                        button.Text = resourceManager.GetLabel(184715);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184715);
                        button.ScreenTip.Text = resourceManager.GetLabel(181155);
                        break;
                        
                    case "ButtonDeleteTable":
                        button.Text = resourceManager.GetLabel(184695);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184695);
                        button.ScreenTip.Text = resourceManager.GetLabel(184641);
                        break;
                        
                    // ButtonInsertColumnLeft takes exactly the three labels of ButtonWizardHeader,
                    // which Button7 and Button13 also use.
                    case "ButtonInsertColumnLeft":
                        button.Text = resourceManager.GetLabel(186078);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186078);
                        button.ScreenTip.Text = resourceManager.GetLabel(186049);
                        break;
                        
                    case "ButtonInsertColumnRight":
                        button.Text = resourceManager.GetLabel(185968);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185954);
                        button.ScreenTip.Text = resourceManager.GetLabel(181037);
                        break;
                        
                    case "ButtonInsertRowAbove":
                        button.Text = resourceManager.GetLabel(186367);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186338);
                        button.ScreenTip.Text = resourceManager.GetLabel(181077);
                        break;
                        
                    case "ButtonInsertRowBelow":
                        button.Text = resourceManager.GetLabel(186176);
                        button.ScreenTip.Caption = resourceManager.GetLabel(164908);
                        button.ScreenTip.Text = resourceManager.GetLabel(180466);
                        break;
                        
                    // ButtonAlignCellTopLeft takes Text 185553, the same as
                    // ButtonCommentsShowAll1, and has its own caption and tip text.
                    case "ButtonAlignCellTopLeft":
                        button.Text = resourceManager.GetLabel(185553);
                        button.ScreenTip.Caption = resourceManager.GetLabel(180253);
                        button.ScreenTip.Text = resourceManager.GetLabel(180232);
                        break;
                        
                    case "ButtonAlignCellTopCenter":
                        button.Text = resourceManager.GetLabel(73062);
                        button.ScreenTip.Caption = resourceManager.GetLabel(73062);
                        button.ScreenTip.Text = resourceManager.GetLabel(180320);
                        break;
                        
                    case "ButtonAlignCellTopRight":
                        button.Text = resourceManager.GetLabel(108771);
                        button.ScreenTip.Caption = resourceManager.GetLabel(108771);
                        button.ScreenTip.Text = resourceManager.GetLabel(180667);
                        break;
                        
                    // ButtonAlignCellCenterLeft shares 185768 for Text and caption with
                    // ButtonNextComment. Their tip texts differ: 180629 and 185773.
                    case "ButtonAlignCellCenterLeft":
                        button.Text = resourceManager.GetLabel(185768);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185768);
                        button.ScreenTip.Text = resourceManager.GetLabel(180629);
                        break;
                        
                    case "ButtonAlignCellCenter":
                        button.Text = resourceManager.GetLabel(180718);
                        button.ScreenTip.Caption = resourceManager.GetLabel(180718);
                        button.ScreenTip.Text = resourceManager.GetLabel(180692);
                        break;
                        
                    case "ButtonAlignCellCenterRight":
                        button.Text = resourceManager.GetLabel(180500);
                        button.ScreenTip.Caption = resourceManager.GetLabel(180500);
                        button.ScreenTip.Text = resourceManager.GetLabel(180600);
                        break;
                        
                    case "ButtonModifyStyle":
                        button.Text = resourceManager.GetLabel(52293);
                        button.ScreenTip.Caption = resourceManager.GetLabel(52293);
                        button.ScreenTip.Text = resourceManager.GetLabel(181929);
                        break;
                        
                    case "ButtonClearFormatting":
                        button.Text = resourceManager.GetLabel(52296);
                        button.ScreenTip.Caption = resourceManager.GetLabel(52296);
                        button.ScreenTip.Text = resourceManager.GetLabel(181954);
                        break;
                        
                    case "ButtonInsertSmartArt":
                        button.Text = resourceManager.GetLabel(181852);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181852);
                        button.ScreenTip.Text = resourceManager.GetLabel(181824);
                        break;
                        
                    case "ButtonAddTableOfFigures":
                        button.Text = resourceManager.GetLabel(182171);
                        button.ScreenTip.Caption = resourceManager.GetLabel(182171);
                        button.ScreenTip.Text = resourceManager.GetLabel(182144);
                        break;
                        
                    case "ButtonCrossReference":
                        button.Text = resourceManager.GetLabel(175123);
                        button.ScreenTip.Caption = resourceManager.GetLabel(175123);
                        button.ScreenTip.Text = resourceManager.GetLabel(182236);
                        break;
                        
                    case "ButtonResearch":
                        button.Text = resourceManager.GetLabel(182042);
                        button.ScreenTip.Caption = resourceManager.GetLabel(182042);
                        button.ScreenTip.Text = resourceManager.GetLabel(182027);
                        break;
                        
                    case "ButtonThesaurus":
                        button.Text = resourceManager.GetLabel(182102);
                        button.ScreenTip.Caption = resourceManager.GetLabel(182102);
                        button.ScreenTip.Text = resourceManager.GetLabel(181432);
                        break;
                        
                    case "ButtonTranslate":
                        button.Text = resourceManager.GetLabel(181390);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181390);
                        button.ScreenTip.Text = resourceManager.GetLabel(181503);
                        break;
                        
                    case "ButtonWordCount":
                        button.Text = resourceManager.GetLabel(181442);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181442);
                        button.ScreenTip.Text = resourceManager.GetLabel(181300);
                        break;
                        
                    case "ButtonIndex":
                        button.Text = resourceManager.GetLabel(181368);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181368);
                        button.ScreenTip.Text = resourceManager.GetLabel(181352);
                        break;
                        
                    case "ButtonInsertFootnote":
                        button.Text = resourceManager.GetLabel(50319);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181691);
                        button.ScreenTip.Text = resourceManager.GetLabel(181675);
                        break;
                        
                    case "ButtonInsertIndex":
                        button.Text = resourceManager.GetLabel(181740);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181731);
                        button.ScreenTip.Text = resourceManager.GetLabel(181706);
                        break;
                        
                    case "ButtonManageSources":
                        button.Text = resourceManager.GetLabel(181549);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181539);
                        button.ScreenTip.Text = resourceManager.GetLabel(181513);
                        break;
                        
                    case "ButtonMarkEntry":
                        button.Text = resourceManager.GetLabel(181611);
                        button.ScreenTip.Caption = resourceManager.GetLabel(181602);
                        button.ScreenTip.Text = resourceManager.GetLabel(181577);
                        break;
                        
                    // ButtonSpellCheck is a different name from ButtonSpelling above. Exact
                    // matching keeps the two apart, and each has its own set of three labels.
                    case "ButtonSpellCheck":
                        button.Text = resourceManager.GetLabel(195244);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195235);
                        button.ScreenTip.Text = resourceManager.GetLabel(195210);
                        break;
                        
                    case "ButtonContinue":
                        button.Text = resourceManager.GetLabel(195309);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195288);
                        button.ScreenTip.Text = resourceManager.GetLabel(195271);
                        break;
                        
                    case "ButtonMarkForReview":
                        button.Text = resourceManager.GetLabel(195092);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195087);
                        button.ScreenTip.Text = resourceManager.GetLabel(195182);
                        break;
                        
                    case "ButtonNormal":
                        button.Text = resourceManager.GetLabel(195515);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195506);
                        button.ScreenTip.Text = resourceManager.GetLabel(195485);
                        break;
                        
                    case "ButtonDeveloper":
                        button.Text = resourceManager.GetLabel(195574);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195564);
                        button.ScreenTip.Text = resourceManager.GetLabel(195549);
                        break;
                        
                    case "ButtonComments":
                        button.Text = resourceManager.GetLabel(195370);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195361);
                        button.ScreenTip.Text = resourceManager.GetLabel(195347);
                        break;
                        
                    case "ButtonRange":
                        button.Text = resourceManager.GetLabel(195425);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195430);
                        button.ScreenTip.Text = resourceManager.GetLabel(195414);
                        break;
                        
                    case "ButtonIndentMore":
                        button.Text = resourceManager.GetLabel(194723);
                        button.ScreenTip.Caption = resourceManager.GetLabel(194713);
                        button.ScreenTip.Text = resourceManager.GetLabel(194698);
                        break;
                        
                    case "ButtonContinueList":
                        button.Text = resourceManager.GetLabel(194776);
                        button.ScreenTip.Caption = resourceManager.GetLabel(194769);
                        button.ScreenTip.Text = resourceManager.GetLabel(194757);
                        break;
                        
                    // ButtonRestartAt1 shares Text 195309 with ButtonContinue. Its caption and tip
                    // text are separate numbers.
                    case "ButtonRestartAt1":
                        button.Text = resourceManager.GetLabel(195309);
                        button.ScreenTip.Caption = resourceManager.GetLabel(194578);
                        button.ScreenTip.Text = resourceManager.GetLabel(194680);
                        break;
                        
                    case "ButtonSetNumberingValue":
                        button.Text = resourceManager.GetLabel(194647);
                        button.ScreenTip.Caption = resourceManager.GetLabel(194647);
                        button.ScreenTip.Text = resourceManager.GetLabel(194631);
                        break;
                        
                    case "ButtonPreNumberText":
                        button.Text = resourceManager.GetLabel(194975);
                        button.ScreenTip.Caption = resourceManager.GetLabel(194948);
                        button.ScreenTip.Text = resourceManager.GetLabel(195055);
                        break;
                        
                    case "ButtonInkMath":
                        button.Text = resourceManager.GetLabel(98691);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195009);
                        button.ScreenTip.Text = resourceManager.GetLabel(194851);
                        break;
                        
                    case "ButtonChangeWritingMethod":
                        button.Text = resourceManager.GetLabel(196246);
                        button.ScreenTip.Caption = resourceManager.GetLabel(196347);
                        button.ScreenTip.Text = resourceManager.GetLabel(196316);
                        break;
                        
                    case "ButtonTranslate1":
                        button.Text = resourceManager.GetLabel(196178);
                        button.ScreenTip.Caption = resourceManager.GetLabel(196163);
                        button.ScreenTip.Text = resourceManager.GetLabel(196513);
                        break;
                        
                    case "ButtonConvertToWord":
                        button.Text = resourceManager.GetLabel(196368);
                        button.ScreenTip.Caption = resourceManager.GetLabel(196353);
                        button.ScreenTip.Text = resourceManager.GetLabel(196462);
                        break;
                        
                    case "ButtonDictate":
                        button.Text = resourceManager.GetLabel(195808);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195806);
                        button.ScreenTip.Text = resourceManager.GetLabel(195782);
                        break;
                        
                    case "ButtonSpeak":
                        button.Text = resourceManager.GetLabel(109207);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195971);
                        button.ScreenTip.Text = resourceManager.GetLabel(196093);
                        break;
                        
                    case "ButtonAccessibility":
                        button.Text = resourceManager.GetLabel(195893);
                        button.ScreenTip.Caption = resourceManager.GetLabel(195856);
                        button.ScreenTip.Text = resourceManager.GetLabel(195842);
                        break;
                        
                    case "ButtonJustify":
                        button.Text = resourceManager.GetLabel(193202);
                        button.ScreenTip.Caption = resourceManager.GetLabel(193185);
                        button.ScreenTip.Text = resourceManager.GetLabel(193183);
                        break;
                        
                    case "ButtonDistributeHorizontally":
                        button.Text = resourceManager.GetLabel(109270);
                        button.ScreenTip.Caption = resourceManager.GetLabel(109270);
                        button.ScreenTip.Text = resourceManager.GetLabel(193230);
                        break;
                        
                    case "ButtonViewGridlines":
                        button.Text = resourceManager.GetLabel(193147);
                        button.ScreenTip.Caption = resourceManager.GetLabel(193147);
                        button.ScreenTip.Text = resourceManager.GetLabel(193122);
                        break;
                        
                    case "ButtonTableLibrary":
                        button.Text = resourceManager.GetLabel(193444);
                        button.ScreenTip.Caption = resourceManager.GetLabel(193444);
                        button.ScreenTip.Text = resourceManager.GetLabel(193429);
                        break;
                        
                    case "ButtonSizeWidth":
                        button.Text = resourceManager.GetLabel(193490);
                        button.ScreenTip.Caption = resourceManager.GetLabel(193490);
                        button.ScreenTip.Text = resourceManager.GetLabel(193478);
                        break;
                        
                    case "ButtonSizeHeight":
                        button.Text = resourceManager.GetLabel(192700);
                        button.ScreenTip.Caption = resourceManager.GetLabel(192700);
                        button.ScreenTip.Text = resourceManager.GetLabel(192686);
                        break;
                        
                    // Button1 to Button3 assign only Text. Their ScreenTip is left untouched, so
                    // these three buttons do not need one.
                    case "Button1":
                        button.Text = resourceManager.GetLabel(112496);
                        break;
                        
                    case "Button2":
                        button.Text = resourceManager.GetLabel(192733);
                        break;
                        
                    case "Button3":
                        button.Text = resourceManager.GetLabel(173545);
                        break;
                        
                    // Button4 to Button15 reuse label sets from the named cases. Button6 and
                    // Button12 repeat ButtonBlankPage1's 184695, 184664 and 184641. Button9 and
                    // Button15 repeat ButtonWizardPageNumber's 186367, 186338 and 186320. Button4,
                    // Button5, Button10 and Button11 keep a named case's Text and caption but have
                    // a tip text of their own.
                    case "Button4":
                        button.Text = resourceManager.GetLabel(184356);
                        button.ScreenTip.Caption = resourceManager.GetLabel(51000);
                        button.ScreenTip.Text = resourceManager.GetLabel(192718);
                        break;
                        
                    case "Button5":
                        button.Text = resourceManager.GetLabel(184715);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184826);
                        button.ScreenTip.Text = resourceManager.GetLabel(192952);
                        break;
                        
                    case "Button6":
                        button.Text = resourceManager.GetLabel(184695);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184664);
                        button.ScreenTip.Text = resourceManager.GetLabel(184641);
                        break;
                        
                    case "Button7":
                        button.Text = resourceManager.GetLabel(186078);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186078);
                        button.ScreenTip.Text = resourceManager.GetLabel(186049);
                        break;
                        
                    case "Button8":
                        button.Text = resourceManager.GetLabel(185968);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185954);
                        button.ScreenTip.Text = resourceManager.GetLabel(185951);
                        break;
                        
                    case "Button9":
                        button.Text = resourceManager.GetLabel(186367);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186338);
                        button.ScreenTip.Text = resourceManager.GetLabel(186320);
                        break;
                        
                    // Button10 and Button11 differ from Button4 and Button5 only in tip text:
                    // 192960 against 192718, and 194221 against 192952. Editing one shared Text or
                    // caption number therefore changes four buttons at once.
                    case "Button10":
                        button.Text = resourceManager.GetLabel(184356);
                        button.ScreenTip.Caption = resourceManager.GetLabel(51000);
                        button.ScreenTip.Text = resourceManager.GetLabel(192960);
                        break;
                        
                    case "Button11":
                        button.Text = resourceManager.GetLabel(184715);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184826);
                        button.ScreenTip.Text = resourceManager.GetLabel(194221);
                        break;
                        
                    case "Button12":
                        button.Text = resourceManager.GetLabel(184695);
                        button.ScreenTip.Caption = resourceManager.GetLabel(184664);
                        button.ScreenTip.Text = resourceManager.GetLabel(184641);
                        break;
                        
                    // Button13 and Button14 are exact copies of Button7 and Button8. Each copy
                    // still needs its own case, because the switch has no fallback for unknown
                    // names.
                    case "Button13":
                        button.Text = resourceManager.GetLabel(186078);
                        button.ScreenTip.Caption = resourceManager.GetLabel(186078);
                        button.ScreenTip.Text = resourceManager.GetLabel(186049);
                        break;
                        
                    case "Button14":
                        button.Text = resourceManager.GetLabel(185968);
                        button.ScreenTip.Caption = resourceManager.GetLabel(185954);
                        button.ScreenTip.Text = resourceManager.GetLabel(185951);
                        break;
                        
                    // As in the drop-down pass, the last name, Button15, is checked inside
                    // default. Every other name leaves the block unchanged.
                    default:
                    {
                        if (text1 == "Button15")
                        {
                            button.Text = resourceManager.GetLabel(186367);
                            button.ScreenTip.Caption = resourceManager.GetLabel(186338);
                            button.ScreenTip.Text = resourceManager.GetLabel(186320);
                            break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A depth-first, pre-order search that adds every RibbonGroup at or below parent to the
        /// caller's collection, which it only appends to. The recursion descends through WinForms
        /// child controls and treats each child as an Elegant.Ui.Control. A child of any other type
        /// raises InvalidCastException, which propagates out of the constructor.
        /// </summary>
        private static void CollectGroups(Control parent, ICollection<RibbonGroup> groups)
        {
            // A for loop whose body ends with break runs at most once. It adds parent when the as
            // cast yields a RibbonGroup and does nothing otherwise, so it works as an if with a
            // scoped variable.
            for (RibbonGroup ribbonGroup = parent as RibbonGroup; ribbonGroup != null; ribbonGroup = null)
            {
                // The collection is only appended to, so walking the same root twice would store
                // each group twice. The constructor calls this once per tab page.
                groups.Add(ribbonGroup);
                break;
            }
            
            // Descending even after a match keeps groups that are nested inside a group. The cast
            // to System.Windows.Forms.Control gives access to its Controls collection, and the
            // recursion ends at controls with no children.
            foreach (object control in ((System.Windows.Forms.Control) parent).Controls)
                CollectGroups((Control) control, groups);
        }

        /// <summary>
        /// Collects DropDown controls from two sources: the ordinary child-control tree, and the
        /// PopupMenu attached to each drop-down. Popup items are searched explicitly, so drop-downs
        /// and buttons in a menu are found whether or not they also appear as child controls. While
        /// inside a popup, it also fills the caller's buttons collection.
        /// </summary>
        private static void CollectDropDowns(Control parent, ICollection<DropDown> dropDowns, ICollection<Button> buttons)
        {
            // The switch has a single type case. Any other control goes straight to the child walk
            // below.
            switch (parent)
            {
                case DropDown _:
                {
                    // The type pattern already ensures that parent is a DropDown, so this cast
                    // cannot fail.
                    DropDown dropDown = (DropDown) parent;
                    
                    // do ... while (false) runs the body exactly once, so the drop-down is added
                    // once per visit, before its popup is searched.
                    do
                    {
                        // Added before its popup is searched, so a drop-down comes before any
                        // drop-down found in its own menu.
                        dropDowns.Add(dropDown);
                        
                        // Only a PopupMenu popup is searched. A drop-down with no popup, or with
                        // another popup type, adds itself and nothing else.
                        PopupMenu popupMenu = dropDown.Popup as PopupMenu;
                        
                        if (popupMenu != null)
                        {
                            // The foreach converts each menu item to Control, so an item that is
                            // not a Control would throw InvalidCastException. Buttons are gathered
                            // before the recursive drop-down call, so a submenu's buttons follow
                            // those of the item that owns it.
                            foreach (Control control in popupMenu.Items)
                            {
                                CollectButtons(control, buttons);
                                
                                // This recursive call handles a drop-down that itself sits in a
                                // menu, so drop-downs inside popup menus are followed as deep as
                                // the menus are nested.
                                CollectDropDowns(control, dropDowns, buttons);
                            }
                        }
                    }
                    while (false);
                    break;
                }
            }

            // The child walk runs for every control, whether it is a drop-down or not, so
            // drop-downs inside groups and panels are found. A drop-down's own child controls are
            // searched in addition to its popup.
            foreach (object control in ((System.Windows.Forms.Control) parent).Controls)
                CollectDropDowns((Control) control, dropDowns, buttons);
        }

        /// <summary>
        /// Uses the same run-once for loop and pre-order recursion as CollectGroups, but matches
        /// Button. Anything the as cast accepts as a Button, including any subclass, is added.
        /// </summary>
        private static void CollectButtons(Control parent, ICollection<Button> buttons)
        {
            for (Button button = parent as Button; button != null; button = null)
            {
                buttons.Add(button);
                break;
            }
            
            // This walk is started both from tab pages and from popup menu items, so both sources
            // fill the one buttons list the constructor passes in.
            foreach (object control in ((System.Windows.Forms.Control) parent).Controls)
                CollectButtons((Control) control, buttons);
        }

        /// <summary>
        /// Uses the same pattern for SplitButton and searches only the child-control tree. The
        /// constructor calls it once per tab page.
        /// </summary>
        private static void CollectSplitButtons(Control parent, ICollection<SplitButton> buttons)
        {
            for (SplitButton splitButton = parent as SplitButton; splitButton != null; splitButton = null)
            {
                buttons.Add(splitButton);
                break;
            }
            
            // Also descends into a split button's own children, so a split button nested inside
            // another control, including another split button, is collected.
            foreach (object control in ((System.Windows.Forms.Control) parent).Controls)
                CollectSplitButtons((Control) control, buttons);
        }
    }
}
