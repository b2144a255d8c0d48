namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// The class told about its authorization strategy needing controls are sets their states automaticaly on calling SetControlStates
    /// </summary>
    public interface IAuthorized
    {
        string AuthorizedName
        {
            get;
        }
        
        /// <summary>
        /// Controls receive their authorized state when this method runs, so call it again after
        /// rights change.
        /// </summary>
        void SetControlStates();
    }
}
