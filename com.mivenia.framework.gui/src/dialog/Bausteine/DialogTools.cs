using System.Collections.Generic;
using System.Linq;

using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
   /// <summary>
   /// Combines several dialogs into one unit: their count events are forwarded and help,
   /// navigation, saving, validation and focus requests are delegated to them.
   /// </summary>
   public class DialogTools : ISave
   {
      private readonly List<DialogBase> _lstForms = new List<DialogBase>();

      public event CountErrorsChangedEvent CountErrorsChanged;
      private   void OnCountErrorsChanged(DialogBase d, int nErrors)
      {
         if(CountErrorsChanged != null)
            CountErrorsChanged(d, nErrors);
      }

      public event CountWarningsChangedEvent CountWarningsChanged;
      void OnCountWarningsChanged(DialogBase d, int nWarnings)
      {
         if (CountWarningsChanged != null)
            CountWarningsChanged(d, nWarnings);
      }

      public event CountInfosChangedEvent CountInfosChanged;
      void OnCountInfosChanged(DialogBase d, int nInfos)
      {
         if (CountInfosChanged != null)
            CountInfosChanged(d, nInfos);
      }


      /// <summary>
      /// Dialogs are never removed and a dialog added twice is subscribed twice, so each of its
      /// count events is forwarded twice.
      /// </summary>
      public void Add(DialogBase f)
      {
         _lstForms.Add(f);

         f.CountErrorsChanged += HandlerCountErrorsChanged;
         f.CountInfosChanged += HandlerCountInfosChanged;
         f.CountWarningsChanged += HandlerCountWarningsChanged;
      }

      private void HandlerCountWarningsChanged(DialogBase d, int nWarnings)
      {
         OnCountWarningsChanged(d, nWarnings);
      }

      private void HandlerCountInfosChanged(DialogBase d, int nInfos)
      {
         OnCountInfosChanged(d, nInfos);
      }

      private void HandlerCountErrorsChanged(DialogBase d, int nErrors)
      {
         OnCountErrorsChanged(d, nErrors);
      }

      public void Add(List<DialogBase> lst)
      {
         foreach (DialogBase dlg in lst)
         {
            Add(dlg);
         }
      }

      /// <summary>
      /// Reaktion auf HelpRequest, soll entweder die Hilfe öffnen oder nur den Status (simulation==true) bestimmen, Hilfe oder nicht
      /// </summary>
      /// <param name="simulation">Wenn true wird die Hilfelobby nicht geöffnet</param>
      /// <returns>Ergibt true wenn eine Hilfe aufgerufen wird/werden kann, ansonsten false</returns>
      public bool RequestHelp(bool simulation)
      {
         // Stops at the first dialog, in order of adding, that handles the request.
         foreach (DialogBase dlg in _lstForms)
         {
            if (dlg.RequestHelp(simulation))
               return true;
         }
         return false;


      }
      /// <summary>
      /// Reaktion auf HelpRequest, soll entweder die Hilfe öffnen oder ignoriert werden)
      /// </summary>
      /// <returns>Ergibt true wenn eine Hilfe aufgerufen wird/werden kann, ansonsten false</returns>
      public bool RequestHelp()
      {
         return RequestHelp(false);
      }



      /// <summary>
      /// Ruft Navigate der offnen Dialoge auf, solange bis Navigate true ergibt
      /// </summary>
      /// <param name="backward">Definiert die Richtung der Navigation: false gibt ausgehend vom aktuellen Dialog den nächsten
      /// true gibt den vorangegangenen Dialog</param>
      /// <returns>true wenn in einen Dialog navigiert wurde, false wenn die Navigation nicht sinnvoll ist</returns>
      public bool Navigate(bool backward)
      {
         foreach (DialogBase c in _lstForms)
         {
            if (c.Navigate(backward))
               return true;
         }
         return false;
      }


      public bool SaveDialog()
      {
         // Saving stops at the first dialog that fails; dialogs added later are not saved. With no
         // ISave dialogs the result is true.
         foreach (ISave dlg in _lstForms.OfType<ISave>())
         {
            if (!dlg.SaveDialog())
               return false;
         }
         return true;
      }

      public Severity ValidateDialog()
      {
         Severity result = Severity.OK;

         foreach (DialogBase form in _lstForms)
         {
            var dlg = form as ISave;
            if (dlg != null)
            {
               Severity sev = dlg.ValidateDialog();
               // Takes the highest severity across dialogs; this relies on Severity values rising
               // with severity, OK being the lowest.
               if (sev > result)
                  result = sev;
            }
         }

         return result;
      }


      /// <summary>
      /// Verlagert den Fokus in den aktuellen Dialog zum ersten Fehlercontrol, bzw. von der aktuellen Kontrolle weg im Tabulatorstoppfenster zum nächsten Fehlercontrol. Ergibt false wenn kein Fehleintrag gefunden wird
      /// </summary>
      /// <returns>True wenn ein Fehlerfeld im Dialog gefunden wurde, ansonsten false</returns>
      public bool FocusNextErrorControl()
      {
         foreach (DialogBase dlg in _lstForms)
         {
            // With a single dialog it is used even without focus; otherwise only focused dialogs
            // are asked, and the loop continues if one finds no error.
            if (dlg.ContainsFocus || _lstForms.Count == 1)
            {
               if (dlg.FocusNextErrorControl())
               {
                  return true;
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Wie FocusNextErrorControl, nur für Warnungen
      /// </summary>
      /// <returns>True wenn ein Warnungsfeld im Dialog gefunden wird, ansonsten false</returns>
      public bool FocusNextWarningControl()
      {
         foreach (DialogBase dlg in _lstForms)
         {
            // Unlike the error variant, the first matching dialog's result is returned, even when
            // it finds no warning.
            if (dlg.ContainsFocus || _lstForms.Count == 1)
               return dlg.FocusNextWarningControl();
         }
         return false;
      }

      /// <summary>
      /// Wie FocusNextErrorControl, nur für Infos
      /// </summary>
      /// <returns>True wenn ein Infofeld im Dialog gefunden wird, ansonsten false</returns>
      public bool FocusNextInfoControl()
      {
         foreach (DialogBase dlg in _lstForms)
         {
            if (dlg.ContainsFocus || _lstForms.Count == 1)
               return dlg.FocusNextInfoControl();
         }
         return false;
      }
   }
}
