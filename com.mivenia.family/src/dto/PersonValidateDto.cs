/*
 * Holds three integer counts, each tagged with a LesserThan validation rule with bound 1 at
 * Warning, Error or Information severity, so a validator reading the attributes reports a count
 * that breaks its rule at that level.
 */
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.attributes;

namespace com.mivenia.family.dto
{
	public class PersonValidateDto
	{
		[LesserThanAttribute(1, false, Severity = Severity.Warning)]
		public int AnzahlWarnungen
		{
			get { return _anzahlWarnungen; }
			set { _anzahlWarnungen = value; }
		}
		[LesserThanAttribute(1, false, Severity = Severity.Error)]
		public int AnzahlFehler
		{
			get { return _anzahlFehler; }
			set { _anzahlFehler = value; }
		}
		[LesserThanAttribute(1, false, Severity = Severity.Information)]
		public int AnzahlHinweise
		{
			get { return _anzahlHinweise; }
			set { _anzahlHinweise = value; }
		}
		private int _anzahlWarnungen;
		private int _anzahlFehler;
		private int _anzahlHinweise;
	}
}
