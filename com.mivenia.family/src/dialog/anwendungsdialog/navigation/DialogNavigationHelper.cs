/*
 * Checks web addresses and opens them in the application's browser dialog, and fills popup menus
 * with numbered history entries. NavigateToUrl accepts a URL only if it passes IsUrlValid and a
 * well-formedness check. It also needs the browser, dialog-switch and network services to exist
 * and the machine to be online. It then sets the browser address, switches dialog and raises the
 * administration theme.
 */
using System;
using System.Collections.Generic;
using Elegant.Ui;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
    public static class DialogNavigationHelper
    {
        static readonly ILog Logger = LogManager.GetLogger(typeof(DialogNavigationHelper));

        /// <summary>
        /// Prüft ob URL eine zulässige Zieladresse ist
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsUrlValid(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            if (!url.StartsWith("www.") && !url.StartsWith("https://")) return false;

            var r = new System.Text.RegularExpressions.Regex(
                "^(https://|www\\.)[a-z0-9-]+\\.[a-z]+",
                System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return r.IsMatch(url);
        }

        /// <summary>
        /// Navigiert zu gewünschter URL
        /// </summary>
        /// <param name="url">zu navigierende URL</param>
        /// <returns>gibt zurück ob Navigation angestoßen wurde</returns>
        public static bool NavigateToUrl(string url)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute) || !IsUrlValid(url))
                {
                    Logger.WarnFormat("parameter URL is invalid. {0}", url);
                    return false;
                }

                // Muss online sein
                var onlineService = com.mivenia.framework.common.Application.Instanz.GetRootService<INetworkConnectionAvailability>();

                // Browser für Internet-Zugriff nehmen
                var browserService = DialogManagerBase.Instanz.GetService<IBrowserService>();
                var dialogwechselService = DialogManagerBase.Instanz.GetService<IDialogWechselService>();

                // If any of the three services cannot be resolved, nothing is changed and false is
                // returned.
                if (browserService == null || dialogwechselService == null || onlineService == null)
                {
                    Logger.Warn("Browser or Dialog Management not available");
                    return false;
                }

                // Offline also returns false before the browser address is set.
                if(!onlineService.IsOnline)
                {
                    Logger.Warn("Not connected to Internet, WebDialog not opened");
                    return false;
                }

                // The address is set before the dialog switch, so the switched-to dialog already
                // has the target address, in the form the browser reports it back (one that is no
                // absolute URI as it is).
                var address = url.StartsWith("www.") ? "https://" + url : url;
                browserService.Url = Uri.TryCreate(address, UriKind.Absolute, out var uri) ? uri.AbsoluteUri : address;
                dialogwechselService.Dialogwechsel(DallaNorApplication.DialogConstants.Browser);
                Themes.Raise(Theme.Administration);
                return true;
            }
        }

        /// <summary>
        /// Rebuilds the menu from scratch. Each button's Tag is its 1-based position, so the third
        /// item gets Tag 3, and every button carries the same commandName, so the Tag is what tells
        /// entries apart. An empty sequence leaves the menu empty.
        /// </summary>
        public static void BuildHistoryMenu(PopupMenu popupMenu, string commandName, IEnumerable<IShortDisplay> items)
        {
            using (LogManager.GetTracer(Logger))
            {
                popupMenu.Items.Clear();

                foreach (var item in items)
                {
                    int num = popupMenu.Items.Count + 1;

                    Button button = new Button
                    {
                        Text = item.ShortDisplay,
                        CommandName = commandName,
                        Tag = num
                    };

                    popupMenu.Items.Add(button);
                }
            }
        }

        /// <summary>
        /// Same as the IShortDisplay overload, but each string is the button text; Tags are
        /// numbered the same way.
        /// </summary>
        public static void BuildHistoryMenu(PopupMenu popupMenu, string commandName, IEnumerable<string> items)
        {
            using (LogManager.GetTracer(Logger))
            {
                popupMenu.Items.Clear();

                foreach (var item in items)
                {
                    int num = popupMenu.Items.Count + 1;

                    Button button = new Button
                    {
                        Text = item,
                        CommandName = commandName,
                        Tag = num
                    };

                    popupMenu.Items.Add(button);
                }
            }
        }

    }
}
