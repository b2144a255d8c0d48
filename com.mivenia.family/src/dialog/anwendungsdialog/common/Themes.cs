/*
 * Switches a ribbon between theme tab pages and notifies listeners of theme changes. ChangeTo
 * shows the tab page mapped to a theme. When switching to Theme.Other from a themed page, it
 * returns to the last unthemed page, which is kept in static state shared by all instances. Raise
 * fires the static ChangingTo event only when the theme differs, and stores the new theme after
 * the listeners run.
 */
using System;
using System.Threading;
using Elegant.Ui;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	public class Themes
	{
		private static Theme theme = Theme.Other;
		private static RibbonTabPage tabPage;
		private readonly Func<RibbonTabPage, Theme> getTheme;
		private readonly Func<Theme, RibbonTabPage> getTabPage;
		private static Action<Theme> changingTo;

		public static event Action<Theme> ChangingTo
		{
			add
			{
				Action<Theme> activeWatcher;
				do
				{
					// The compare-exchange loop retries until no other thread has swapped the
					// delegate in between, so concurrent subscriptions are not lost.
					activeWatcher = changingTo;
				} while (activeWatcher != Interlocked.CompareExchange(ref changingTo, activeWatcher + value, activeWatcher));
			}
			remove
			{
				Action<Theme> activeWatcher;
                do
				{
                    activeWatcher = changingTo;
				} while (activeWatcher != Interlocked.CompareExchange(ref changingTo, activeWatcher - value, activeWatcher));
            }
		}

		public Themes(Func<RibbonTabPage, Theme> getTheme, Func<Theme,RibbonTabPage> getTabPage)
		{
			this.getTheme = getTheme;
			this.getTabPage = getTabPage;
		}

		public void ChangeTo(Ribbon ribbon, Theme toTheme)
		{
			bool themedTabPage = getTheme(ribbon.CurrentTabPage) != Theme.Other;
			if (!themedTabPage)
			{
				// remember the last tab page without a theme to return to it later
				tabPage = ribbon.CurrentTabPage;
			}
			if (toTheme != Theme.Other)
			{
				RibbonTabPage newTabPage = getTabPage(toTheme);
				if (newTabPage != null)
				{
					ribbon.CurrentTabPage = newTabPage;
				}
				return;
			}
			if (themedTabPage)
			{
				if (tabPage != null)
				{
					ribbon.CurrentTabPage = tabPage;
				}
				else
				{
					ribbon.CurrentTabPage = getTabPage(Theme.Other);
				}
			}
		}

		public static void Raise(Theme theme)
		{
			if (Themes.theme != theme)
			{
				if (changingTo != null)
				{
					changingTo(theme);
				}
				Themes.theme = theme;
			}
		}
	}
}
