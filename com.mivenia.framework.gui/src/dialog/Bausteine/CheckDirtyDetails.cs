/*
 * Tab control that guards leaving a detail page. When the page shown is DetailView and the dialog
 * reports it dirty, a tab switch first asks whether to save, discard or stay. Saving ends the
 * binding edit and runs the dialog's save with SaveToFile as callback. Discarding cancels the edit
 * and reverts the dialog silently.
 */
using System;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public class CheckDirtyDetails : TabControl {
        protected static bool IsRunningInDesigner {
            get { return DesignerEnvironment.IsRunningInDesigner; }
        }

        public CheckDirtyDialog Dialog { get; set; }

        /// <summary>
        /// The page the last allowed selection moved to; it is null until a selection is allowed.
        /// </summary>
        private TabPage _currentTabPage;

        public TabPage DetailView { get; set; }
        public BindingSource BindingSource { get; set; }

        public IMessageService MessageService { get; set; }

        public Action SaveToFile { get; set; }

        private readonly IResourceManager _resourceManager;

        public string Theme { get; set; }

        public CheckDirtyDetails() {
            // Inside the designer no resource manager is fetched, so it stays null there.
            if (!IsRunningInDesigner) {
                _resourceManager = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
            }
        }

        /// <summary>
        /// Returns false to keep the current tab, on Cancel or after a failed save; otherwise true,
        /// and after Yes or No the detail page's dirty mark is cleared.
        /// </summary>
        public bool LeaveDetails() {
            // The question and the save run inside the scope that the dialog's RestrictTo returns
            // for this control.
            using (Dialog.RestrictTo(this)) {
                if (_currentTabPage == DetailView
                    && Dialog.IsControlDirty(DetailView))
                {
                    MessageResult dlgres = MessageService.ShowCancelQuestionBoxPlain(_resourceManager.GetLabel("aenderung_in_detailanzeige"),
                     _resourceManager.GetMessage("moechten_sie_die_aenderungen_0_speichern_", Theme));
   
                    switch (dlgres)
                    {
                        case MessageResult.Yes:
                            {                            
                                BindingSource.EndEdit();
                                // The save runs inside a SaveContext scope with SaveToFile as
                                // callback; a failed save is marked with Fail before returning.
                                using(SaveContext.SavingToFile(null, () => SaveToFile()))
                                {
                                    SaveContext.Engage();
                                    if (!Dialog.SaveDialog())
                                    {
                                        SaveContext.Fail();
                                        return false;
                                    }
                                }

                                break;
                            }
                        case MessageResult.No:
                            {
                                bool saved;
                                BindingSource.CancelEdit();
                                // A silent cancel, so the dialog asks nothing more; its saved
                                // result is not used.
                                Dialog.CancelDialog(true, out saved);
                                break;
                            }
                        default:
                            {
                                return false;
                            }
                    }

                    Dialog.CleanControlDirty(DetailView);
                }
            }

            return true;
        }


        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            // Without a DetailView every tab change is allowed.
            var result = DetailView==null || LeaveDetails();
            e.Cancel = !result;

            base.OnSelecting(e);

            // The new page is remembered only when the change was allowed.
            if (result) _currentTabPage = e.TabPage;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Selection-changed handlers run inside StateWatchingContext.Suspend for the dialog
            // and the newly selected page, which OnSelecting has just stored.
            using (StateWatchingContext.Suspend(Dialog, _currentTabPage))
            {
                base.OnSelectedIndexChanged(e);
            }
        }
    }
}
