/*
 * Shows a modal choice between ways of looking up pictures for a person, place or event, and
 * returns the picked way as an integer code. Callers go through SelectSearchOption, which builds
 * the form, sets an event date from context and the mode-specific visibility, and shows it inside
 * an InfoPanelPopup. On load the help texts and labels are filled, and adjustOptionButtons enables
 * each choice whose match count is non-zero and preselects the first enabled one. Toggling the
 * date option, accepting edited search terms and, in some cases, restoring them call the caller's
 * UpdateCountsDelegate, which writes fresh counts into the shared count fields before the choices
 * are rebuilt. The item and category fields hold the applied terms, while the text boxes hold
 * unapplied edits until accept or restore.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.family.Properties;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using System.Linq;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
  /// <summary>
  /// Modal dialog for choosing how to look up pictures by person, place or event. The match count
  /// shown for each choice decides whether that choice is enabled.
  /// </summary>
  public class ImageSearchOptions : SimpleDialog
  {
    /// <summary>
    /// Logger handed to the tracer scopes around most method bodies in this class.
    /// </summary>
    private static readonly ILog cls = LogManager.GetLogger(typeof (ImageSearchOptions));

    /// <summary>
    /// Set once in the constructor. It chooses the label and help-text sets, and it gates the event
    /// and date choice, which can only appear in LookupEvent.
    /// </summary>
    private readonly ImageSearchOptions.Mode mode;
    /// <summary>
    /// Supplied by the caller to recount matches. It may be null, and then no recount ever happens
    /// and the date option is forced off instead.
    /// </summary>
    private readonly UpdateCountsDelegate updateMethod;
    private readonly IResourceManager resourceManager;
    /// <summary>
    /// The terms passed in, kept for restore. They are assigned only in the constructor.
    /// </summary>
    private string initialItemName;
    private string initialCategory;
    /// <summary>
    /// The applied search terms. They feed the labels and the delegate, and change only on accept
    /// or restore, while the text boxes may hold different text during editing.
    /// </summary>
    private string itemName;
    private string category;
    /// <summary>
    /// Parts of additionalInfo split at '|'. Event mode uses part 0 in the item-with-category texts
    /// and part 1, when present, as the date.
    /// </summary>
    private readonly List<string> additionalInfoItems;
    /// <summary>
    /// Starts at 0 and is written only through the delegate's out parameter, so the event and date
    /// choice stays hidden until a recount returns a non-zero value.
    /// </summary>
    private uint modeAndDateReferenceCount;
    /// <summary>
    /// Counts for the context, item-only and item-with-category choices. Each appears in its
    /// choice's label, a zero disables that choice, and every recount overwrites all three.
    /// </summary>
    private uint imagesWithItem;
    private uint imagesWithItemOnly;
    private uint imagesWithItemAndCategory;
    /// <summary>
    /// Backing field for AllowEnterParameters. True means the panel for editing the search terms is
    /// shown.
    /// </summary>
    private bool allowEnterParameters;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.GroupBox infoPanel;
    private System.Windows.Forms.RadioButton itemCategoryOptionButton;
    private System.Windows.Forms.RadioButton modeOnlyOptionButton;
    private System.Windows.Forms.RadioButton useInfoFromContextOptionButton;
    private System.Windows.Forms.CheckBox dateOptionsCheckBox;
    private com.mivenia.framework.gui.date.DateControl date;
    private System.Windows.Forms.RadioButton modeEventAndDateReferenceOptionButton;
    private System.Windows.Forms.RadioButton usingLatestImagesOptionButton;
    private System.Windows.Forms.GroupBox optionsPanel;
    private System.Windows.Forms.TextBox categoryTextBox;
    private System.Windows.Forms.TextBox itemTextBox;
    private System.Windows.Forms.Button modifyButton;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button restoreButton;
    private System.Windows.Forms.SplitContainer infoPanelSplit;

    /// <summary>
    /// Selects which labels, help texts and extra choices appear: latest images is shown only for
    /// LookupPerson, and event and date only for LookupEvent.
    /// </summary>
    public enum Mode
    {
      LookupPerson = 0,
      LookupLocation = 1,
      LookupEvent = 2,
    }

    /// <summary>
    /// Private, so instances come only from SelectSearchOption. The counts passed in are shown
    /// until the first recount replaces them.
    /// </summary>
    private ImageSearchOptions(ImageSearchOptions.Mode mode, IResourceManager resourceManager, UpdateCountsDelegate updateMethod, string itemName, string category, string additionalInfo, uint imagesWithItem, uint imagesWithItemOnly, uint imagesWithItemAndCategory)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls ))
      {
        // The controls must exist before anything below touches them, including the
        // AllowEnterParameters setter, which reads the split panel.
        this.InitializeComponent();
        this.AllowEnterParameters = true;
        this.mode = mode;
        this.updateMethod = updateMethod;
        this.resourceManager = resourceManager;
        this.initialItemName = this.itemName = itemName;
        this.itemTextBox.Text = this.itemName;
        this.initialCategory = this.category = category;
        this.categoryTextBox.Text = this.category;
        // additionalInfo must not be null. Split always returns at least one part, so index 0
        // exists. For example, "a|b" gives ["a","b"].
        this.additionalInfoItems = additionalInfo.Split(new char[1]
        {
          '|'
        }).ToList<string>();
        this.imagesWithItem = imagesWithItem;
        this.imagesWithItemOnly = imagesWithItemOnly;
        this.imagesWithItemAndCategory = imagesWithItemAndCategory;
        // This stays disabled until a recount reports a non-zero event and date count.
        this.modeEventAndDateReferenceOptionButton.Enabled = false;
        // Handlers are attached only after the text boxes are filled, so those first assignments
        // do not run updateCanRestore.
        this.usingLatestImagesOptionButton.CheckedChanged += new EventHandler(this.usingLatestImagesOptionButton_CheckedChanged);
        this.date.ContentChanged += new EventHandler(this.date_ContentChanged);
        this.Load += new EventHandler(this.ImageSearchOptions_Load);
        this.itemTextBox.TextChanged += new EventHandler(this.itemTextBox_TextChanged);
        this.categoryTextBox.TextChanged += new EventHandler(this.categoryTextBox_TextChanged);
      }
    }

    /// <summary>
    /// Any edit to the date unticks the date option. If the box was ticked, the unticking triggers
    /// a recount without the date.
    /// </summary>
    private void date_ContentChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
        this.dateOptionsCheckBox.Checked = false;
    }

    /// <summary>
    /// Help texts and labels come first, because updateEditButtonHelpText ends by calling
    /// adjustOptionButtons. The date is applied afterwards.
    /// </summary>
    private void ImageSearchOptions_Load(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        this.updateEditButtonHelpText();
        // A second '|' part, if present, is taken as the event date.
        if (this.mode == ImageSearchOptions.Mode.LookupEvent && this.additionalInfoItems.Count > 1)
          this.date.Description = this.additionalInfoItems[1];
        // Ticking the box here fires CheckedChanged, which runs the first recount with the date.
        if (this.mode == ImageSearchOptions.Mode.LookupEvent && !string.IsNullOrEmpty(this.date.Description))
          this.dateOptionsCheckBox.Checked = true;
        // The boxes start locked, so the modify button is the only way into editing.
        this.isInEditMode();
      }
    }

    /// <summary>
    /// Shows or hides the top split panel that holds the term editor. For example, with that panel
    /// 77 pixels high, setting false makes the form 77 pixels shorter. Setting true again expands
    /// the panel but does not grow the form back.
    /// </summary>
    public bool AllowEnterParameters
    {
      get
      {
        return this.allowEnterParameters;
      }
      set
      {
        // The panel height is read before collapsing, because a collapsed panel no longer reports
        // it. The form then shrinks by that amount on each switch to false.
        int y = this.infoPanelSplit.Panel1.Height;
        this.allowEnterParameters = value;
        this.infoPanelSplit.Panel1Collapsed = !this.allowEnterParameters;
        if (!this.allowEnterParameters)
          this.Height -= y;
      }
    }

    /// <summary>
    /// Passes straight through to the base title. Sealing it stops further overrides. The title
    /// text itself is set in updateEditButtonHelpText.
    /// </summary>
    public sealed override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        base.Text = value;
      }
    }

    /// <summary>
    /// Reads and writes the date control's text form. SelectSearchOption writes it before the
    /// dialog loads, and the Load handler may overwrite it.
    /// </summary>
    public string Date
    {
      get
      {
        return this.date.Description;
      }
      set
      {
        this.date.Description = value;
      }
    }

    /// <summary>
    /// Result codes: 1 context, 2 item only, 3 item with category, 4 event and date, 5 latest
    /// images. 0 means cancelled or nothing checked. Latest images is tested first, so it wins over
    /// any other checked choice.
    /// </summary>
    public static int SelectSearchOption(ImageSearchOptions.Mode mode, IResourceManager resourceManager, UpdateCountsDelegate updateMethod, string itemName, string category, string additionalInfo, uint imagesWithItem, uint imagesWithItemOnly, uint imagesWithItemAndCategory, uint latestImages = 0)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        ImageSearchOptions imageSearchOptions = new ImageSearchOptions(mode, resourceManager, updateMethod, itemName, category, additionalInfo, imagesWithItem, imagesWithItemOnly, imagesWithItemAndCategory);
        EventDate result;
        // The date found in the event-date context is set before Load. The Load handler may
        // replace it with the second '|' part of additionalInfo.
        if (mode == ImageSearchOptions.Mode.LookupEvent && EventDateContextHelper.InContextOf((object) ImageSearchOptions.Mode.LookupEvent, com.mivenia.family.service.picdb.LookupEvent.LookupEventDateContext, out result))
          imageSearchOptions.Date = result.TechnicalDate;
        // These are set before ShowDialog, and adjustOptionButtons never touches this choice, so
        // its visibility and enabling hold for the whole session.
        imageSearchOptions.usingLatestImagesOptionButton.Visible = mode == ImageSearchOptions.Mode.LookupPerson;
        // The latest-images choice is shown only for persons, and can only be picked when
        // latestImages is non-zero.
        imageSearchOptions.usingLatestImagesOptionButton.Enabled = latestImages != 0U;
        // Person lookups hide the panel for editing the search terms. The other modes keep it.
        imageSearchOptions.AllowEnterParameters = mode != ImageSearchOptions.Mode.LookupPerson;
        // Only an OK from the popup's ShowDialog leads to a code. Any other result falls through
        // to 0.
        if (new  InfoPanelPopup((SimpleDialog)imageSearchOptions, (string)null, (string)null, (string)null).ShowDialog() == DialogResult.OK)
        {
          if (imageSearchOptions.usingLatestImagesOptionButton.Checked)
            return 5;
          if (imageSearchOptions.useInfoFromContextOptionButton.Checked)
            return 1;
          if (imageSearchOptions.modeOnlyOptionButton.Checked)
            return 2;
          if (imageSearchOptions.itemCategoryOptionButton.Checked)
            return 3;
          if (imageSearchOptions.modeEventAndDateReferenceOptionButton.Checked)
            return 4;
        }
        // Also returned when OK closed the form with no choice checked. This can happen because
        // adjustOptionButtons may enable OK without checking anything.
        return 0;
      }
    }

    /// <summary>
    /// Rebuilds the choice labels from the applied terms and current counts, then redoes enabling,
    /// visibility and the default check. It runs on load and after every recount, so the user's
    /// earlier pick is replaced by the default each time the counts change. Latest images takes no
    /// part here, so when all four counts are 0, OK is disabled even if latest images is enabled.
    /// </summary>
    private void adjustOptionButtons()
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        // Person and location pass the same arguments. Event mode differs in the item-only and
        // item-with-category texts, and it also labels the event and date choice with its count.
        switch (this.mode)
        {
          case ImageSearchOptions.Mode.LookupPerson:
            this.useInfoFromContextOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[2]
            {
              (object) this.itemName,
              (object) this.imagesWithItem
            });
            this.modeOnlyOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[2]
            {
              (object) this.itemName,
              (object) this.imagesWithItemOnly
            });
            this.itemCategoryOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[3]
            {
              (object) this.itemName,
              (object) this.category,
              (object) this.imagesWithItemAndCategory
            });
            break;
          case ImageSearchOptions.Mode.LookupLocation:
            this.useInfoFromContextOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[2]
            {
              (object) this.itemName,
              (object) this.imagesWithItem
            });
            this.modeOnlyOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[2]
            {
              (object) this.itemName,
              (object) this.imagesWithItemOnly
            });
            this.itemCategoryOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[3]
            {
              (object) this.itemName,
              (object) this.category,
              (object) this.imagesWithItemAndCategory
            });
            break;
          // Event mode fills an extra argument from the first '|' part of additionalInfo.
          case ImageSearchOptions.Mode.LookupEvent:
            this.modeEventAndDateReferenceOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[1]
            {
              (object) this.modeAndDateReferenceCount
            });
            this.useInfoFromContextOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[2]
            {
              (object) this.itemName,
              (object) this.imagesWithItem
            });
            this.modeOnlyOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[3]
            {
              (object) this.itemName,
              (object) this.category,
              (object) this.imagesWithItemOnly
            });
            this.itemCategoryOptionButton.Text = this.resourceManager.GetMessage((string) null, new object[4]
            {
              (object) this.itemName,
              (object) this.category,
              (object)this.additionalInfoItems[0],
              (object) this.imagesWithItemAndCategory
            });
            break;
        }
        // All choices are cleared first, so that exactly one is checked again below: the first
        // enabled one in the fixed order context, item only, item with category, event and date.
        // If none is enabled, none stays checked.
        this.itemCategoryOptionButton.Checked = this.modeOnlyOptionButton.Checked = this.modeEventAndDateReferenceOptionButton.Checked = this.useInfoFromContextOptionButton.Checked = false;
        // flag records that a choice has already been preselected. For example, counts 0, 5 and 2
        // with a non-empty category leave context disabled, check item only, and leave item with
        // category enabled but unchecked.
        bool flag = false;
        this.useInfoFromContextOptionButton.Enabled = this.imagesWithItem != 0U;
        if (this.useInfoFromContextOptionButton.Enabled)
        {
          this.useInfoFromContextOptionButton.Checked = true;
          flag = true;
        }
        this.modeOnlyOptionButton.Enabled = this.imagesWithItemOnly != 0U;
        if (this.modeOnlyOptionButton.Enabled && !flag)
        {
          this.modeOnlyOptionButton.Checked = true;
          flag = true;
        }
        this.itemCategoryOptionButton.Enabled = this.imagesWithItemAndCategory != 0U;
        // The category choice is hidden when there is no category, and it is only preselected when
        // it is both enabled and visible.
        this.itemCategoryOptionButton.Visible = !string.IsNullOrEmpty(this.category);
        if (this.itemCategoryOptionButton.Enabled && this.itemCategoryOptionButton.Visible && !flag)
        {
          this.itemCategoryOptionButton.Checked = true;
          flag = true;
        }
        // The event and date choice exists only in event mode and only while its count is
        // non-zero.
        this.modeEventAndDateReferenceOptionButton.Visible = this.mode == ImageSearchOptions.Mode.LookupEvent && this.modeAndDateReferenceCount != 0U;
        this.modeEventAndDateReferenceOptionButton.Enabled = this.mode == ImageSearchOptions.Mode.LookupEvent && this.modeAndDateReferenceCount != 0U;
        if (this.modeEventAndDateReferenceOptionButton.Enabled && this.modeEventAndDateReferenceOptionButton.Visible && !flag)
          this.modeEventAndDateReferenceOptionButton.Checked = true;
        // OK stays available as long as any count-based choice is enabled, even if none of them is
        // checked.
        this.okButton.Enabled = this.useInfoFromContextOptionButton.Enabled || this.modeOnlyOptionButton.Enabled || this.itemCategoryOptionButton.Enabled || this.modeEventAndDateReferenceOptionButton.Enabled;
      }
    }

    /// <summary>
    /// The designer also gives this button DialogResult.Cancel. Here the result is set explicitly
    /// before closing.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
      }
    }

    /// <summary>
    /// The form closes only through the final branch. Each failed check shows an info box and keeps
    /// the dialog open with the current choice. For example, a ticked date option with a date that
    /// has a syntax error shows the second box, unless latest images is checked.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        // The event and date choice is only accepted together with the date option.
        if (this.modeEventAndDateReferenceOptionButton.Checked && !this.dateOptionsCheckBox.Checked)
        {
          DialogBase.MessageService.ShowInfoBox("Anwendungsdialog", "003985579776375005");
        }
        else if (!this.usingLatestImagesOptionButton.Checked && this.dateOptionsCheckBox.Checked && (string.IsNullOrEmpty(this.date.Description) || this.date.HasSyntaxError))
        {
          DialogBase.MessageService.ShowInfoBox("Anwendungsdialog", "003985580367277447");
        }
        else
        {
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
      }
    }

    /// <summary>
    /// Recounts for the applied item and category, and passes the tick state of the date option as
    /// the delegate's first argument. Day, month and year are taken from the date text even when
    /// the box is unticked. If the box was ticked and the date is empty, the nested run and this
    /// run both call the delegate, each with the box unticked.
    /// </summary>
    private void updateModeAndDateReference()
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        // Without a delegate the counts cannot be refreshed, so the date option is simply turned
        // off.
        if (this.updateMethod == null)
        {
          this.dateOptionsCheckBox.Checked = false;
        }
        else
        {
          // A date with a syntax error ends here without a recount. If the box was ticked, the
          // unticking reruns this method, which stops here again, so the counts stay as they were.
          if (this.date.HasSyntaxError)
          {
            this.dateOptionsCheckBox.Checked = false;
          }
          else
          {
            // Unticking here fires CheckedChanged, which reruns this method before the lines below
            // continue.
            if (string.IsNullOrEmpty(this.date.Description))
              this.dateOptionsCheckBox.Checked = false;
            DateInformation dateInformation = new DateInformation(this.date.Description);
            int day = 0;
            int month = 0;
            int year = 0;
            if (dateInformation.Day.HasValue)
              day = dateInformation.Day.Value;
            if (dateInformation.Month.HasValue)
              month = dateInformation.Month.Value;
            if (dateInformation.Year.HasValue)
              year = dateInformation.Year.Value;
            // The delegate overwrites all four counts through its out parameters, and
            // adjustOptionButtons then rebuilds the labels and the default choice from the new
            // values. Day, month or year are passed as 0 when the date leaves that part out. For
            // example, a date with only a year of 1920 is passed as day 0, month 0, year 1920.
            this.updateMethod(this.dateOptionsCheckBox.Checked, this.itemName, this.category, day, month, year, out this.modeAndDateReferenceCount , out this.imagesWithItem , out this.imagesWithItemOnly , out this.imagesWithItemAndCategory );
            this.adjustOptionButtons();
          }
        }
      }
    }

    /// <summary>
    /// Runs on every change of the tick, whether from the user or from code, so ticking recounts
    /// with the date and unticking recounts without it.
    /// </summary>
    private void dateOptionsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
        this.updateModeAndDateReference();
    }

    /// <summary>
    /// Called only from Load. The help texts therefore keep the item and category that were passed
    /// in, even after new terms are accepted, while the choice labels follow each recount.
    /// </summary>
    private void updateEditButtonHelpText()
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        switch (this.mode)
        {
          // Only person mode gives latest images a help text, which matches where that choice is
          // shown.
          case ImageSearchOptions.Mode.LookupPerson:
            ControlHelper.HelpText((Control) this.usingLatestImagesOptionButton, DialogBase.ResourceManager.GetLabel("003986439531255170"));
            ControlHelper.HelpText((Control) this.useInfoFromContextOptionButton, DialogBase.ResourceManager.GetMessage("003985592493975068", new object[1]
            {
              (object) this.itemName
            }));
            ControlHelper.HelpText((Control) this.modeOnlyOptionButton, DialogBase.ResourceManager.GetMessage("003985593436943443", new object[1]
            {
              (object) this.itemName
            }));
            ControlHelper.HelpText((Control) this.itemCategoryOptionButton, DialogBase.ResourceManager.GetMessage("003985592729015384", new object[2]
            {
              (object) this.category,
              (object) this.itemName
            }));
            break;
          case ImageSearchOptions.Mode.LookupLocation:
            ControlHelper.HelpText((Control) this.useInfoFromContextOptionButton, DialogBase.ResourceManager.GetMessage("003985591643830814", new object[1]
            {
              (object) this.itemName
            }));
            ControlHelper.HelpText((Control) this.modeOnlyOptionButton, DialogBase.ResourceManager.GetMessage("003985591722022406", new object[1]
            {
              (object) this.itemName
            }));
            ControlHelper.HelpText((Control) this.itemCategoryOptionButton, DialogBase.ResourceManager.GetMessage("003985592147440636", new object[2]
            {
              (object) this.category,
              (object) this.itemName
            }));
            break;
          // Event mode adds the category to the item-only text and part 0 of additionalInfo to the
          // item-with-category text, as in the labels.
          case ImageSearchOptions.Mode.LookupEvent:
            ControlHelper.HelpText((Control) this.useInfoFromContextOptionButton, DialogBase.ResourceManager.GetMessage("003985591809189509", new object[1]
            {
              (object) this.itemName
            }));
            ControlHelper.HelpText((Control) this.modeOnlyOptionButton, DialogBase.ResourceManager.GetMessage("003985591883469796", new object[2]
            {
              (object) this.itemName,
              (object) this.category
            }));
            ControlHelper.HelpText((Control) this.itemCategoryOptionButton, DialogBase.ResourceManager.GetMessage("003985591491145743", new object[3]
            {
              (object) this.itemName,
              (object) this.category,
              (object) this.additionalInfoItems[0]
            }));
            break;
        }
        // These help texts are the same in every mode.
        ControlHelper.HelpText((Control) this.modifyButton, DialogBase.ResourceManager.GetLabel("003985592954840487"));
        ControlHelper.HelpText((Control) this.acceptButton, DialogBase.ResourceManager.GetLabel("003984462240172342"));
        ControlHelper.HelpText((Control) this.restoreButton, DialogBase.ResourceManager.GetLabel("003985589259367200"));
        ControlHelper.HelpText((Control) this.dateOptionsCheckBox, DialogBase.ResourceManager.GetLabel("003985584623496010"));
        ControlHelper.HelpText((Control) this.date, DialogBase.ResourceManager.GetLabel("003985586368713249"));
        ControlHelper.HelpText((Control) this.okButton, DialogBase.ResourceManager.GetLabel("003986440349077192"));
        ControlHelper.HelpText((Control) this.cancelButton, DialogBase.ResourceManager.GetLabel("003986440104002714"));
        // The title and group labels come from the dialog's own resource manager. The help texts
        // come from DialogBase.ResourceManager.
        this.Text = this.resourceManager.GetLabel("003985591883469796");
        this.infoPanel.Text = this.resourceManager.GetLabel("003985591809189509");
        // This label is set in every mode, though SelectSearchOption shows the choice only for
        // persons.
        this.usingLatestImagesOptionButton.Text = this.resourceManager.GetLabel("003986439531255170");
        this.optionsPanel.Text = this.resourceManager.GetLabel("003985584623496010");
        this.okButton.Text = this.resourceManager.GetLabel("003985585926612161");
        this.cancelButton.Text = this.resourceManager.GetLabel("member:Precaution");
        // Runs last, so the labels it writes replace the designer's placeholder texts.
        this.adjustOptionButtons();
      }
    }

    /// <summary>
    /// OK stays off while editing, and is turned back on by accepting or restoring the edit.
    /// </summary>
    private void modifyButton_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        this.okButton.Enabled = false;
        this.itemTextBox.Enabled = true;
        this.categoryTextBox.Enabled = true;
        this.modifyButton.Enabled = false;
        this.restoreButton.Visible = true;
        this.acceptButton.Visible = true;
        // Accept stays off until the text differs from the applied values.
        this.acceptButton.Enabled = false;
        // Restore is usable at once, even before any text has changed.
        this.restoreButton.Enabled = true;
      }
    }

    /// <summary>
    /// Equals is called on itemName and category, so they must not be null once a box changes. For
    /// example, with "Ann" applied, typing "Anna" enables accept, and typing back to "Ann" disables
    /// it again.
    /// </summary>
    private void updateCanRestore()
    {
      // Accept is enabled only when a text box differs from the currently applied item or
      // category.
      using (LogManager.GetTracer(ImageSearchOptions.cls))
        this.acceptButton.Enabled = !this.itemName.Equals(this.itemTextBox.Text) || !this.category.Equals(this.categoryTextBox.Text);
    }

    /// <summary>
    /// Leaves edit mode: the boxes are locked, and accept and restore are hidden. Despite its name,
    /// this method does not test anything.
    /// </summary>
    private void isInEditMode()
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        this.itemTextBox.Enabled = false;
        this.categoryTextBox.Enabled = false;
        this.modifyButton.Enabled = true;
        this.restoreButton.Visible = false;
        this.acceptButton.Visible = false;
      }
    }

    /// <summary>
    /// Both boxes share one check, so an edit in either one compares both boxes with the applied
    /// terms.
    /// </summary>
    private void categoryTextBox_TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
        this.updateCanRestore();
    }

    private void itemTextBox_TextChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
        this.updateCanRestore();
    }

    /// <summary>
    /// The edited terms become the applied ones, edit mode ends, and the counts are fetched again
    /// for them.
    /// </summary>
    private void acceptButton_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        // The terms are applied before the recount, so the delegate and the rebuilt labels use
        // them.
        this.itemName = this.itemTextBox.Text;
        this.category = this.categoryTextBox.Text;
        // OK is turned on here. When the recount runs, adjustOptionButtons then sets it from the
        // new counts. When the recount is skipped (no delegate or a date with a syntax error), it
        // stays on.
        this.okButton.Enabled = true;
        this.isInEditMode();
        this.updateModeAndDateReference();
      }
    }

    private void restoreButton_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(ImageSearchOptions.cls))
      {
        // Each assignment to a text box fires its TextChanged handler. That handler sets the
        // accept button from the comparison with the applied values at that moment.
        this.itemTextBox.Text = this.initialItemName;
        this.itemName = this.initialItemName;
        this.categoryTextBox.Text = this.initialCategory;
        this.category = this.initialCategory;
        this.isInEditMode();
        // This uses the choices as they stand, which still reflect the last recount.
        this.okButton.Enabled = this.useInfoFromContextOptionButton.Enabled || this.modeOnlyOptionButton.Enabled || this.itemCategoryOptionButton.Enabled || this.modeEventAndDateReferenceOptionButton.Enabled;
        // A recount is made only when the accept button ended up enabled. Otherwise the restored
        // values are assumed to match the current counts.
        if (!this.acceptButton.Enabled)
          return;
        this.updateModeAndDateReference();
      }
    }

    /// <summary>
    /// Disposes the designer container when disposing is true. Child controls are disposed by the
    /// base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls. The OK button has DialogResult None, so the form closes
    /// with OK only through okButton_Click, while cancel carries DialogResult.Cancel. Latest images
    /// and event and date share one position, and the visibility rules never show both, since one
    /// needs person mode and the other event mode. The top split panel holds the term editor and
    /// the bottom one holds the choices. AllowEnterParameters collapses the top one.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (ImageSearchOptions));
      this.okButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.infoPanel = new System.Windows.Forms.GroupBox();
      this.modeEventAndDateReferenceOptionButton = new System.Windows.Forms.RadioButton();
      this.usingLatestImagesOptionButton = new System.Windows.Forms.RadioButton();
      this.date = new com.mivenia.framework.gui.date.DateControl();
      this.dateOptionsCheckBox = new System.Windows.Forms.CheckBox();
      this.useInfoFromContextOptionButton = new System.Windows.Forms.RadioButton();
      this.itemCategoryOptionButton = new System.Windows.Forms.RadioButton();
      this.modeOnlyOptionButton = new System.Windows.Forms.RadioButton();
      this.optionsPanel = new System.Windows.Forms.GroupBox();
      this.restoreButton = new System.Windows.Forms.Button();
      this.acceptButton = new System.Windows.Forms.Button();
      this.modifyButton = new System.Windows.Forms.Button();
      this.categoryTextBox = new System.Windows.Forms.TextBox();
      this.itemTextBox = new System.Windows.Forms.TextBox();
      this.infoPanelSplit = new System.Windows.Forms.SplitContainer();
      this.infoPanel.SuspendLayout();
      this.optionsPanel.SuspendLayout();
      this.infoPanelSplit.Panel1.SuspendLayout();
      this.infoPanelSplit.Panel2.SuspendLayout();
      this.infoPanelSplit.SuspendLayout();
      this.SuspendLayout();
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.None;
      this.okButton.Location = new System.Drawing.Point(379, 249);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(75, 23);
      this.okButton.TabIndex = 0;
      this.okButton.Text = "Ok";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new EventHandler(this.okButton_Click);
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(298, 249);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 1;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
      this.infoPanel.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.usingLatestImagesOptionButton);
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.modeEventAndDateReferenceOptionButton);
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.date);
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.dateOptionsCheckBox);
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.useInfoFromContextOptionButton);
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.itemCategoryOptionButton);
      this.infoPanel.Controls.Add((System.Windows.Forms.Control) this.modeOnlyOptionButton);
      this.infoPanel.Location = new System.Drawing.Point(9, -1);
      this.infoPanel.Name = "infoPanel";
      this.infoPanel.Size = new System.Drawing.Size(431, 150);
      this.infoPanel.TabIndex = 2;
      this.infoPanel.TabStop = false;
      this.infoPanel.Text = "Selecting the Options";
      this.usingLatestImagesOptionButton.AutoSize = true;
      this.usingLatestImagesOptionButton.Location = new System.Drawing.Point(19, 96);
      this.usingLatestImagesOptionButton.Name = "usingLatestImagesOptionButton";
      this.usingLatestImagesOptionButton.TabIndex = 6;
      this.usingLatestImagesOptionButton.Text = "option6";
      this.usingLatestImagesOptionButton.UseVisualStyleBackColor = true;
      this.usingLatestImagesOptionButton.Visible = false;
      this.modeEventAndDateReferenceOptionButton.AutoSize = true;
      this.modeEventAndDateReferenceOptionButton.Location = new System.Drawing.Point(19, 96);
      this.modeEventAndDateReferenceOptionButton.Name = "modeEventAndDateReferenceOptionButton";
      this.modeEventAndDateReferenceOptionButton.Size = new System.Drawing.Size(99, 17);
      this.modeEventAndDateReferenceOptionButton.TabIndex = 5;
      this.modeEventAndDateReferenceOptionButton.Text = "option5";
      this.modeEventAndDateReferenceOptionButton.UseVisualStyleBackColor = true;
      this.date.BackColor = System.Drawing.Color.White;
      this.date.Location = new System.Drawing.Point(182, 117);
      this.date.MaximumSize = new System.Drawing.Size(0, 16);
      this.date.MinimumSize = new System.Drawing.Size(120, 20);
      this.date.Name = "date";
      this.date.Size = new System.Drawing.Size(120, 20);
      this.date.TabIndex = 4;
      this.dateOptionsCheckBox.AutoSize = true;
      this.dateOptionsCheckBox.Location = new System.Drawing.Point(19, 119);
      this.dateOptionsCheckBox.Name = "dateOptionsCheckBox";
      this.dateOptionsCheckBox.Size = new System.Drawing.Size(157, 17);
      this.dateOptionsCheckBox.TabIndex = 3;
      this.dateOptionsCheckBox.Text = "dateOptionsCheckBox";
      this.dateOptionsCheckBox.UseVisualStyleBackColor = true;
      this.dateOptionsCheckBox.CheckedChanged += new EventHandler(this.dateOptionsCheckBox_CheckedChanged);
      this.useInfoFromContextOptionButton.AutoSize = true;
      this.useInfoFromContextOptionButton.Checked = true;
      this.useInfoFromContextOptionButton.Location = new System.Drawing.Point(19, 21);
      this.useInfoFromContextOptionButton.Name = "useInfoFromContextOptionButton";
      this.useInfoFromContextOptionButton.Size = new System.Drawing.Size(98, 17);
      this.useInfoFromContextOptionButton.TabIndex = 0;
      this.useInfoFromContextOptionButton.TabStop = true;
      this.useInfoFromContextOptionButton.Text = "option1";
      this.useInfoFromContextOptionButton.UseVisualStyleBackColor = true;
      this.itemCategoryOptionButton.AutoSize = true;
      this.itemCategoryOptionButton.Location = new System.Drawing.Point(19, 71);
      this.itemCategoryOptionButton.Name = "itemCategoryOptionButton";
      this.itemCategoryOptionButton.Size = new System.Drawing.Size(170, 17);
      this.itemCategoryOptionButton.TabIndex = 2;
      this.itemCategoryOptionButton.Text = "itCategoryCombinationRadioButton";
      this.itemCategoryOptionButton.UseVisualStyleBackColor = true;
      this.modeOnlyOptionButton.AutoSize = true;
      this.modeOnlyOptionButton.Location = new System.Drawing.Point(19, 46);
      this.modeOnlyOptionButton.Name = "modeOnlyOptionButton";
      this.modeOnlyOptionButton.Size = new System.Drawing.Size(116, 17);
      this.modeOnlyOptionButton.TabIndex = 1;
      this.modeOnlyOptionButton.Text = "itemOnlyRadioButton";
      this.modeOnlyOptionButton.UseVisualStyleBackColor = true;
      this.optionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.optionsPanel.Controls.Add((System.Windows.Forms.Control) this.restoreButton);
      this.optionsPanel.Controls.Add((System.Windows.Forms.Control) this.acceptButton);
      this.optionsPanel.Controls.Add((System.Windows.Forms.Control) this.modifyButton);
      this.optionsPanel.Controls.Add((System.Windows.Forms.Control) this.categoryTextBox);
      this.optionsPanel.Controls.Add((System.Windows.Forms.Control) this.itemTextBox);
      this.optionsPanel.Location = new System.Drawing.Point(9, 3);
      this.optionsPanel.Name = "optionsPanel";
      this.optionsPanel.Size = new System.Drawing.Size(431, 67);
      this.optionsPanel.TabIndex = 3;
      this.optionsPanel.TabStop = false;
      this.optionsPanel.Text = "Information used in the search options";
      this.restoreButton.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.restoreButton.AutoSize = true;
      this.restoreButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
      this.restoreButton.FlatAppearance.BorderSize = 0;
      this.restoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.restoreButton.Image = (System.Drawing.Image) Resources.Undo_16;
      this.restoreButton.Location = new System.Drawing.Point(393, 36);
      this.restoreButton.Name = "restoreButton";
      this.restoreButton.Size = new System.Drawing.Size(22, 22);
      this.restoreButton.TabIndex = 121;
      this.restoreButton.UseVisualStyleBackColor = true;
      this.restoreButton.Visible = false;
      this.restoreButton.Click += new EventHandler(this.restoreButton_Click);
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.acceptButton.AutoSize = true;
      this.acceptButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
      this.acceptButton.FlatAppearance.BorderSize = 0;
      this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.acceptButton.Image = (System.Drawing.Image) Resources.Accept_16;
      this.acceptButton.Location = new System.Drawing.Point(365, 36);
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Size = new System.Drawing.Size(22, 22);
      this.acceptButton.TabIndex = 120;
      this.acceptButton.UseVisualStyleBackColor = true;
      this.acceptButton.Visible = false;
      this.acceptButton.Click += new EventHandler(this.acceptButton_Click);
      this.modifyButton.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.modifyButton.AutoSize = true;
      this.modifyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
      this.modifyButton.FlatAppearance.BorderSize = 0;
      this.modifyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.modifyButton.Image = (System.Drawing.Image) Resources.Refresh_16;
      this.modifyButton.Location = new System.Drawing.Point(393, 16);
      this.modifyButton.Name = "modifyButton";
      this.modifyButton.Size = new System.Drawing.Size(22, 22);
      this.modifyButton.TabIndex = 119;
      this.modifyButton.UseVisualStyleBackColor = true;
      this.modifyButton.Click += new EventHandler(this.modifyButton_Click);
      this.categoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.categoryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.categoryTextBox.Location = new System.Drawing.Point(19, 44);
      this.categoryTextBox.Name = "categoryTextBox";
      this.categoryTextBox.Size = new System.Drawing.Size(340, 13);
      this.categoryTextBox.TabIndex = 1;
      this.itemTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.itemTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.itemTextBox.Location = new System.Drawing.Point(19, 21);
      this.itemTextBox.Name = "itemTextBox";
      this.itemTextBox.Size = new System.Drawing.Size(340, 13);
      this.itemTextBox.TabIndex = 0;
      this.infoPanelSplit.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.infoPanelSplit.IsSplitterFixed = true;
      this.infoPanelSplit.Location = new System.Drawing.Point(5, 6);
      this.infoPanelSplit.Name = "infoPanelSplit";
      this.infoPanelSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.infoPanelSplit.Panel1.Controls.Add((System.Windows.Forms.Control) this.optionsPanel);
      this.infoPanelSplit.Panel2.Controls.Add((System.Windows.Forms.Control) this.infoPanel);
      this.infoPanelSplit.Size = new System.Drawing.Size(449, 237);
      this.infoPanelSplit.SplitterDistance = 77;
      this.infoPanelSplit.TabIndex = 4;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(466, 283);
      this.Controls.Add((System.Windows.Forms.Control) this.infoPanelSplit);
      this.Controls.Add((System.Windows.Forms.Control) this.cancelButton);
      this.Controls.Add((System.Windows.Forms.Control) this.okButton);
      this.Icon = System.Drawing.SystemIcons.Application;
      this.Name = "ImageSearchOptions";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.infoPanel.ResumeLayout(false);
      this.infoPanel.PerformLayout();
      this.optionsPanel.ResumeLayout(false);
      this.optionsPanel.PerformLayout();
      this.infoPanelSplit.Panel1.ResumeLayout(false);
      this.infoPanelSplit.Panel2.ResumeLayout(false);
      this.infoPanelSplit.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Latest images does not use a date, so the date controls are locked while it is checked.
    /// </summary>
    private void usingLatestImagesOptionButton_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecking latest images unlocks the date controls again but leaves the box's tick as it
      // was. While latest images is checked, okButton_Click also skips the date check.
      this.dateOptionsCheckBox.Enabled = !this.usingLatestImagesOptionButton.Checked;
      this.date.Enabled = !this.usingLatestImagesOptionButton.Checked;
    }
  }
}
