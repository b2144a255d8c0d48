using System;
using System.Collections.Generic;

namespace com.mivenia.framework.gui.databinding.interfaces
{
    public interface IBindingSource
    {
        /// <summary>
        /// Occurs after values in the data source have been updated.
        /// </summary>
        event EventHandler DataSourceUpdated;

        /// <summary>
        /// Occurs when the State property changes.
        /// </summary>
        event EventHandler StateChanged;

        /// <summary>
        /// Raised when a binding is added to Bindings.
        /// </summary>
        event EventHandler<BindingAddedEventArgs> BindingAdded;

        /// <summary>
        /// Get the status info.
        /// </summary>
        BindingState State
        {
            get;
        }

        bool IsDirty
        {
            get;
        }

        /// <summary>
        /// BindingState keeps mandatory and other errors as separate flags, while this property is
        /// a single bool.
        /// </summary>
        bool HasErrors
        {
            get;
        }

        bool HasWarnings
        {
            get;
        }

        bool HasInfos
        {
            get;
        }

        /// <summary>
        /// This relates to the HasMandatoryErrors flag, which is kept apart from HasOtherErrors in
        /// BindingState.
        /// </summary>
        bool IgnoreMandatoryErrors
        {
            get;
            set;
        }

        void Unbind();

        void Refresh();

        void Revalidate();

        void Update();

        IEnumerable<IDataBinding> Bindings
        {
            get;
        }
    }
}
