/*
 * Extensions that push a control's current value into its data source right away, without waiting
 * for the usual validation-driven update. ForceBinding looks for a binding of the control, then of
 * each ancestor, first in the main source and then in the detail sources. If none is found, it
 * commits the edit of an enclosing DataGridView.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.databinding
{
    public static class LateBindingHelper
    {
        public static void CommitTo(this Control control, MiveniaBindingSource bindingSource)
        {
            var binding = bindingSource.BindingOf(control);
            if (binding != null)
                binding.WriteValue(); 
        }

        public static void ForceBinding(this Control control, MiveniaBindingSource mainSource, IList<BindingSource> detailSources)
        {
            var binding = control.ActiveBindingFor(mainSource, detailSources);
            if (binding != null)
                binding.WriteValue();
            else
            {
                var dataGrid = control.OwningDataGridView();
                if (dataGrid != null)
                    dataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        } 

        /// <summary>
        /// Follows ActiveControl down through nested containers to the innermost control; a
        /// container with no active control makes the result null.
        /// </summary>
        public static Control FocussedControl(this Control control)
        {
            var container = control as IContainerControl;
            return container == null 
                ? control
                : FocussedControl(container.ActiveControl);
        }

        private static Binding ActiveBindingFor(this Control control, MiveniaBindingSource mainSource,  IEnumerable<BindingSource> detailSources)
        {
            var activeControl = control;
            // Turns the detail sources into an array once, so the recursion over parents does not
            // enumerate them again.
            var details = detailSources as BindingSource[] ?? detailSources.ToArray();
            var binding = mainSource.BindingOf(activeControl) ?? BindingOf(details, activeControl);
            return binding != null 
                ? binding
                : activeControl != null && activeControl.Parent != null
                    ? ActiveBindingFor(activeControl.Parent, mainSource, details)
                    : null;
        }

        /// <summary>
        /// Starts with the control itself, so a grid passed in is returned as is.
        /// </summary>
        private static DataGridView OwningDataGridView(this Control control)
        {
            var activeControl = control;
            while (activeControl != null && !(activeControl is DataGridView))
                activeControl = activeControl.Parent;

            return activeControl as DataGridView;
        }

        /// <summary>
        /// Searches the sources in order and returns the first binding whose control is the same
        /// instance.
        /// </summary>
        private static Binding BindingOf(this IEnumerable<BindingSource> bindingSources , Control activeControl)
        {
            foreach (var masterSource in bindingSources)
            {
                foreach (Binding binding in masterSource.CurrencyManager.Bindings)
                {
                    if (binding.Control == activeControl)
                        return binding;
                }
            }
            return null;
        }
    }
}
