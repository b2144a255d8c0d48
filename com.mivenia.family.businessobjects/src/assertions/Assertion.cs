using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions
{
	/// <summary>
	/// generische Zusicherung für konkrete Objekte
	/// </summary>
	/// <typeparam name="T">konkreter Objekttyp</typeparam>
	public abstract class Assertion<T> : IAssertion<T> where T : class
	{
		private readonly string _name;
		private readonly string _assertionDescr;
		private readonly string _violationDescr;

		/// <summary>
		/// There is one logger per T, shared by all assertions of that type.
		/// </summary>
		public static ILogAdapter Logger = new LogAdapter(LogManager.GetLogger(typeof(T)));
		protected static readonly IResourceManager ResourceManager = framework.common.Application.Instanz.GetRootService<IResourceManager>();

		/// <summary>
		/// Programmtechnische Prüfung auf Verstoß
		/// </summary>
		/// <returns>true bei Verstoß</returns>
		protected abstract bool HasToAssert(T objectToAssert);

		/// <summary>
		/// Format der Ausgabemeldung für diese Zusicherung (für LE-Spezifika überschreibbar)
		/// </summary>
		/// <returns></returns>
		protected abstract string MessageFormat(string violationDescr, T objectToAssert);

		/// <summary>
		/// Konstruktor mit Bestimmung der Fehlermeldungen
		/// </summary>
		/// <param name="name">Name der Zusicherung</param>
		/// <param name="assertionDescr">Beschreibung der Zusicherung (Beschreibung was geprüft wird)</param>
		/// <param name="violationDescr">Beschreibung die bei Verstoß angezeigt wird (hier kann ggfs. auch
		/// der konkrete Verstoß mit ausgegeben werden, z.B. bei der Prüfung
		/// einer maximalen Personenanzahl im Stammbaum)</param>
		protected Assertion(string name, string assertionDescr, string violationDescr)
		{
			_name = name;
			_assertionDescr = assertionDescr;
			_violationDescr = violationDescr;
		}

		/// <summary>
		/// Bezeichnung der Zusicherung
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// kompletter Name der Zusicherung ("BackLinks: Fehlerschwere - dies | das")
		/// </summary>
		public string Description
		{
			get
			{
				// The severity is inserted at {0} of the description.
				return string.Format(_assertionDescr, Severity);
			}
		}

		/// <summary>
		/// AnAus-Schalter für Zusicherung
		/// </summary>
		protected bool Enabled { get; set; }

		/// <summary>
		/// Fehlerschwere, die bei Verstoß erzeugt wird
		/// </summary>
		protected Severity Severity { get; set; }

		/// <summary>
		/// prüfe Objekt auf Verstoß
		/// </summary>
		/// <param name="objectToAssert">Objekt auf die die anhängige Zusicherung geprüft werden soll.</param>
		public void Assert(T objectToAssert)
		{
			//Prüfungen nur für gewünschte Fehlerschwere durchführen
			if (!Enabled || (Severity != Severity.Warning && Severity != Severity.Error)) return;
			
			if (HasToAssert(objectToAssert))
			{
				//Nachricht bilden
				var message = MessageFormat(_violationDescr, objectToAssert);
				//Prüfung ob Zusicherung unterdrückt werden soll
				if (!AssertionContext<T>.Suppressed(message))
				{
					switch (Severity)
					{
						case Severity.Warning:
							Logger.WarnFormat(message);
							break;

						case Severity.Error:
							Logger.ErrorFormat(message);
							break;

						default:
							//alle anderen Informationsstufen sind nicht interessant für Zusicherung
							break;
					};
				}
			}
		}	
	}
}
