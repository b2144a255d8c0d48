using System;
using System.Collections.Generic;

namespace com.mivenia.framework.states{
    /// <summary>
    /// These effect targets based on changes of state.<br/>
    /// They are named so you can store them and call them back to decorate the same way.
    /// </summary>
    /// <typeparam name="T">This generic is the type of thing that we set</typeparam>
    public interface IStateAdapter<T>{
        /// <summary>
        /// Name this thing so you can find it and add it to the same state or other states
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// The state watched for changes
        /// </summary>
        IState State { set; }

        /// <summary>
        /// targets that are affected by the state changes
        /// </summary>
        ICollection<T> Targets { get; }

        /// <summary>
        /// Adds a target that follows the state directly.
        /// </summary>
        void Add(T target);

        /// <summary>
        /// Adds a target that receives the opposite of the state.
        /// </summary>
        void AddInvert(T target);

        /// <summary>
        /// When invert is true this is the same as AddInvert.
        /// </summary>
        void Add(T target, bool invert);

        void Remove(T target);

    }
}
