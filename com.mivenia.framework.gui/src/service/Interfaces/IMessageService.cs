#region using

using System;
using System.Windows.Forms;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.dialog;

#endregion

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IMessageService
    {

        #region Properties

        /// <summary>
        /// get message resource manager
        /// </summary>
        IResourceManager ResourceManager { get; }
        /// <summary>
        /// Write only, with no getter, so callers cannot read the current cursor state and restore
        /// it later. Code that sets it to true is responsible for setting it back to false on every
        /// exit path, including exceptions; otherwise the wait cursor stays visible.
        /// </summary>
        bool WaitCursor { set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the number of recorded statusbar messages changes. Only the overloads called
        /// with record set to true add to that history, and StatusbarClearMessages empties it.
        /// Listeners can use this to enable or disable the next and previous history controls.
        /// </summary>
        event CountStatusbarMessagesChangedEvent CountStatusbarMessagesChanged;
        /// <summary>
        /// Raised when the user cancels the progress box. That can only happen for boxes opened
        /// with allowCancel set to true. The overloads without that flag offer no cancel option, so
        /// a long operation that needs to stop on request must use the three argument overloads and
        /// subscribe here.
        /// </summary>
        event ProgressMessageCancelledEvent ProgressMessageCancelled;

        #endregion

        #region Methods

        #region Statusbar

        /// <summary>
        /// clears the message in statusbar
        /// </summary>
        void StatusbarMessageClear();
        /// <summary>
        /// shows a message in statusbar
        /// </summary>
        /// <param name="idMessage">id of the translatable resource string</param>
        void StatusbarMessage(string idMessage);
        /// <summary>
        /// shows a message in statusbar
        /// </summary>
        /// <param name="message">plain text</param>
        void StatusbarMessagePlain(string message);
        /// <summary>
        /// shows a message in statusbar
        /// </summary>
        /// <param name="idMessage">id of the translatable resource string</param>
        /// <param name="record">true, if message should be recorded to history</param>
        void StatusbarMessage(string idMessage, bool record);
        /// <summary>
        /// shows a message in statusbar
        /// </summary>
        /// <param name="message">plain text</param>
        /// <param name="record">true, if message should be recorded to history</param>
        void StatusbarMessagePlain(string message, bool record);
        /// <summary>
        /// shows the next message stored in the message history
        /// </summary>
        void StatusbarShowNextMessage();
        /// <summary>
        /// shows the prev message stored in the message history
        /// </summary>
        void StatusbarShowPrevMessage();
        /// <summary>
        /// get all recorded messages (info,error,warning)
        /// </summary>
        /// <returns>a joined string array</returns>
        String[] StatusbarGetAllMessages();
        /// <summary>
        /// remove all messages in message store for statusbar
        /// </summary>
        void StatusbarClearMessages();

        #endregion

        #region InfoPanel

        /// <summary>
        /// activates forward and backward buttons in the info panel
        /// </summary>
        /// <param name="forward">activates forward</param>
        /// <param name="backward">activates backward</param>
        void InfoPanelNavigationAllowed(bool forward, bool backward);
        /// <summary>
        /// activates forward and backward buttons in the info panel for a DialogBase
        /// </summary>
        /// <param name="dialog">a DialogBase</param>
        /// <param name="forward">activates forward</param>
        /// <param name="backward">activates backward</param>
        void InfoPanelNavigationAllowed(DialogBase dialog, bool forward, bool backward);
        /// <summary>
        /// shows a tipp in the info panel
        /// </summary>
        /// <param name="tipp">the resource id of the tipp </param>
        void InfoPanelTipp(int tipp);
        /// <summary>
        /// shows a message in the info panel
        /// </summary>
        /// <param name="message">
        /// the plain message
        /// </param>
        void InfoPanelMessage(string message);
        /// <summary>
        /// shows a message string in the info panel
        /// </summary>
        /// <param name="format">the string format</param>
        /// <param name="parameters">the arguments for the format string</param>
        void InfoPanelMessageFormat(string format, params Object[] parameters);
        /// <summary>
        /// shows an error in the info panel
        /// </summary>
        /// <param name="error">the error message</param>
        void InfoPanelError(string error);
        /// <summary>
        /// shows an error string in the info panel
        /// </summary>
        /// <param name="format">the string format</param>
        /// <param name="parameters">the arguments for the format string</param>
        void InfoPanelErrorFormat(string format, params Object[] parameters);
        /// <summary>
        /// shows a warning in the info panel
        /// </summary>
        /// <param name="warning">the warning message</param>
        void InfoPanelWarning(string warning);
        /// <summary>
        /// shows a warning string in the info panel 
        /// </summary>
        /// <param name="format">the string format</param>
        /// <param name="parameters">the arguments for the format string</param>
        void InfoPanelWarningFormat(string format, params Object[] parameters);
        /// <summary>
        /// shows an information in the info panel
        /// </summary>
        /// <param name="into">the information string</param>
        void InfoPanelInfo(string into);
        /// <summary>
        /// shows an information string in the info panel
        /// </summary>
        /// <param name="format">the string format</param>
        /// <param name="parameters">the arguments for the format string</param>
        void InfoPanelInfoFormat(string format, params Object[] parameters);
        /// <summary>
        /// show step description in the info panel of the form ** Step description **
        /// </summary>
        /// <param name="description">the step description</param>
        void InfoPanelStepDescription(string description);
        /// <summary>
        /// show a string as step description in the info panel of the form ** Step description **
        /// </summary>
        /// <param name="format">the string format</param>
        /// <param name="parameters">the arguments for the format string</param>
        void InfoPanelStepDescriptionFormat(string format, params Object[] parameters);
        /// <summary>
        /// clear the step description in the info panel
        /// </summary>
        void InfoPanelStepDescriptionClear();

        #endregion

        #region Progressbox

        /// <summary>
        /// shows a plain message in a progress message box over all open forms with cancel option
        /// </summary>
        /// <param name="topic">the plain message topic</param>
        /// <param name="message">the plain message text</param>
        /// <param name="allowCancel">if true the cancel option will be a available</param>
        void ShowProgressPlain(string topic, string message, bool allowCancel);
        /// <summary>
        /// shows a resouce message in a progress message box over all open forms with cancel option
        /// </summary>
        /// <param name="resIdTopic">the resource topic id</param>
        /// <param name="resIdMessage">the resource message text id</param>
        /// <param name="allowCancel">if true the cancel option will be a available</param>
        void ShowProgress(string resIdTopic, string resIdMessage, bool allowCancel);
        /// <summary>
        /// hide the progress message box
        /// </summary>
        void HideProgressBox();
        /// <summary>
        /// shows a plain message in a progress message box over all open forms
        /// </summary>
        /// <param name="topic">the plain message topic</param>
        /// <param name="message">the plain message text</param>
        void ShowProgressPlain(string topic, string message);
        /// <summary>
        /// shows a resouce message in a progress message box over all open forms
        /// </summary>
        /// <param name="resIdTopic">the resource topic id</param>
        /// <param name="resIdMessage">the resource message text id</param>
        void ShowProgress(string resIdTopic, string resIdMessage);

        #endregion

        #region Progress

        /// <summary>
        /// shows a progress view in the current form which implements <see cref="message.IProgressMessageView"/>
        /// as parent form area
        /// </summary>
        /// <param name="parentForm">the form in which the progress view should be opened</param>
        /// <returns>a progress view control</returns>
        IProgressControl StartProgress(Form parentForm);
        /// <summary>
        /// shows a progress view in the current form which implements <see cref="message.IProgressMessageView"/>
        /// as parent form area
        /// </summary>
        /// <param name="parentForm">the form in which the progress view should be opened</param>
        /// <param name="minimumSteps">the minimum steps of the progress view</param>
        /// <param name="maximumSteps">the maximum steps of the progress view</param>
        IProgressControl StartProgress(Form parentForm, int minimumSteps, int maximumSteps);

        #endregion

        #region Suppressed Messages

        /// <summary>
        /// Raised when the set of messages the user chose not to see again changes in size. That
        /// set grows through the showManager button on message boxes and is replaced by
        /// LoadSuppressedMessages.
        /// </summary>
        event CountSuppressedMessagesChangedEvent CountSuppressedMessagesChanged;
        /// <summary>
        /// Reads the set of suppressed messages from the given file, so that choices made in an
        /// earlier session apply again. Call it before any message boxes are shown; otherwise boxes
        /// shown earlier ignore the stored choices.
        /// </summary>
        void LoadSuppressedMessages(string filename);
        /// <summary>
        /// Writes the current set of suppressed messages to the given file. Without this call, a
        /// user's choice to switch off a repetitive message lasts only for the running session. The
        /// same filename should be passed to LoadSuppressedMessages on the next start.
        /// </summary>
        void StoreSuppressedMessages(string filename);

        #endregion
        
        #region Messageboxen

        /// <summary>
        /// shows a fatal error message box and closes the application
        /// </summary>
        /// <param name="errordescription">the error description</param>
        void ShowFatalErrorBox(string errordescription);

        #region Message Boxes

        /// <summary>
        /// shows a custom message box
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="messageTextPlain">the plain text of the message box</param>
        /// <returns>returns an enumeration value of the <see cref="MessageResult"/>
        /// the button of the message box</returns>
        MessageResult ShowMessageBoxPlain(string caption, string messageTextPlain);

        #region Question

        /// <summary>
        /// shows a plain yes/no question message box over the parent window
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="message">the plain text of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowQuestionBoxPlain(string caption, string message);
        /// <summary>
        /// shows a plain yes/no/cancel question message box over the parent window
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="message">the plain text of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowCancelQuestionBoxPlain(string caption, string message);
        /// <summary>
        /// shows a yes/no question message box over the current window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage);
        /// <summary>
        /// shows a yes/no/cancel question message box over the current window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowCancelQuestionBox(string resIdTopic, string resIdMessage);
        /// <summary>
        /// shows a yes/no question message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, string helpLink);
        /// <summary>
        /// shows a yes/no/cancel question message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowCancelQuestionBox(string resIdTopic, string resIdMessage, string helpLink);
        /// <summary>
        /// shows a yes/no/cancel question message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, bool showManager);
        /// <summary>
        /// shows a yes/no/cancel question message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink);

        #endregion Question

        #region Error

        /// <summary>
        /// shows an error message box over the current window
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="message">the plain text of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowErrorBoxPlain(string caption, string message);
        /// <summary>
        /// shows an error message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowErrorBox(string resIdTopic, string resIdMessage);
        /// <summary>
        /// shows an error message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowErrorBox(string resIdTopic, string resIdMessage, string helpLink);
        /// <summary>
        /// shows an error question message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowErrorBox(string resIdTopic, string resIdMessage, bool showManager);
        /// <summary>
        /// shows an error message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowErrorBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink);

        #endregion

        #region Warning

        /// <summary>
        /// shows an plain warning message box over the parent window
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="message">the plain text of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowWarningBoxPlain(string caption, string message);
        /// <summary>
        /// shows an warning message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowWarningBox(string resIdTopic, string resIdMessage);
        /// <summary>
        /// shows an warning message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowWarningBox(string resIdTopic, string resIdMessage, string helpLink);
        /// <summary>
        /// shows an warning message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowWarningBox(string resIdTopic, string resIdMessage, bool showManager);
        /// <summary>
        /// shows an warning message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowWarningBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink);

        #endregion

        #region Info

        /// <summary>
        /// shows a plain text info message box over the parent window
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="message">the plain text of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowInfoBoxPlain(string caption, string message);
        /// <summary>
        /// shows a custom info message box over the parent window
        /// </summary>
        /// <param name="caption">the caption of the message box</param>
        /// <param name="message">the plain text of the message box</param>
        /// <param name="showMessageManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowInfoBoxPlain(string caption, string message, bool showMessageManager);
        /// <summary>
        /// shows a info message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowInfoBox(string resIdTopic, string resIdMessage);
        /// <summary>
        /// shows a info message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowInfoBox(string resIdTopic, string resIdMessage, string helpLink);
        /// <summary>
        /// shows a info message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowInfoBox(string resIdTopic, string resIdMessage, bool showManager);
        /// <summary>
        /// shows a info message box over the parent window
        /// </summary>
        /// <param name="resIdTopic">the caption resource id of the message box</param>
        /// <param name="resIdMessage">the message resource id of the message box</param>
        /// <param name="showManager">
        /// if true, a button will appear, so that the user can decide, if he wants to switch off
        /// the display of the repetitive message
        /// </param>
        /// <param name="helpLink">a link to the helpfile</param>
        /// <returns>returns an enumeration value of the
        /// button of the message box</returns>
        MessageResult ShowInfoBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink);

        #endregion

        #endregion

        #endregion

        #endregion

    }
}
