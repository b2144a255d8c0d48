/*
 * Tracks undo and redo of one person's relationships as snapshot strings taken from an
 * IPersonService and restored through it. SetRelationship must first be called with initial set,
 * which binds the state to a person id; later calls update only that person. The service is held
 * in a static field, so the most recent call sets it for every instance.
 */
using com.mivenia.framework.states.custom;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using System;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
   public class RelationChangeState : CustomChangeState<string>
   {
      Guid personId;
      string changedContent;
      string previousContent;
      string nextContent;
      IPerson personObject;
      static IPersonService handler;

      public void SetRelationship(bool initial, IPerson person, IPersonService personService)
      {
         if (person == null)
         {
            return;
         }

         // Non-initial calls for a different person are ignored, so an instance never switches
         // persons.
         if (initial)
         {
            Name = "Relations-Status von " + person.Name;
            personId = person.Id;
         }
         else if (personId != person.Id)
            return;

         personObject = person;
         handler = personService;

         SetContent(initial, handler.GetSnapshot());
      }

      protected override void InitializeContent(string content)
      {
         changedContent = content;
      }

      protected override bool CompareToInitial(string content)
      {
         return content == changedContent;
      }

      protected override void SetCurrentContent(string content)
      {
         previousContent = content;
      }

      /// <summary>
      /// Makes the current snapshot the new baseline that CompareToInitial checks against.
      /// </summary>
      protected override void SaveContent()
      {
         changedContent = previousContent;
      }

      #region IChangeState-Member

      /// <summary>
      /// Restores the baseline snapshot, then keeps the undone snapshot in nextContent so
      /// RedoContent can restore it. The person is refreshed afterwards.
      /// </summary>
      protected override void UndoContent()
      {
         handler.RecoverSnapshot(changedContent, previousContent);
         nextContent = previousContent;
         previousContent = changedContent;
         personObject.Update();
      }

      protected override void RedoContent()
      {
         handler.RecoverSnapshot(nextContent, previousContent);
         previousContent = nextContent;
         personObject.Update();
      }

      public override Control WatchedControl
      {
         get
         {
            return null;
         }
      }

      #endregion
   }
}
