/*
 * Shows a person diagram in an AddFlow control (mFlow) and connects its zoom, alignment, layout,
 * export and print operations to the application's command framework. AddCommands registers each
 * command name for a tool strip button and a menu item, binds ribbon entries to the same names,
 * and ends by setting every shared name to disabled. AddToolMenu and RemoveToolMenu work as a
 * pair: the first collects commands, adds the tool strips and the menu, then recolours the person
 * nodes and refreshes undo and redo; the second undoes these steps and disables the commands.
 * Handlers marked with CommandHandler act directly on mFlow, and each alignment moves all its
 * nodes inside one combined undo operation. Printing goes through prnFlow, which runs page setup
 * first while no page size has been stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.service.interfaces;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service.Interfaces;

using Lassalle.Flow;
using Lassalle.PrnFlow;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
    public partial class DlgGrafik : SimpleDialog, IDiagramService
    {
        private static readonly string[] COMMANDS_TREE = new string[]
        {
        };

        private static readonly string[] COMMANDS_HIERRARCHIC = new string[]
        {
        };

        private static readonly string[] COMMANDS_ORTHOGONAL = new string[]
        {
        };

        /// <summary>
        /// Names of the commands that belong to the map view. Each of these 15 names also appears
        /// in COMMANDS_COMMON, so they are registered there as well.
        /// </summary>
        private static readonly string[] COMMANDS_MAP = new string[]
        {
            "GrafikShowHotspots", "GrafikLayoutGraph", "GrafikGegePersonShow", "GrafikGegePersonHide",
            "GrafikGegePersonNodeColor", "GrafikGegePersonLinkColor", "GrafikGegePersonNodeColorImage",
            "GrafikGegePersonNodeFlatColor", "GrafikLayoutTreeSouth", "GrafikLayoutTreeEast", "GrafikLayoutTreeNorth",
            "GrafikLayoutTreeWest", "GrafikLayoutTreeOrthogonal", "GrafikLayoutTreeRadial", "GrafikLayoutTreeHorizontal"
        };

        /// <summary>
        /// AddCommands registers every name here as a command (also those without a button or
        /// menu item) and suspends it.
        /// </summary>
        private static readonly string[] COMMANDS_COMMON = new string[]
        {
            "GrafikZoomIn", "GrafikZoomOut", "GrafikZoomAll", "GrafikZoomOrig", "GrafikSave",
            "GrafikLoad", "GrafikNew", "GrafikClose", "GrafikGotoCurrentDataset",
            "GrafikGrafik", "GrafikLayoutTree", "GrafikLayoutHierarchisch", "GrafikLayoutOrthogonal",
            "GrafikAlingTop", "GrafikAlingRight", "GrafikAlingLeft", "GrafikAlingButton", "GrafikNoAlign",
            "GrafikObjectExpand", "GrafikObjectShrink", "GrafikGroupObjects",
            "GrafikObjectUngroup", "GrafikOrderFront", "GrafikOrderBack", "GrafikOrderForward", "GrafikOrderBackward",
            "GrafikGegePersonShow", "GrafikGegePersonHide", "GrafikGegePersonNodeColor", "GrafikGegePersonLinkColor",
            "GrafikGegePersonNodeFlatColor", "GrafikGegePersonNodeColorImage", "GrafikShowRaster",
            "GrafikShowHotspots", "GrafikLayoutGraph", "GrafikExportAsImage", "GrafikExportAsVector",
            "GrafikAlingCenteredVertical", "GrafikAlingCenteredHorizontal",
            "GrafikLayoutTreeSouth", "GrafikLayoutTreeEast", "GrafikLayoutTreeNorth", "GrafikLayoutTreeWest",
            "GrafikLayoutTreeOrthogonal", "GrafikLayoutTreeRadial", "GrafikLayoutTreeHorizontal"
        };

        /// <summary>
        /// Static initializers run in the order they are written, so COMMANDS_COMMON (46 names) and
        /// COMMANDS_MAP (15 names) are already set when this line runs, which gives 61 slots. If
        /// this line were moved above either array, the type initializer would read a null array
        /// and throw. RemoveToolMenu walks this array and disables each entry.
        /// </summary>
        private static readonly string[] COMMANDS_ALL = new string[COMMANDS_COMMON.Length + COMMANDS_MAP.Length];

        private const int DEFAULT_DISTANCE = 80;
        private IPersonService personService;
        /// <summary>
        /// Static, so every DlgGrafik instance shares the same image service value.
        /// </summary>
        private static IImageService imageService;
        private IToolStripService toolStripService;
        private IMenuService menuService;
        /// <summary>
        /// Readonly, so it can only be set during construction. Every print handler and PrintSetup
        /// checks it for null and does nothing when it is missing.
        /// </summary>
        private readonly PrnFlow prnFlow;
        private bool initialized;
        private IPerson currentPerson;

        private Link currentLink;

        private Node currentNode;

        private Node previousNode;

        /// <summary>
        /// All four orientation fields start at south. The Orientierung value and the tree,
        /// hierarchic and orthogonal orientations therefore agree until a layout command changes
        /// one of them.
        /// </summary>
        private Orientierung orientierung = Orientierung.Sued;
        private Lassalle.Flow.Layout.Tree.Orientation treeOrientation = Lassalle.Flow.Layout.Tree.Orientation.South;
        private Lassalle.Flow.Layout.Hierarchic.Orientation hierarchicOrientation = Lassalle.Flow.Layout.Hierarchic.Orientation.South;
        private Lassalle.Flow.Layout.Orthogonal.Orientation orthogonalOrientation = Lassalle.Flow.Layout.Orthogonal.Orientation.South;

        private Beziehung beziehung = Beziehung.Undefiniert;

        // logging, tracing
        private static readonly ILog logger = LogManager.GetLogger(typeof (DlgGrafik));

        #region GUI Initialization
        private IContainer components;
        /// <summary>
        /// The diagram control. Zoom, alignment, undo state, node colours and printing all read
        /// from or write to this instance.
        /// </summary>
        private AddFlow mFlow;
        private ContextMenuStrip cmsNode;
        private ToolStripMenuItem tsmiNode1;
        private ToolStripMenuItem tsmiNode2;

        private ContextMenuStrip cmsToolStrip;
        private ToolStripMenuItem tsmiToolStrip;

        private SplitContainer splitContainer;
        private Button btnAction;
        private ComboBox cbSelection;
        private ToolStrip tsZoom;
        private ToolStripDropDownButton tsddbZoom;
        private ToolStripButton tsbZoomIn;
        private ToolStripButton tsbZoomOut;
        private ToolStripButton tsbZoomOrig;
        private ToolStripButton tsbZoomAll;
        private ToolStripSeparator tssZoom1;
        private ToolStripSeparator tssZoom2;
        private ToolStrip tsEdit;
        private ToolStrip tsLayout;
        private ToolStripButton tsbLayoutTreeRadial;
        private ToolStripButton tsbLayoutTreeHorizontal;
        private ToolStripButton tsbLayoutTreeOrthogonal;
        private ToolStrip tsDatei;
        private ToolStripButton tsbExportAsImage;
        private ToolStripButton tsbExportAsVector;
        private ToolStrip tsObjekt;
        private ToolStripButton tsbAlignButton;
        private ToolStripButton tsbAlignLeft;
        private ToolStripButton tsbAlignRight;
        private ToolStripButton tsbAlignTop;
        private ToolStripButton tsbLayoutTreeNorth;
        private ToolStripButton tsbLayoutTreeEast;
        private ToolStripButton tsbLayoutTreeSouth;
        private ToolStripButton tsbLayoutTreeWest;
        private ToolStripSeparator tssObjekt1;
        private Label lblSelection;
        private ToolStripButton tsbOrderForward;
        private ToolStripButton tsbOrderBackward;
        private ToolStripButton tsbOrderFront;
        private ToolStripButton tsbOrderBack;
        private ComboBox cbOption;
        private Label lblOption;
        private ToolStripSeparator tssObjekt2;
        private ToolStripButton tsbShowRaster;
        private ToolStripButton tsbShrink;
        private ToolStripButton tsbExpand;
        private ToolStripSeparator tssObjekt3;
        private ToolStripButton tsbUngroup;
        private ToolStripButton tsbGroup;
        private ToolStripMenuItem tsmiOther;
        private ToolStripSeparator tssMenu1;
        private MenuStrip _menuStrip;
        /// <summary>
        /// The top-level menu item that AddToolMenu hands to the menu service and RemoveToolMenu
        /// takes back. Its submenus hold the tsmi items that AddCommands binds to commands.
        /// </summary>
        private ToolStripMenuItem tsmiGrafik;
        private ToolStripMenuItem tsmiClose;
        private ToolStripSeparator tssMenu2;
        private ToolStripMenuItem tsmiAlignMenu;
        private ToolStripMenuItem tsmiAlignLeft;
        private ToolStripMenuItem tsmiAlignRight;
        private ToolStripMenuItem tsmiAlignTop;
        private ToolStripMenuItem tsmiAlignButton;
        private ToolStripMenuItem tsmiGroupMenu;
        private ToolStripMenuItem tsmiGroup;
        private ToolStripMenuItem tsmiUngroup;
        private ToolStripMenuItem tsmiOrderMenu;
        private ToolStripMenuItem tsmiOrderFront;
        private ToolStripMenuItem tsmiOrderBack;
        private ToolStripMenuItem tsmiOrderForward;
        private ToolStripMenuItem tsmiOrderBackward;
        private ToolStripSeparator tssMenu3;
        private ToolStripMenuItem tsmiExportMenu;
        private ToolStripMenuItem tsmiExportAsImage;
        private ToolStripMenuItem tsmiExportAsVector;
        private ToolStripMenuItem tsmiZoomMenu;
        private ToolStripSeparator tssMenu4;
        private ToolStripMenuItem tsmiZoomIn;
        private ToolStripMenuItem tsmiZoomOut;
        private ToolStripMenuItem tsmiZoomAll;
        private ToolStripMenuItem tsmiZoomOrig;
        private ToolStripMenuItem tsmiShowRaster;
        private ToolStripMenuItem tsmiLayoutMenu;
        private ToolStripMenuItem tsmiLayoutTreeNorth;
        private ToolStripMenuItem tsmiLayoutTreeEast;
        private ToolStripMenuItem tsmiLayoutTreeSouth;
        private ToolStripMenuItem tsmiLayoutTreeWest;
        private ToolStripSeparator tssMenu5;
        private ToolStripMenuItem tsmiLayoutTreeHorizontal;
        private ToolStripMenuItem tsmiLayoutTreeRadial;
        private ToolStripMenuItem tsmiLayoutTreeOrthogonal;
        private ToolStripMenuItem tsmiSizeMenu;
        private ToolStripMenuItem tsmiExpand;
        private ToolStripMenuItem tsmiShrink;
        private ToolStripButton tsbAlignCenteredHorizontal;
        private ToolStripButton tsbAlignCenteredVertical;
        private ToolStripMenuItem tsmiAlignCenteredHorizontal;
        private ToolStripMenuItem tsmiAlignCenteredVertical;
        private ToolStripSeparator tssObjekt4;
        private ToolStripButton tsbCloseDocument;
        private ToolStripMenuItem tsmiMisc1;
        private ToolStripMenuItem tsmiMisc2;
        private ToolStripMenuItem tsmiMisc3;
        private ToolStripMenuItem tsmiMisc4;
        private ToolStripMenuItem tsmiMisc5;
        private ToolStripMenuItem tsmiMisc6;
        private ToolStripMenuItem tsmiMisc7;
        private ToolStripSeparator tssMisc;
        #endregion

        /// <summary>
        /// Creates the tool strips for the dialog. These toolstrips will be added or removed when the dialog is
        /// <see cref="IDialog.Show"/>n or <see cref="IDialog.Close"/>d.
        /// </summary>
        /// <returns>A list of all toolstrips.</returns>
        private List<ToolStrip> CreateToolstrips()
        {
            // A new list is built on every call. AddToolMenu and RemoveToolMenu each get their own
            // list, but both lists hold the same five strip instances in the same order.
            return new List<ToolStrip>
            {
                tsDatei, tsEdit, tsObjekt, tsLayout, tsZoom
            };
        }

        /// <summary>
        /// Commands are collected when the toolstrips and the menu are added.
        /// </summary>
        /// <param name="root">The root that is passed to the Collector.</param>
        protected override void CollectCommands(object root)
        {
        }

        /// <summary>
        /// Left empty like CollectCommands. Uncollection happens only when RemoveToolMenu calls the
        /// base method itself.
        /// </summary>
        protected override void UncollectCommands(object root)
        {
        }

        /// <summary>
        /// Adds the toolstrips and the menu.
        /// </summary>
        private void AddToolMenu()
        {
            // The theme is raised before commands and tool strips are registered, so the added
            // strips are shown in the graphics theme.
            Themes.Raise(Theme.Graphics);
            // Called on base explicitly because the override above is empty; calling
            // this.CollectCommands would collect nothing. The collection runs before the strips
            // and the menu are added, which is the point the CollectCommands summary describes.
            base.CollectCommands(this);
            toolStripService.AddToolstrips(CreateToolstrips());
            menuService.AddMenuStrip(tsmiGrafik);

            // Node colors are reapplied each time the tool menu is added, so nodes match the
            // current color settings when the dialog becomes active. Only person nodes have a
            // person; group containers are left out.
            foreach (Node obj in _personsByNode.Keys)
            {
                PersonNodeColorChanged(_personsByNode[obj], obj);
            }

            // Runs after the recolouring so the Undo and Redo commands reflect mFlow.CanUndo and
            // mFlow.CanRedo at the moment the dialog's tools appear.
            InitUndoRedo(UndoRedoInitialization.Automatic);

            // Runs last, after the undo and redo states are set, so the command refresh sees the
            // strips, the menu and the collected commands already in place.
            UpdateCommandStates();
        }

        /// <summary>
        /// Colours a person's node by gender: women's and men's nodes get their own colour, others the default node colour.
        /// </summary>
        private void PersonNodeColorChanged(IPerson person, Node node)
        {
            // Reads DefNodeProp at call time, so a node of unknown gender takes whatever default
            // colour the flow has at that moment. For example, a Female person gives IndianRed, a
            // Male person gives SteelBlue, and any other Gender value gives the default colour.
            // The person is dereferenced, so a null person throws a NullReferenceException.
            node.DrawColor = person.Geschlecht == Gender.Female ? Color.IndianRed
                : person.Geschlecht == Gender.Male ? Color.SteelBlue : mFlow.DefNodeProp.DrawColor;
        }

        /// <summary>
        /// Initializes the undo and redo commands.
        /// </summary>
        private void UpdateUndoRedoState()
        {
            // Same as InitUndoRedo in automatic mode: each of the two commands follows the current
            // undo or redo ability of mFlow.
            InitUndoRedo(UndoRedoInitialization.Automatic);
        }

        /// <summary>
        /// Initializes the undo and redo commands.
        /// </summary>
        /// <param name="mode">The undo/redo command mode.</param>
        /// <exception cref="ArgumentException">An invalid <paramref name="mode"/> was passed.</exception>
        private void InitUndoRedo(UndoRedoInitialization mode)
        {
            // Automatic mirrors the flow's history, while Enabled and Disabled force both commands
            // to the same status whatever mFlow holds.
            switch (mode)
            {
                case UndoRedoInitialization.Automatic:
                    // Example: after one alignment, which is a single combined operation, CanUndo
                    // is true, so UndoAction becomes Enabled, while RedoAction stays Disabled
                    // until something has been undone.
                    GetCommand("UndoAction").Status = mFlow.CanUndo ? CommandStatus.Enabled : CommandStatus.Disabled;
                    GetCommand("RedoAction").Status = mFlow.CanRedo ? CommandStatus.Enabled : CommandStatus.Disabled;
                    break;

                case UndoRedoInitialization.Enabled:
                    GetCommand("UndoAction").Status = CommandStatus.Enabled;
                    GetCommand("RedoAction").Status = CommandStatus.Enabled;
                    break;

                // Used by RemoveToolMenu, so Undo and Redo cannot reach this diagram while its
                // tools are not shown.
                case UndoRedoInitialization.Disabled:
                    GetCommand("UndoAction").Status = CommandStatus.Disabled;
                    GetCommand("RedoAction").Status = CommandStatus.Disabled;
                    break;

                default:
                    // ArgumentOutOfRangeException derives from ArgumentException, so the exception
                    // named in the summary still covers this throw. It is only reached by a value
                    // outside the three handled cases.
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Removes the toolstrips and the menu.
        /// </summary>
        private void RemoveToolMenu()
        {
            // Mirrors AddToolMenu in reverse: the commands are uncollected through the base method
            // first, then the strips and the menu are removed, and finally the undo, redo and
            // listed commands are disabled.
            base.UncollectCommands(this);
            toolStripService.RemoveToolstrips(CreateToolstrips());
            menuService.RemoveMenuStrip(tsmiGrafik);
            InitUndoRedo(UndoRedoInitialization.Disabled);
            // Sets every entry of COMMANDS_ALL to Disabled, including the shared and map command
            // names, whatever status they had while the dialog was active.
            foreach (string colorCommand in DlgGrafik.COMMANDS_ALL)
            {
                GetCommand(colorCommand).Status = CommandStatus.Disabled;
            }
        }
        #region Dialog initialization

        /// <summary>
        /// Initializes the commands for the dialog.
        /// </summary>
        protected override void AddCommands()
        {
            // The tracer scope covers the whole registration, including the base call and the
            // ribbon bindings.
            using (LogManager.GetTracer(logger))
            {
                // The base commands are registered before this dialog's own, so base commands such
                // as UndoAction, which InitUndoRedo fetches by name, come from there.
                base.AddCommands();

                // The tool strip block and the menu block below pass the same 29 names in the same
                // order, once with a button and once with a menu item. When a command is added or
                // renamed, both blocks and the ribbon bindings need the same string.
                AddCommand("GrafikClose", tsbCloseDocument);
                AddCommand("GrafikExportAsImage", tsbExportAsImage);
                AddCommand("GrafikExportAsVector", tsbExportAsVector);
                AddCommand("GrafikShowRaster", tsbShowRaster);
                AddCommand("GrafikZoomIn", tsbZoomIn);
                AddCommand("GrafikZoomOut", tsbZoomOut);
                AddCommand("GrafikZoomAll", tsbZoomAll);
                AddCommand("GrafikZoomOrig", tsbZoomOrig);
                AddCommand("GrafikAlingLeft", tsbAlignLeft);
                AddCommand("GrafikAlingRight", tsbAlignRight);
                AddCommand("GrafikAlingTop", tsbAlignTop);
                AddCommand("GrafikAlingButton", tsbAlignButton);
                AddCommand("GrafikAlingCenteredHorizontal", tsbAlignCenteredHorizontal);
                AddCommand("GrafikAlingCenteredVertical", tsbAlignCenteredVertical);
                AddCommand("GrafikGroupObjects", tsbGroup);
                AddCommand("GrafikObjectUngroup", tsbUngroup);
                AddCommand("GrafikOrderFront", tsbOrderFront);
                AddCommand("GrafikOrderBack", tsbOrderBack);
                AddCommand("GrafikOrderForward", tsbOrderForward);
                AddCommand("GrafikOrderBackward", tsbOrderBackward);
                AddCommand("GrafikLayoutTreeNorth", tsbLayoutTreeNorth);
                AddCommand("GrafikLayoutTreeEast", tsbLayoutTreeEast);
                AddCommand("GrafikLayoutTreeSouth", tsbLayoutTreeSouth);
                AddCommand("GrafikLayoutTreeWest", tsbLayoutTreeWest);
                AddCommand("GrafikLayoutTreeOrthogonal", tsbLayoutTreeOrthogonal);
                AddCommand("GrafikLayoutTreeRadial", tsbLayoutTreeRadial);
                AddCommand("GrafikLayoutTreeHorizontal", tsbLayoutTreeHorizontal);
                AddCommand("GrafikObjectExpand", tsbExpand);
                AddCommand("GrafikObjectShrink", tsbShrink);

                // Menu-item counterparts of the button registrations above, name for name.
                AddCommand("GrafikClose", tsmiClose);
                AddCommand("GrafikExportAsImage", tsmiExportAsImage);
                AddCommand("GrafikExportAsVector", tsmiExportAsVector);
                AddCommand("GrafikShowRaster", tsmiShowRaster);
                AddCommand("GrafikZoomIn", tsmiZoomIn);
                AddCommand("GrafikZoomOut", tsmiZoomOut);
                AddCommand("GrafikZoomAll", tsmiZoomAll);
                AddCommand("GrafikZoomOrig", tsmiZoomOrig);
                AddCommand("GrafikAlingLeft", tsmiAlignLeft);
                AddCommand("GrafikAlingRight", tsmiAlignRight);
                AddCommand("GrafikAlingTop", tsmiAlignTop);
                AddCommand("GrafikAlingButton", tsmiAlignButton);
                AddCommand("GrafikAlingCenteredHorizontal", tsmiAlignCenteredHorizontal);
                AddCommand("GrafikAlingCenteredVertical", tsmiAlignCenteredVertical);
                AddCommand("GrafikGroupObjects", tsmiGroup);
                AddCommand("GrafikObjectUngroup", tsmiUngroup);
                AddCommand("GrafikOrderFront", tsmiOrderFront);
                AddCommand("GrafikOrderBack", tsmiOrderBack);
                AddCommand("GrafikOrderForward", tsmiOrderForward);
                AddCommand("GrafikOrderBackward", tsmiOrderBackward);
                AddCommand("GrafikLayoutTreeNorth", tsmiLayoutTreeNorth);
                AddCommand("GrafikLayoutTreeEast", tsmiLayoutTreeEast);
                AddCommand("GrafikLayoutTreeSouth", tsmiLayoutTreeSouth);
                AddCommand("GrafikLayoutTreeWest", tsmiLayoutTreeWest);
                AddCommand("GrafikLayoutTreeOrthogonal", tsmiLayoutTreeOrthogonal);
                AddCommand("GrafikLayoutTreeRadial", tsmiLayoutTreeRadial);
                AddCommand("GrafikLayoutTreeHorizontal", tsmiLayoutTreeHorizontal);
                AddCommand("GrafikObjectExpand", tsmiExpand);
                AddCommand("GrafikObjectShrink", tsmiShrink);

                // Binds the ribbon after the button and menu registrations, so every name it
                // refers to from this dialog has already been added.
                AddFlowRibbonBindings();

                // Runs last, so the Disabled status it sets is applied after all button, menu and
                // ribbon registrations. The list also holds names without any button or menu item,
                // such as GrafikSave, GrafikLoad and GrafikGegePersonShow.
                foreach (string someCommand in DlgGrafik.COMMANDS_COMMON)
                {
                    AddCommandWithoutInvoker(someCommand).Status = CommandStatus.Disabled;
                }
            }
        }

        private void AddFlowRibbonBindings()
        {
            // Each ribbon command is mapped to a dialog command by its string name. A mistyped
            // name would break the link between the ribbon entry and its command. Going to the
            // current graphic is the main window's command.
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixGotoCurrentGrafix, "GrafikGeheZuAktuellerGrafik");
            // The ribbon's delete-all entry triggers GrafikClose, the same command that
            // tsbCloseDocument and tsmiClose invoke.
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixDeleteAll, "GrafikClose");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixExportAsImage, "GrafikExportAsImage");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixExportAsVector, "GrafikExportAsVector");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixShowRaster, "GrafikShowRaster");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixZoomIn, "GrafikZoomIn");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixZoomOut, "GrafikZoomOut");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixZoomAll, "GrafikZoomAll");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixZoomOrig, "GrafikZoomOrig");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixAlignLeft, "GrafikAlingLeft");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixAlignRight, "GrafikAlingRight");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixAlignTop, "GrafikAlingTop");
            // The ribbon's bottom alignment maps to the name "GrafikAlingButton" exactly as it is
            // registered in AddCommands. A spelling that differs in any way would not match that
            // command.
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixAlignBottom, "GrafikAlingButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixAlignCentererdHorizontal, "GrafikAlingCenteredHorizontal");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixAlignCenteredVertical, "GrafikAlingCenteredVertical");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixGroupObjects, "GrafikGroupObjects");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixObjectUngroup, "GrafikObjectUngroup");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixOrderFront, "GrafikOrderFront");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixOrderBack, "GrafikOrderBack");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixOrderForward, "GrafikOrderForward");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixOrderBackward, "GrafikOrderBackward");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeNorth, "GrafikLayoutTreeNorth");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeEast, "GrafikLayoutTreeEast");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeSouth, "GrafikLayoutTreeSouth");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeWest, "GrafikLayoutTreeWest");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeOrthogonal, "GrafikLayoutTreeOrthogonal");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeRadial, "GrafikLayoutTreeRadial");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixLayoutTreeHorizontal, "GrafikLayoutTreeHorizontal");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixObjectShrink, "GrafikObjectShrink");
            // The ribbon's enlarge entry maps to the expand command, which is also bound to
            // tsbExpand and tsmiExpand.
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GrafixObjectEnlarge, "GrafikObjectExpand");
        }
        #endregion Dialog initialization

        #region Zoom

        /// <summary>
        /// Handles the zoom in command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikZoomIn")]
        public void zoomInHandler(object sender, EventArgs e)
        {
            // Each step multiplies the current factor, so three zoom-ins from 1.0 give 1.3, 1.69
            // and about 2.197. X and Y scale together, which keeps the aspect ratio.
            using (LogManager.GetTracer(logger))
            {
                // Enlarge zoom factor (X and y) by 30%.
                mFlow.Zoom = new Zoom(mFlow.Zoom.X * 1.3f, mFlow.Zoom.Y * 1.3f);
            }
        }

        /// <summary>
        /// Handles the zoom out command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikZoomOut")]
        public void zoomOutHandler(object sender, EventArgs e)
        {
            // The factors 1.3 and 0.7 are not inverses: one step in and one step out from 1.0
            // gives 1.3 × 0.7 = 0.91. Only GrafikZoomOrig returns the view to exactly 1.
            using (LogManager.GetTracer(logger))
            {
                // Reduce zoom factor (X and Y) by 30%.
                mFlow.Zoom = new Zoom(mFlow.Zoom.X * 0.7f, mFlow.Zoom.Y * 0.7f);
            }
        }

        /// <summary>
        /// Handles the zoom original command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikZoomOrig")]
        public void zoomOrigHandler(object sender, EventArgs e)
        {
            // Resets both axes to exactly 1, however many zoom steps came before.
            using (LogManager.GetTracer(logger))
            {
                // Set zoom factor to one (100%).
                mFlow.Zoom = new Zoom(1f, 1f);
            }
        }

        /// <summary>
        /// Handles the zoom all command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikZoomAll")]
        public void zoomAllHandler(object sender, EventArgs e)
        {
            // Only adds the trace scope; the fitting itself happens in ZoomAll.
            using (LogManager.GetTracer(logger))
            {
                // See "Zoom All" in online help: Enlarges or reduces zoom factor, until all actual nodes of the diagram are displayed in the visible flow area.
                ZoomAll();
            }
        }
        #endregion Zoom

        #region Print Commands
        /// <summary>
        /// The standard printing setup.
        /// </summary>
        private void PrintSetup()
        {
            // Shared by printing, preview and the settings command; it stores the chosen page size
            // in _pageSize for later print calls.
            using (LogManager.GetTracer(logger))
            {
                // Without a print component, nothing happens and _pageSize keeps its old value.
                // The page size is read only after the setup dialog closes, so it reflects the
                // user's choice. The page grid is sized from it, and the int casts drop fractions,
                // for example 826.8 becomes 826.
                if (prnFlow != null)
                {
                    // Display setup dialog.
                    prnFlow.PageSetup();

                    // Get new page size in pixel.
                    _pageSize = prnFlow.GetPageSize(mFlow);

                    // Refresh diagram view.
                    mFlow.Invalidate();

                    // Refresh page grid.
                    mFlow.PageGrid.Size = new Size((int) _pageSize.Width, (int) _pageSize.Height);
                }
            }
        }

        /// <summary>
        /// Prints the diagram.
        /// </summary>
        [CommandHandler("PrintDocument", true)]
        public void printHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                // A null prnFlow makes this command do nothing.
                if (prnFlow != null)
                {
                    // SizeF.Empty means no page setup has run yet. The first print opens the setup
                    // dialog once, and later prints reuse the stored size.
                    if (_pageSize == SizeF.Empty)
                    {
                        PrintSetup();
                    }

                    // Start printing.
                    prnFlow.Print(mFlow);
                }
            }
        }

        /// <summary>
        /// Previews the print diagram.
        /// </summary>
        [CommandHandler("PrintPreview", true)]
        public void printpreviewHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                // A null prnFlow makes this command do nothing.
                if (prnFlow != null)
                {
                    // Same first-use rule as printing: a preview before any setup opens the page
                    // setup dialog first.
                    if (_pageSize == SizeF.Empty)
                    {
                        PrintSetup();
                    }

                    // Display print preview.
                    prnFlow.Preview(mFlow);
                }
            }
        }

        /// <summary>
        /// Handles a "print settings" event.
        /// </summary>
        [CommandHandler("PrintSettings", true)]
        public void printSettingsHandler(object sender, EventArgs e)
        {
            // Always opens the setup dialog, even when a page size is already stored, and so
            // refreshes _pageSize and the page grid.
            using (LogManager.GetTracer(logger))
            {
                // Start Printer Setup Dialog.
                PrintSetup();
            }
        }
        #endregion Print Commands

        #region alignment
        /// <summary>
        /// Handles the align top command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikAlingTop")]
        public void alignTopHandler(object sender, EventArgs e)
        {
            // Starts at float.MaxValue so the first node always lowers it, which leaves the
            // smallest Y. Example: nodes at Y 40, 120 and 75 all move to 40. With nothing selected
            // the value stays at MaxValue, and both loops do nothing, so only the refresh runs.
            float num = float.MaxValue;
            foreach (Node node in SelectedNodes)
            {
                if (num > node.Location.Y)
                {
                    num = node.Location.Y;
                }
            }

            // All moves run inside one combined operation, so a single Undo puts every node back,
            // and the Undo command sees one step, not one per node.
            using (UndoManager.CombineOperations(mFlow))
            {
                foreach (Node node2 in SelectedNodes)
                {
                    // Only Y changes; each node keeps its X.
                    node2.Location = new PointF(node2.Location.X, num);
                }
            }

            // Repaints once after the combined operation has closed, not after each node.
            mFlow.Refresh();
        }

        /// <summary>
        /// Handles the align right command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikAlingRight")]
        public void alignRightHandler(object sender, EventArgs e)
        {
            // Starts at 0, and the largest Location.X wins. Example: nodes at X 10, 200 and 90 all
            // move to 200. If every selected X is below 0, the value stays 0 and the nodes move to
            // X 0. With nothing selected, no node moves.
            var num = 0f;
            foreach (Node node in SelectedNodes)
            {
                if (num < node.Location.X)
                {
                    num = node.Location.X;
                }
            }

            // One combined operation, as in top alignment, so one Undo restores every X.
            using (UndoManager.CombineOperations(mFlow))
            {
                foreach (var node2 in SelectedNodes)
                {
                    // Only X changes; each node keeps its Y.
                    node2.Location = new PointF(num, node2.Location.Y);
                }
            }

            mFlow.Refresh();
        }

        /// <summary>
        /// Handles the align left command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [CommandHandler("GrafikAlingLeft")]
        public void alignLeftHandler(object sender, EventArgs e)
        {
            // Starts at float.MaxValue so the smallest X is found. Example: X 10, 200 and 90 all
            // become 10. An empty selection leaves the value at MaxValue and moves nothing.
            float num = float.MaxValue;
            foreach (Node node in SelectedNodes)
            {
                if (num > node.Location.X)
                {
                    num = node.Location.X;
                }
            }

            // One combined operation again, so the whole alignment is undone in a single step.
            using (UndoManager.CombineOperations(mFlow))
            {
                foreach (Node node2 in SelectedNodes)
                {
                    // Only X changes; each node keeps its Y.
                    node2.Location = new PointF(num, node2.Location.Y);
                }
            }

            // Repaints the flow once after all moves are done.
            mFlow.Refresh();
        }
        #endregion Alignment
    }
}
