/*
 * Registers once, on the static Application.Instanz shared by every test, what GUI code expects to
 * exist after program start. Ensure only registers what is missing, so GUI test classes can all
 * call it from their constructors in any order. GuiCollection keeps those classes from running in
 * parallel.
 */
using System.Windows.Forms;
using com.mivenia.family.ressource;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command.adapter;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service;
using Xunit;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.tests.gui
{
    /// <summary>
    /// Anwendung, Ressourcen, Befehlsadapter und Dialogverwalter, wie sie das Programm beim Start anlegt.
    /// </summary>
    internal static class GuiTestEnvironment
    {
        private class TestApplication : Application
        {
        }

        private class TestDialogManager : DialogManagerBase
        {
            /// <summary>
            /// Returns null for every name, so no dialog can be opened by name in these tests.
            /// </summary>
            protected override DialogBase CreateDialog(string dlgName)
            {
                return null;
            }
        }

        private static DialogManagerBase _manager;

        public static void Ensure()
        {
            if (!Application.InstanzAssigned)
            {
                Application.Instanz = new TestApplication();
            }
            if (!Application.Instanz.HasRootService<IResourceManager>())
            {
                Application.Instanz.RegisterRootService<IResourceManager>(new ResourceManager());
            }
            if (!Application.Instanz.HasRootService<ICommandAdapterMapService>())
            {
                var adapters = new CommandAdapterMapService();
                // A ToolStripItem is not a Control, so menu items and buttons each need their own
                // adapter. CommandTests uses both kinds.
                adapters.Register(typeof(ToolStripItem), typeof(ToolStripItemCommandAdapter));
                adapters.Register(typeof(Control), typeof(ControlCommandAdapter));
                Application.Instanz.RegisterRootService<ICommandAdapterMapService>(adapters);
            }
            // Created on the first call only and kept in a static field for the rest of the run.
            _manager = _manager ?? new TestDialogManager();
        }
    }

    /// <summary>
    /// The GUI tests share Application.Instanz and Windows Forms state, so they run one after
    /// another.
    /// </summary>
    [CollectionDefinition("gui", DisableParallelization = true)]
    public class GuiCollection
    {
    }
}
