using System.Text;

namespace com.mivenia.family.businessobjects.common
{
	public static class RemarkHelper
	{
		/// <summary>
		/// Kombiniere Wert und Bemerkung für Ausgabe im Modell
		/// </summary>
		/// <param name="remark"></param>
		/// <param name="label"></param>
		/// <param name="value">Ergebnis der Auswahl
		/// Bsp: "Eigentum: genutztes Elternteil"
		/// "Eigentum: sonstige ((z.B. Adoptivmutter))"</param>
		/// <returns></returns>
		public static string CombineLabelValueRemark(this string remark, string label, string value)
		{
			// Without a label the result is always empty, even when a value or remark exists.
			if (string.IsNullOrEmpty(label))
			{
				return string.Empty;
			}
			// The format is "label: value (remark)", for example "Eigentum: sonstige
			// (Adoptivmutter)". SplitValueAndRemark parses this format back.
			var sb = new StringBuilder(label);
			sb.Append(": ");

			if (!string.IsNullOrEmpty(value))
			{
				sb.Append(value);
			}

			if (!string.IsNullOrEmpty(remark))
			{
				sb.Append(" (");
				sb.Append(remark);
				sb.Append(")");
			}
			return sb.ToString();
		}

		public static void SplitValueAndRemark(this string combined, string label, out string labelVal, out string remark)
		{
			var prefix = label + ": ";
			// When the label prefix is missing, the whole text is taken as the remark. A null
			// combined throws here.
			if (!combined.StartsWith(prefix))
			{
				labelVal = string.Empty;
				remark = combined;
				return;
			}

			var rest = combined.Substring(prefix.Length);

			// Only the first " (" is used, so a value that holds " (" itself is cut there.
			var remOpenIndex = rest.IndexOf(" (", System.StringComparison.InvariantCulture);
			var remCloseIndex = -1;
			if (remOpenIndex >= 0)
			{
				remOpenIndex += " (".Length;
				remCloseIndex = rest.IndexOf(")", remOpenIndex, System.StringComparison.InvariantCulture);
			}

			if (remOpenIndex < 0 || remCloseIndex < 0)
			{
				//keine Bemerkung vorhanden
				//value ist die gesamte Zeichenkette
				labelVal = rest;
				remark = string.Empty;
				return;
			}

			// For "x (y)" this gives labelVal "x" and remark "y". Text after the closing ")" is
			// dropped.
			labelVal = rest.Substring(0, remOpenIndex - " (".Length);
			remark = rest.Substring(remOpenIndex, remCloseIndex - remOpenIndex);
		}
	}
}
