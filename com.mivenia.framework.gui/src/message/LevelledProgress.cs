using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.framework.gui.message
{
    /// <summary>
    /// Keeps one text per nesting level; the stack bottom is level 0 and the top is the deepest
    /// level set last.
    /// </summary>
    public class LevelledProgress
    {
        private readonly Stack<string> _levelled = new Stack<string>();
        /// <summary>
        /// Setzt einen Pfad als gestapelten Namen in Abhängigkeit vom Vorgänger. Dabei wird der Vorgänger vom neuen
        /// Namen durch ein Komma abgetrennt.<br/>
        /// Beispiel: Set(0, "Dock-Released"); Set(1, "Documents.Document-Closed")liefert bei einer Rückgabe von<br/>
        /// Set(2, "Window-Closed");<br/>
        /// den Wert:    "Dock-Released, Documents.Document-Closed, Window-Closed"<br/> <br/>
        /// 
        /// Ferner wird der hier hinterlegten Text auf den Stack gelegt, wenn kein levelText angegeben wird - dann kann
        /// die Methode als Push- und Pop-Methode benutzt werden!
        /// </summary>
        /// <param name="level">Das "Level", auf dem der Progress-Text angezeigt wird (0 oder größer)</param>
        /// <param name="levelText">Die Meldung - hier Momentan nur string ersichtlich</param>
        public string Set(int level, string levelText)
        {
            // only levels 0 .. 10 allowed!
            if (level < 0 || level > 10) return string.Empty;

            while(_levelled.Count < level) _levelled.Push(string.Empty);
            
            // needs to remove more levelled progress entries?
            while (_levelled.Count > level) _levelled.Pop();

            // Setting a level first drops every deeper text, so Set(2, "c") after levels 0..3
            // leaves three entries. Levels skipped upward are filled with empty strings, which
            // show as ", ," gaps in the joined result.
            _levelled.Push(levelText);

            // A stack enumerates top first, so it is reversed to join from level 0 outward, e.g.
            // "a, b, c".
            return string.Join(", ",_levelled.Reverse().ToArray());
        }
    }
}
