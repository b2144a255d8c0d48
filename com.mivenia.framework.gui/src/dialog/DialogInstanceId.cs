using com.mivenia.framework.common;

namespace com.mivenia.framework.gui.dialog
{
    /// <summary>
    /// Provides an instance id for _runningDialogs
    /// so that there can be multiple instances of a dialog.
    /// </summary>
    public class DialogInstanceId : Id
    {
        private string _dialogId;
        private string _instanceId;

        /// <summary>
        /// Gets the instance id.
        /// </summary>
        /// <value>The instance id.</value>
        public virtual string InstanceId {
            get { return _instanceId; }
        }

        /// <summary>
        /// Gets the dialog id.
        /// </summary>
        /// <value>The dialog id.</value>
        public virtual string DialogId {
            get { return _dialogId; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogInstanceId"/> class.
        /// </summary>
        /// <param name="dialogId">The dialog id.</param>
        /// <param name="instanceId">The instance id.</param>
        public DialogInstanceId(string dialogId, string instanceId)
        {
            _dialogId = dialogId;
            _instanceId = instanceId;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Null parts throw here and in Equals, so both ids must be non-null. The sum keeps
            // equal ids on equal hashes, but swapped parts also collide, as ("a","b") and
            // ("b","a") do.
            return _dialogId.GetHashCode() + _instanceId.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!(obj is DialogInstanceId)) return false;
            DialogInstanceId theOther = (DialogInstanceId)obj;
            // Both parts are compared by ordinal string equality, so two instances of one dialog
            // stay apart only if their instance ids differ.
            return _dialogId.Equals(theOther.DialogId) && _instanceId.Equals(theOther.InstanceId);
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Yields the full type name followed by "[dialogId-instanceId]", which is only for
            // display and is not parsed back.
            return GetType().FullName + "[" + _dialogId + "-" + _instanceId + "]";
        }
    }
}
